using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public bool isEndTutPlay;
    public bool isOnlyPlayCampaign;
    public TutorialView tutorialView;

    public void ShowTutorial(Camera mainCamera, Vector3 posTut)
    {
        tutorialView.SetUpCanvas(mainCamera);
        tutorialView.Show(true);
        tutorialView.SetPositionTutorial(posTut);
        tutorialView.ActiveCirle(true);
    }

    /// <summary>
    /// The default call hides the view; passing false shows it again.
    /// </summary>
    public void HideTutorial(bool isHide = true)
    {
        tutorialView.Show(!isHide);
    }

    /// <summary>
    /// The campaign-only tutorial applies only when the remote flag is on and the reached level is
    /// below 3, so levels 0 to 2 qualify. In every other case the flag is cleared. When the flag is on
    /// and that play ends, isEndTutPlay is set until the map's back button clears it.
    /// </summary>
    public void CheckTutorial()
    {
        if (RocketRemoteConfig.GetConfig("show_Tut_StartGame").BooleanValue)
        {
            if (Singleton<PlayerDataManager>.Instance.GetLevelReached() < 3)
            {
                isOnlyPlayCampaign = true;
            }
            else
            {
                isEndTutPlay |= isOnlyPlayCampaign;
                isOnlyPlayCampaign = false;
            }
        }
        else
        {
            isOnlyPlayCampaign = false;
        }
    }
}
