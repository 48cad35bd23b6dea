using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SkyForce;

/// <summary>
/// Opens and closes the main-menu panels by setting their objects active, so the open state can
/// be read back from them.
/// </summary>
public class UIMainMenuController : Singleton<UIMainMenuController>
{
    public DataLobby dataLobby;
    public Camera mainCam;
    public MapLoader mapLoader;
    public PopupController popupController;
    public PreStartModeBoss preStartModeBoss;
    public OptionController optionController;
    public UIEndless uiEndless;
    public UITopMainMenu uiTopMainMenu;

    [SerializeField] private GameObject panelLobby;
    [SerializeField] private GameObject panelChooseLevel;
    [SerializeField] private GameObject panelShopPvP;
    [SerializeField] private GameObject panelNotEnoughResources;
    [SerializeField] private GameObject panelMapLoaderModeBoss;
    [SerializeField] private GameObject popupInfoFragShip;
    [SerializeField] private GameObject popupInfoRewardShip;

    [Header("IAP")]
    [SerializeField] private GameObject panelIAP;
    [SerializeField] private Button btnBuyIAP;
    [SerializeField] private string productIdIAP;
    [SerializeField] private int diamondIAP;

    /// <summary>
    /// What the last not-enough and info popups were opened with.
    /// </summary>
    public TypeNotEnough typeNotEnough;
    public int infoTypeOrShip;
    public int infoLevel;
    public int infoMode;

    private void Start()
    {
        btnBuyIAP.onClick.AddListener(OnClickBuyIAP);
    }

    public void ShowNotEnoughResourcesPanel(bool show, TypeNotEnough type)
    {
        typeNotEnough = type;
        panelNotEnoughResources.SetActive(show);
    }

    /// <summary>
    /// Choosing a map level selects the campaign.
    /// </summary>
    public void OpenPanelChooseLevel()
    {
        Singleton<GameManager>.Instance.profileUser.SetCurrentGameModeSelect(GameMode.Campaign);
        panelChooseLevel.SetActive(true);
    }

    public void ShowPreStartModeBoss(bool show)
    {
        if (show)
            Singleton<GameManager>.Instance.profileUser.SetCurrentGameModeSelect(GameMode.BossMode);
        preStartModeBoss.gameObject.SetActive(show);
    }

    public void ShowPopupInfoFragShip(bool show, int type, int lvl)
    {
        infoTypeOrShip = type;
        infoLevel = lvl;
        infoMode = 0;
        popupInfoFragShip.SetActive(show);
    }

    public void ShowPopupInfoRewardShip(bool show, int idShip, int lvl, int mode)
    {
        infoTypeOrShip = idShip;
        infoLevel = lvl;
        infoMode = mode;
        popupInfoRewardShip.SetActive(show);
    }

    public void OpenPanelShopPvP()
    {
        panelShopPvP.SetActive(true);
    }

    public void ClosePanelChooseMap()
    {
        mapLoader.Show(false);
    }

    public void InitLobby()
    {
        panelLobby.SetActive(true);
    }

    public void ShowMapLoaderModeBoss(bool show)
    {
        panelMapLoaderModeBoss.SetActive(show);
    }

    public void OpenPanelIAP()
    {
        panelIAP.SetActive(true);
    }

    /// <summary>
    /// With no store here, the product id stands as the purchase token and there is no price. The
    /// diamonds are granted only when the verification sent by Analytics.LogPurchase answers paid.
    /// </summary>
    private void OnClickBuyIAP()
    {
        Singleton<SoundManager>.Instance.PlayFxSound("button-click 1");
        StartCoroutine(BuyIAP());
    }

    private IEnumerator BuyIAP()
    {
        Dictionary<string, bool> verified = SpaceXServices.Instance.verifiedInapp;
        verified.Remove(productIdIAP);
        Analytics.LogPurchase(productIdIAP, productIdIAP, 0f, string.Empty, string.Empty);
        while (!verified.ContainsKey(productIdIAP))
            yield return null;
        if (verified[productIdIAP])
            Singleton<GameManager>.Instance.profileUser.AddDiamond(diamondIAP, Analytics.PURCHASE, true);
    }
}
