/*
 * One difficulty-mode button on the boss pre-start screen. Setup compares the selected boss's
 * progress with this button's mode and shows the button as current, completed or locked, recording
 * the current one as the selected mode. A click clears the other selections through
 * preStartModeBoss, highlights this button and shows its rewards. It then either enables play or
 * explains why the mode is locked.
 */
using UnityEngine;
using UnityEngine.UI;
using SkyForce;

public class ElementSelectMode : MonoBehaviour
{
    [SerializeField] private Button btnSelect;
    [SerializeField] private GameObject objSelected;
    [SerializeField] private GameObject objLock;
    [SerializeField] private GameObject objCompleted;
    [SerializeField] private Text txtCount;
    [SerializeField] private TypeMode type;
    [SerializeField] private StatusLevelMobeBoss statusLevelMobeBoss;

    void Start()
    {
        btnSelect.onClick.AddListener(OnClickBtnSelect);
    }

    public void Selected(bool isActive)
    {
        objSelected.SetActive(isActive);
    }

    public void Setup()
    {
        int currentLVL = Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect();
        // The current level select holds a boss type stored by ElementLevelBoss, so this is that
        // boss's progress count.
        int level = Singleton<PlayerDataManager>.Instance.GetLevelBoss(currentLVL);
        // Progress equal to the mode value marks the next mode to play. With progress 1, mode 1 is
        // current, mode 0 is completed and mode 2 is locked.
        if (level == (int)type)
        {
            objSelected.SetActive(true);
            objLock.SetActive(false);
            objCompleted.SetActive(false);
            btnSelect.interactable = true;
            // Setup itself makes the current mode the selected one, so a freshly opened screen
            // starts on it.
            Singleton<GameManager>.Instance.profileUser.SetCurrentModeSelect(level);
            txtCount.text = "0/1";
            statusLevelMobeBoss = StatusLevelMobeBoss.UNLOCK;
        }
        else if (level > (int)type)
        {
            objSelected.SetActive(false);
            objLock.SetActive(false);
            objCompleted.SetActive(true);
            btnSelect.interactable = false;
            txtCount.text = "1/1";
            statusLevelMobeBoss = StatusLevelMobeBoss.COMPLETE;
        }
        else
        {
            objSelected.SetActive(false);
            objLock.SetActive(true);
            objCompleted.SetActive(false);
            // Locked buttons stay clickable so that a click can show the unlock text; only
            // completed buttons are disabled.
            btnSelect.interactable = true;
            txtCount.text = "0/1";
            statusLevelMobeBoss = StatusLevelMobeBoss.LOCK;
        }

    }

    private void OnClickBtnSelect()
    {
        // Clears the highlight on the sibling buttons before marking this one.
        Singleton<UIMainMenuController>.Instance.preStartModeBoss.HideSellected();
        objSelected.SetActive(true);
        // Rewards are shown for any clicked mode, locked ones included.
        Singleton<UIMainMenuController>.Instance.preStartModeBoss.SetUpReward((int)type);
        switch (statusLevelMobeBoss)
        {
            case StatusLevelMobeBoss.UNLOCK:
                Singleton<UIMainMenuController>.Instance.preStartModeBoss.btnPlay.gameObject.SetActive(true);
                Singleton<UIMainMenuController>.Instance.preStartModeBoss.txtUnlockMode.gameObject.SetActive(false);
                Singleton<SoundManager>.Instance.PlayFxSound("button-click 1");
                Singleton<GameManager>.Instance.profileUser.SetCurrentModeSelect((int)type);
                break;
            case StatusLevelMobeBoss.LOCK:
                Singleton<UIMainMenuController>.Instance.preStartModeBoss.btnPlay.gameObject.SetActive(false);
                Singleton<UIMainMenuController>.Instance.preStartModeBoss.txtUnlockMode.gameObject.SetActive(true);

                if (statusLevelMobeBoss == StatusLevelMobeBoss.LOCK)
                {
                    if (type == TypeMode.Normal)
                    {
                        // Normal takes the Unlock_ModeEasy text and any other mode takes
                        // Unlock_ModeNormal. OnLocalize then refreshes the label with the new key.
                        Singleton<UIMainMenuController>.Instance.preStartModeBoss.txtUnlockMode.key = Singleton<GameManager>.Instance.txtCollection.dictContentPopup[TypeContentPopup.Unlock_ModeEasy];
                        Singleton<UIMainMenuController>.Instance.preStartModeBoss.txtUnlockMode.OnLocalize();
                    }
                    else
                    {
                        Singleton<UIMainMenuController>.Instance.preStartModeBoss.txtUnlockMode.key = Singleton<GameManager>.Instance.txtCollection.dictContentPopup[TypeContentPopup.Unlock_ModeNormal];
                        Singleton<UIMainMenuController>.Instance.preStartModeBoss.txtUnlockMode.OnLocalize();
                    }
                }
                break;
        }
    }
}
