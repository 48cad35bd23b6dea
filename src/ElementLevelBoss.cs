/*
 * One boss entry on the boss-mode map. Init wires both buttons and caches the Canvas, and it must
 * run before Setup. Setup reads the boss's play count and shows one of three states: playable,
 * locked or finished. A click either opens the pre-start screen for this boss or shows its unlock
 * condition.
 */
using UnityEngine;
using UnityEngine.UI;
using SkyForce;

public class ElementLevelBoss : MonoBehaviour
{
    [SerializeField] private Button btnSelectLevel;
    [SerializeField] private Button btnNotiUnlock;
    [SerializeField] private GameObject objLockLevel;
    [SerializeField] private Image imgAvatar;
    [SerializeField] private Text txtNumberPlayLevelBoss;
    [SerializeField] private GameObject objLock;
    [SerializeField] private GameObject objTick;
    [SerializeField] private Animation animationAvatar;

    public Canvas canvas;
    public TypeBoss typeLevelBoss;
    private int countPlayLevel;
    private bool isUnlock;
    private bool isCompleted;

    public void Init()
    {
        btnSelectLevel.onClick.AddListener(OnClickBtnSelectLevelBoss);
        btnNotiUnlock.onClick.AddListener(OnClickBtnNotiUnlock);
        // This may be null; ActiveCanvas checks for that.
        canvas = GetComponent<Canvas>();
    }

    public void Setup(int index)
    {
        ActiveCanvas(true);
        // The play count for this boss. A negative value means locked, 0 to 2 means playable, and
        // 3 or more means finished. For example, 2 gives the enabled avatar and "2/3", while 3
        // shows the tick and "3/3".
        countPlayLevel = Singleton<PlayerDataManager>.Instance.GetLevelBoss((int)typeLevelBoss);
        isUnlock = countPlayLevel >= 0 ? true : false;
        isCompleted = countPlayLevel >= 3 ? true : false;

        if (isUnlock && !isCompleted)
        {
            objLockLevel.SetActive(false);
            btnSelectLevel.interactable = true;
            objLock.SetActive(false);
            objTick.SetActive(false);
            // index picks the avatar from DataLobby's lists, so it must match this entry's place
            // in them.
            imgAvatar.sprite = Singleton<UIMainMenuController>.Instance.dataLobby.listSprModeBossEnable[index];
            txtNumberPlayLevelBoss.text = string.Format("{0}/3", countPlayLevel);
            animationAvatar.enabled = true;
        }
        else if (!isUnlock)
        {
            objLockLevel.SetActive(true);
            btnSelectLevel.interactable = false;
            // Only the locked state makes the unlock-notice button clickable; the finished state
            // turns it off.
            btnNotiUnlock.interactable = true;
            objLock.SetActive(true);
            objTick.SetActive(false);
            imgAvatar.sprite = Singleton<UIMainMenuController>.Instance.dataLobby.listSprModeBossDisable[index];
            txtNumberPlayLevelBoss.text = "0/3";
            animationAvatar.enabled = false;
        }
        else
        {
            objLockLevel.SetActive(true);
            btnSelectLevel.interactable = false;
            btnNotiUnlock.interactable = false;
            objLock.SetActive(false);
            objTick.SetActive(true);
            imgAvatar.sprite = Singleton<UIMainMenuController>.Instance.dataLobby.listSprModeBossDisable[index];
            txtNumberPlayLevelBoss.text = "3/3";
            animationAvatar.enabled = false;
        }
    }

    private void OnClickBtnSelectLevelBoss()
    {
        // Stores the boss type as the current level select. ElementSelectMode.Setup later reads it
        // back to look up this boss's progress.
        Singleton<GameManager>.Instance.profileUser.SetCurrentLevelSelect((int)typeLevelBoss);
        Singleton<UIMainMenuController>.Instance.ShowPreStartModeBoss(true);
    }

    private void OnClickBtnNotiUnlock()
    {
        string result = Localization.Get(Singleton<GameManager>.Instance.txtCollection.dictContentPopup[TypeContentPopup.ConditionUnlockLevelBoss]);
        // The localized condition text receives the boss type's integer value in its first
        // placeholder.
        string rs = string.Format(result, (int)typeLevelBoss);
        DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.ConditionUnlockLevelBoss, rs, TypeButtonPopup.Blue);
    }

    public void ActiveCanvas(bool isActive)
    {
        if (canvas != null)
        {
            canvas.enabled = isActive;
        }
    }
}
