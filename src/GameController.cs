using System;
using System.Collections.Generic;
using UnityEngine;
using SkyForce;

/// <summary>
/// Owns the GamePlay loop: while the FSM is in InGame it scrolls the map, starts waves, updates
/// enemies, items and bombs, feeds the combo and mission HUD, and ends the level on a win or loss,
/// recording the result in the player's progress.
/// </summary>
public class GameController : Singleton<GameController>
{
    public PoolController poolController;
    public GameData data = new GameData();
    public ShipController shipController;
    public ItemController itemController;
    public LevelController levelController;
    public MapController mapController;
    public FSMGameController fsmController = new FSMGameController();
    public UIController uiController;
    public DataLevelComplete dataLevelComplete = new DataLevelComplete();
    public List<EnemyController> listEnemy = new List<EnemyController>();
    public bool isActionIngame;
    public SkillBombController skillBombController;
    public ComboView comboView;
    public UIMissionIngame uiMissionIngame;

    /// <summary>
    /// A kill within this many seconds of the previous one continues the combo.
    /// </summary>
    [SerializeField] private float timeCombo = 1.5f;
    /// <summary>
    /// Enemy hp grows by this fraction for every cleared Endless round.
    /// </summary>
    [SerializeField] private float hpBonusEndlessRound = 0.1f;

    private int countCombo;
    private float tmpTimeCombo;
    private int numStationRepair;
    private int numKillMission;
    private int numKillShown;
    private int numKillCombo;
    private int roundEndless;

    private void Start()
    {
        if (isDestroy)
        {
            return;
        }

        poolController.InitPool();
        levelController.Load(GetLevelFile());
        mapController.InitData();
        skillBombController.Init(this);
        uiMissionIngame.Init();
    }

    private void Update()
    {
        if (isDestroy || fsmController.GameFSM.currentState != fsmController.inGameState)
        {
            return;
        }

        isActionIngame = true;
        // Play time of the run; PvP logs item pickups with it and zone 0 shows it as the mission.
        data.pvpTimePlay += Time.deltaTime;
        mapController.UpdateMap();
        mapController.UpdateWaves();
        mapController.moveBgStart.UpdateMove();

        // A copy, since an enemy may remove itself or others while it updates.
        List<EnemyController> enemies = new List<EnemyController>(listEnemy);
        for (int i = 0; i < enemies.Count; i++)
        {
            if (enemies[i].gameObject.activeSelf)
            {
                enemies[i].UpdateEnemy(Vector3.down);
            }
        }

        itemController.UpdateItems();
        skillBombController.UpdateBomb();
        UpdateCombo();
        UpdateMission();
        CheckEndGame();
    }

    /// <summary>
    /// The ship's death is checked first. In Endless mode a cleared round loads the next one instead
    /// of winning.
    /// </summary>
    private void CheckEndGame()
    {
        if (shipController.hp <= 0)
        {
            EndGame(GameState.Lose);
            Singleton<UIIngame>.Instance.ShowUILose();
            return;
        }

        if (mapController.isWaveEnd && listEnemy.Count == 0)
        {
            if (Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.Endless)
            {
                roundEndless++;
                levelController.Load(GetLevelFile());
                mapController.SetupDataEndless();
                return;
            }

            EndGame(GameState.Win);
            Singleton<UIIngame>.Instance.ShowUIWin();
        }
    }

    /// <summary>
    /// Leaving the scene mid-run ends the run, so items still flying to the ship give nothing.
    /// </summary>
    private void OnDisable()
    {
        fsmController.ChangeState(GameState.Ready);
    }

    /// <summary>
    /// In BossMode the selected level holds the boss (TypeBoss), whose level file is named after it.
    /// </summary>
    private string GetLevelFile()
    {
        int select = Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect();
        return Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.BossMode ? ((TypeBoss)select).ToString() : "level_" + select;
    }

    private void EndGame(GameState state)
    {
        fsmController.ChangeState(state);
        SaveResult(state == GameState.Win);
        isActionIngame = false;
        mapController.isStopBG = true;
        if (countCombo > 1)
        {
            comboView.ActiveShowCombo(false);
        }
        countCombo = 0;
    }

