/*
 * One level button on the campaign map. SetUpLevel fills it in, and a click records the level as
 * current and opens the choose-level panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementLevel : MonoBehaviour
{
    public Button btnSelectLevel;
    [SerializeField] private GameObject objLockLevel;
    [SerializeField] private GameObject objParentStar;
    [SerializeField] private Text txtStar;
    [SerializeField] private Text txtLevel;

    private int level;

    private void Start()
    {
        btnSelectLevel.onClick.AddListener(OnClickSelectLevel);
    }

    private void OnClickSelectLevel()
    {
        Singleton<SoundManager>.Instance.PlayFxSound("button-click 1");
        Singleton<GameManager>.Instance.profileUser.SetCurrentLevelSelect(level);
        Singleton<UIMainMenuController>.Instance.OpenPanelChooseLevel();
        // The tutorial overlay is hidden only after the tutorial play has ended.
        if (Singleton<GameManager>.Instance.tutorialController.isEndTutPlay)
        {
            Singleton<GameManager>.Instance.tutorialController.HideTutorial();
        }
    }

    public void SetUpLevel(bool isUnlockLevel, int numStar, int _level)
    {
        level = _level;
        txtLevel.text = string.Empty + level;
        objLockLevel.SetActive(!isUnlockLevel);
        btnSelectLevel.gameObject.SetActive(isUnlockLevel);
        // Stars are hidden first and shown only for an unlocked level with at least one star, so a
        // locked or zero-star level shows no badge.
        objParentStar.SetActive(false);
        if (isUnlockLevel && numStar > 0)
        {
            objParentStar.SetActive(true);
            txtStar.text = "x" + numStar;
        }
    }
}
