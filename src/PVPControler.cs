/*
 * Opens the PvP lobby from the main menu only when the reached level is above the unlock level;
 * otherwise it shows the unlock condition in an attention dialog.
 */
using UnityEngine;

public class PVPControler : Singleton<PVPControler>
{
    [SerializeField] private GameObject panelLobby;

    public void ShowLobbyFromMainMenu()
    {
        // With levelUnlock 5, the player needs level 6.
        if (Singleton<PlayerDataManager>.Instance.GetLevelReached() <= ServerConfig.PvpConfig.levelUnlock)
        {
            DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.ConditionUnlockPVP, string.Format(Localization.Get(Singleton<GameManager>.Instance.txtCollection.dictContentPopup[TypeContentPopup.ConditionUnlockPVP]), ServerConfig.PvpConfig.levelUnlock), TypeButtonPopup.Blue);
            return;
        }
        panelLobby.SetActive(true);
    }
}