    /// <summary>
    /// A win keeps the run's coins. In Campaign it stores the level's stars in the chosen difficulty
    /// (1, plus 1 for each mission row completed) and opens the next level; in BossMode it grants the
    /// difficulty's rewards and steps the boss's progress on, opening the next boss once completed.
    /// </summary>
    private void SaveResult(bool isWin)
    {
        ProfileUser profile = Singleton<GameManager>.Instance.profileUser;
        PlayerDataManager playerData = Singleton<PlayerDataManager>.Instance;
        int level = profile.GetCurrentLevelSelect();
        int mode = profile.GetCurrentModeSelect();
        GameMode gameMode = profile.GetCurrentGameModeSelect();
        if (!isWin)
        {
            if (gameMode == GameMode.Campaign)
            {
                Analytics.LogEndGameLose(level, mode);
            }
            return;
        }

        profile.AddCoin(data.coin, Analytics.WIN);
        if (gameMode == GameMode.Campaign)
        {
            Analytics.LogEndGameWin(level, mode);
            bool isMission1 = uiMissionIngame.levelZone == 0 ? data.pvpTimePlay <= 60f : numKillMission == data.GetTotalEnemyMission();
            bool isMission2 = data.TotalStation > 0 && numStationRepair == data.TotalStation;
            playerData.SaveStarMode(level, (TypeMode)mode, 1 + (isMission1 ? 1 : 0) + (isMission2 ? 1 : 0));
            if (level == playerData.GetLevelReached())
            {
                playerData.SaveLevelReached(level + 1);
            }
        }
        else if (gameMode == GameMode.BossMode)
        {
            foreach (ElementGiftBossMode gift in Singleton<UIIngame>.Instance.listGiftBossMode)
            {
                gift.Setup(mode);
                gift.SaveGift();
            }
            if (playerData.GetLevelBoss(level) == mode)
            {
                playerData.SaveLevelBoss(level, mode + 1);
                if (mode == (int)TypeMode.Heroeic && level + 1 < Enum.GetValues(typeof(TypeBoss)).Length)
                {
                    playerData.SaveLevelBoss(level + 1, 0);
                }
            }
        }
    }

    /// <summary>
    /// 1 outside Endless; each cleared Endless round adds hpBonusEndlessRound.
    /// </summary>
    public float GetHpBonus()
    {
        return 1f + roundEndless * hpBonusEndlessRound;
    }

    /// <summary>
    /// Takes the enemy out of play; with isStore it is hidden and goes back to its pool (a boss
    /// passes false to stay on screen while it explodes). A dead station (H1) counts as repaired.
    /// </summary>
    public void RemoveEnemy(EnemyController enemy, bool isStore)
    {
        listEnemy.Remove(enemy);
        // Only the kills that the level's total counts (the waves' enemies of counted kinds).
        if (enemy.isDie && data.listTypeEnemyMission.Contains(enemy.typeEnemy) && levelController.listPath.Exists(path => path.infoWave == enemy.infoWave))
        {
            numKillMission++;
        }
        if (enemy.isDie && enemy.typeEnemy == TypeEnemy.H1)
        {
            numStationRepair++;
            uiMissionIngame.ShowMission(TypeUIMission.Repair_All_BaseStation, numStationRepair);
        }
        if (!isStore || !enemy.gameObject.activeSelf)
        {
            return;
        }

        enemy.gameObject.SetActive(false);
        poolController.StoreEnemy(enemy);
    }

    public void AddCoin(int coin)
    {
        data.coin += coin;
    }

    /// <summary>
    /// The panel shows from the second kill in a run; every fifth kill also shows a combo text,
    /// 5 Cool, 10 Great, 15 Excellent, 20 Perfect, 25 and on Incredible.
    /// </summary>
    private void AddCombo()
    {
        countCombo++;
        tmpTimeCombo = 0f;
        if (countCombo < 2)
        {
            return;
        }

        comboView.ActiveShowCombo(true);
        comboView.SetTextCombo(countCombo);
        if (countCombo % 5 == 0)
        {
            comboView.ShowTextCombo(Mathf.Min(countCombo / 5 - 1, 4));
        }
    }

    /// <summary>
    /// Every kill counted in data.numEnemyDie (by the enemies' Die) adds to the combo.
    /// </summary>
    private void UpdateCombo()
    {
        while (numKillCombo < data.numEnemyDie)
        {
            numKillCombo++;
            AddCombo();
        }
        if (countCombo == 0)
        {
            return;
        }

        tmpTimeCombo += Time.deltaTime;
        if (tmpTimeCombo > timeCombo)
        {
            if (countCombo > 1)
            {
                comboView.ActiveShowCombo(false);
            }
            countCombo = 0;
        }
    }

    /// <summary>
    /// Kills counted in the level's total are sent when they change; the time is sent every frame and the
    /// mission panel refreshes it once per second.
    /// </summary>
    private void UpdateMission()
    {
        if (numKillMission != numKillShown)
        {
            numKillShown = numKillMission;
            uiMissionIngame.ShowMission(TypeUIMission.Kill_All_Enemy, numKillMission);
        }

        uiMissionIngame.ShowMission(TypeUIMission.Complete_Level_In_1_minute, (int)data.pvpTimePlay);
    }
}
