/*
 * Shows a level number on a map arrow and turns on one of three markers, chosen by the level's
 * place in a seven-level cycle. It also shows a tutorial hint while the campaign-only tutorial
 * flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowSelectLevel : MonoBehaviour
{
    [SerializeField] private GameObject gLvlBoss;
    [SerializeField] private GameObject gLvlNormal;
    [SerializeField] private Text txtLvl;
    [SerializeField] private GameObject gLvlCloud;
    [SerializeField] private GameObject gtut;

    private void HideAll()
    {
        gLvlBoss.SetActive(false);
        gLvlNormal.SetActive(false);
        gLvlCloud.SetActive(false);
    }

    public void Init(int lvl)
    {
        HideAll();
        txtLvl.text = lvl.ToString();
        // Levels 7 and 14 get the boss marker, 4 and 11 the cloud marker, and all others the
        // normal one.
        if (lvl % 7 == 0)
        {
            gLvlBoss.SetActive(true);
        }
        else if (lvl % 7 == 4)
        {
            gLvlCloud.SetActive(true);
        }
        else
        {
            gLvlNormal.SetActive(true);
        }
        gtut.SetActive(Singleton<GameManager>.Instance.tutorialController.isOnlyPlayCampaign);
    }
}
