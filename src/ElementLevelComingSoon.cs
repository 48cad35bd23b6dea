/*
 * Map entry for a level that can't be entered. Each setup method replaces the button's click
 * handler with one that shows an attention dialog and, once the tutorial play has ended, hides the
 * tutorial hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementLevelComingSoon : MonoBehaviour
{
    public Button btnSelectLevel;
    public bool isComingSoon;

    public void SetComingSoon()
    {
        // Clearing the listeners first keeps a single handler, even when the setup methods are
        // called repeatedly or one after the other.
        btnSelectLevel.onClick.RemoveAllListeners();
        btnSelectLevel.onClick.AddListener(() =>
        {
            DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.CommingSoon, TypeButtonPopup.Blue, 99);
            if (Singleton<GameManager>.Instance.tutorialController.isEndTutPlay)
            {
                Singleton<GameManager>.Instance.tutorialController.HideTutorial();
            }
        });
    }

    public void SetNotEnoughtStar(int currentZone)
    {
        btnSelectLevel.onClick.RemoveAllListeners();
        btnSelectLevel.onClick.AddListener(() =>
        {
            // The unlock-zone text is filled with the star requirement for currentZone from server
            // config and with currentZone + 2, so zone 0 shows 2.
            DialogAttentionController.Instance.ShowDialog(
            TypeTitlePopup.Attention,
            TypeContentPopup.None,
            string.Format(Localization.Get(Singleton<GameManager>.Instance.txtCollection.dictContentPopup[TypeContentPopup.UnlockZone]),
            ServerConfigManager.Instance.Config.genaralConfig.GetStar(currentZone),
            (currentZone + 2))
            , TypeButtonPopup.Blue);
            if (Singleton<GameManager>.Instance.tutorialController.isEndTutPlay)
            {
                Singleton<GameManager>.Instance.tutorialController.HideTutorial();
            }
        });
    }

    public void SetUpLevel(bool isUnlockLevel)
    {
        gameObject.SetActive(isUnlockLevel);
    }
}
