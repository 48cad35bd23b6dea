/*
 * Popup that flags the super offer as shown on start, opens the purchase panel from its Go button,
 * and on closing saves the don't-show toggle before popping the manager's stack and destroying
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SupperOfferDiamond : UIPopup
{
    [SerializeField] private Toggle tgDontShow;
    [SerializeField] private Button btnClose;
    [SerializeField] private Button btnGo;

    private void Start()
    {
        Singleton<GameManager>.Instance.isShowSupperOffer = true;
        btnClose.onClick.AddListener(Close);
        btnGo.onClick.AddListener(() =>
        {
            Singleton<UIMainMenuController>.Instance.OpenPanelIAP();
            Close();
        });
    }

    public void Close()
    {
        // Writes 1 or 0 on every close, so an unticked toggle clears an earlier choice.
        if (tgDontShow.isOn)
        {
            PlayerPrefs.SetInt("DontShowSupperOffToDay", 1);
        }
        else
        {
            PlayerPrefs.SetInt("DontShowSupperOffToDay", 0);
        }


        Singleton<GameManager>.Instance.PopStack();
        Destroy(this.gameObject);
    }
}
