/*
 * Win panel whose replay button reloads the scene through UIIngame.Replay; UIIngame.InitUI calls
 * Init.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIWinController : MonoBehaviour
{
    public Button btReplay;

    public void Init()
    {
        btReplay.onClick.AddListener(Singleton<UIIngame>.Instance.Replay);
    }
}
