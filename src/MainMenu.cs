using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // pvpButton must be assigned in the Inspector, or Start throws.
        pvpButton.onClick.AddListener(() =>
        {
            Singleton<PVPControler>.Instance.ShowLobbyFromMainMenu();
        });
    }

    public Button pvpButton;
}
