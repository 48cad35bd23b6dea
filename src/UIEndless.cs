using UnityEngine;
using SkyForce;

public class UIEndless : MonoBehaviour
{
    [SerializeField] private GameObject panelPrestartEndless;

    /// <summary>
    /// Opening the prestart panel selects Endless as the game mode.
    /// </summary>
    public void ShowPrestartEndlessPanel(bool show)
    {
        if (show)
            Singleton<GameManager>.Instance.profileUser.SetCurrentGameModeSelect(GameMode.Endless);
        panelPrestartEndless.SetActive(show);
    }
}
