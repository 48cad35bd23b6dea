using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The GamePlay HUD top bar: score, pumpkin count and the box-device icon.
/// </summary>
public class TopUIPanel : MonoBehaviour
{
    public GameObject objBoxDevice;
    public Text txtScore;
    public Text txtPumpkin;

    private int score;
    private int pumpkin;

    public void ShowScore(int score)
    {
        this.score += score;
        txtScore.text = this.score.ToString();
    }

    public void ActiveBoxDevice(bool active)
    {
        objBoxDevice.SetActive(active);
    }

    public void UpdateUiPumpkin(int n)
    {
        pumpkin += n;
        txtPumpkin.text = pumpkin.ToString();
    }
}
