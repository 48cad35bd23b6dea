using UnityEngine;

public class PVPControler : Singleton<PVPControler>
{
    [SerializeField] private GameObject panelLobby;

    public void ShowLobbyFromMainMenu()
    {
        panelLobby.SetActive(true);
    }
}
