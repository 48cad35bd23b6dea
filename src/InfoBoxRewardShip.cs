/*
 * Shows one reward ship's icon, and when its button is clicked, asks the main menu controller to
 * open the ship reward info popup. SetInfo must run before a click, or zero ids are sent and no
 * icon is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using SkyForce;

public class InfoBoxRewardShip : MonoBehaviour
{
	[SerializeField]
    private Button btnInfo;
    int _idShip;
	[SerializeField]
    private Image iconShip;
    private int lvl;
    private int _mode;

    // Use this for initialization
    void Start ()
    {
        btnInfo.onClick.AddListener(OnClickBtnInfoShip);    
    }

    public void SetInfo(int idShip, int lvlReward, int mode)
    {
        lvl = lvlReward;
        _mode = mode;
        _idShip = idShip;
        // idShip indexes spriteShipEnable directly, so it must be within that array's bounds.
        iconShip.sprite = Singleton<GameManager>.Instance.dataUI.spriteShipEnable[idShip];
        iconShip.SetNativeSize();
    }
    private void OnClickBtnInfoShip()
    {
        Singleton<UIMainMenuController>.Instance.ShowPopupInfoRewardShip(true, _idShip, lvl, _mode);
    }
}
