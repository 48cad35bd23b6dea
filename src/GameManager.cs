using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-scene holder of the shared data assets and screen edges. It is rebuilt with each scene;
/// the player's progress lives in PlayerPrefs (ProfileUser, PlayerDataManager), not here.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public ProfileUser profileUser = new ProfileUser();
    public DataPlayer dataPlayer;
    public TutorialController tutorialController;

    public Transform tranSideLeft;
    public Transform tranSideRight;
    public Transform tranSideTop;
    public Transform tranSideBottom;

    public DataVip dataVip;
    public DataUIConfig dataUI;
    public ObjectPooler objectPooler;
    public RewardBossMode rewardBossMode;
    public RewardCompleteLevel rewardCompletelevel;
    public TextCollection txtCollection;
    public ModeBossController modeBossController;
    public ListDataEnemy listDataEnemys;

    /// <summary>
    /// Close actions of the open popups, newest on top.
    /// </summary>
    public Stack<Action> m_objectCloseStack = new Stack<Action>();
    public bool isShowRateGame;
    public bool isShowSupperOffer;

    private bool isPopping;

    private void Start()
    {
        if (tutorialController != null)
        {
            tutorialController.CheckTutorial();
        }
    }

    /// <summary>
    /// Pops the top close action and runs it. A popup's own Close calls PopStack again while its
    /// action runs; that nested call does nothing, so one close removes exactly one entry.
    /// </summary>
    public void PopStack()
    {
        if (isPopping || m_objectCloseStack.Count == 0)
            return;
        isPopping = true;
        try
        {
            m_objectCloseStack.Pop()?.Invoke();
        }
        finally
        {
            isPopping = false;
        }
    }
}
