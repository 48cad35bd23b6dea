using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The panel before a boss fight: difficulty choices, boosters to buy and the rewards of the
/// chosen difficulty. Each opening refreshes them for the boss stored as the current level.
/// </summary>
public class PreStartModeBoss : MonoBehaviour
{
    public Button btnPlay;
    public UILocalize txtUnlockMode;
    [SerializeField] private List<ElementSelectMode> listSelectMode = new List<ElementSelectMode>();
    [SerializeField] private List<ElementBoosterModeBoss> listBooster = new List<ElementBoosterModeBoss>();
    [SerializeField] private List<ElementGiftBossMode> listGift = new List<ElementGiftBossMode>();

    private void Start()
    {
        btnPlay.onClick.AddListener(OnClickBtnPlay);
    }

    private void OnEnable()
    {
        btnPlay.gameObject.SetActive(true);
        txtUnlockMode.gameObject.SetActive(false);
        for (int i = 0; i < listSelectMode.Count; i++)
        {
            listSelectMode[i].Setup();
        }
        for (int i = 0; i < listBooster.Count; i++)
        {
            listBooster[i].Setup();
        }
        // The boss progress is the difficulty to play next; a completed boss shows the last one.
        int boss = Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect();
        int mode = Math.Min(Math.Max(Singleton<PlayerDataManager>.Instance.GetLevelBoss(boss), 0), 2);
        SetUpReward(mode);
    }

    /// <summary>
    /// Plays the boss and difficulty that the panel chose (BossMode is already the selected mode).
    /// </summary>
    private void OnClickBtnPlay()
    {
        SceneManager.LoadScene("GamePlay");
    }

    public void HideSellected()
    {
        for (int i = 0; i < listSelectMode.Count; i++)
        {
            listSelectMode[i].Selected(false);
        }
    }

    public void SetUpReward(int mode)
    {
        for (int i = 0; i < listGift.Count; i++)
        {
            listGift[i].Setup(mode);
        }
    }
}
