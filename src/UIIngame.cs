/*
 * Gameplay-scene UI. Start wires the tap-to-start button and the win panel. A tap switches the
 * game state machine to InGame and hides the button, and Replay reloads the GamePlay scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SkyForce;

public class UIIngame : Singleton<UIIngame>
{
    public Button btTapToStart;
    public UIWinController uiWinController;
    /// <summary>The boss-mode rewards on the end screen, granted on a BossMode win.</summary>
    public List<ElementGiftBossMode> listGiftBossMode = new List<ElementGiftBossMode>();

    private void Start()
    {
        InitUI();
    }

    public void InitUI()
    {
        btTapToStart.onClick.AddListener(TapToStart);
        uiWinController.Init();
    }

    public void TapToStart()
    {
        Singleton<GameController>.Instance.fsmController.ChangeState(GameState.InGame);
        btTapToStart.gameObject.SetActive(false);
    }

    public void Replay()
    {
        SceneManager.LoadScene("GamePlay");
    }

    public void ShowUIWin()
    {
        uiWinController.gameObject.SetActive(true);
    }

    /// <summary>
    /// The lose case turns on the same uiWinController panel as a win.
    /// </summary>
    public void ShowUILose()
    {
        uiWinController.gameObject.SetActive(true);
    }
}
