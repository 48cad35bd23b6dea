/*
 * Drives the combo counter panel. Showing it fades the canvas in over 0.1 s of unscaled time,
 * turns on the effect, writes "Combo!!" with a count of x1, and replays the combo animation once
 * the fade ends. Repeated show calls are ignored until it is hidden, and hiding always fades out.
 * ShowTextCombo switches to a single rating label chosen by index and plays the matching voice
 * line. In 1v1 or war PvP the panel is moved to pvp1vs1Pos at Start.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ComboView : MonoBehaviour
{
    /// <summary>
    /// Indexed by the type passed to ShowTextCombo; indices 0 to 4 also select the voice lines.
    /// </summary>
    [SerializeField]
    private List<GameObject> listTextCombo;
    [SerializeField]
    private Animation aniCombo;
    [SerializeField]
    private Text txtCountEnemyDie;
    [SerializeField]
    private Text txtCombo;
    [SerializeField]
    private GameObject icon, gFX;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    SpriteRenderer txtCoin;
    private bool isActive;
    private const string TextCombo = "Combo!!";
    [SerializeField]
    Vector2 pvp1vs1Pos = new Vector2(-86.5f, -310f);
    private void Start()
    {
        DisableAllCombo();
        ActiveShowCombo(false);
        if (Singleton<GameManager>.Instance.profileUser.IsPlayingPvp1vs1OrWar())
        {
            canvasGroup.GetComponent<RectTransform>().anchoredPosition = pvp1vs1Pos;
        }
    }

    public void ShowTextCombo(int type)
    {
        DisableAllCombo();
        // The type must be a valid index into listTextCombo, otherwise the list indexer throws
        // before any sound plays.
        listTextCombo[type].SetActive(true);
        RunAniCombo();
        // 0 plays Cool, 1 Great, 2 Excellent, 3 Perfect and 4 Incredible; any other index shows
        // its label with no sound.
        switch (type)
        {
            case 4:
                Singleton<SoundManager>.Instance.PlayFxSoundTxtCombo("Incredible");
                break;
            case 0:
                Singleton<SoundManager>.Instance.PlayFxSoundTxtCombo("Cool");
                break;
            case 1:
                Singleton<SoundManager>.Instance.PlayFxSoundTxtCombo("Great");
                break;
            case 3:
                Singleton<SoundManager>.Instance.PlayFxSoundTxtCombo("Perfect");
                break;
            case 2:
                Singleton<SoundManager>.Instance.PlayFxSoundTxtCombo("Excellent");
                break;
        }
    }

    private void DisableAllCombo()
    {
        for (int i = 0; i < listTextCombo.Count; i++)
        {
            if (listTextCombo[i].activeSelf)
            {
                listTextCombo[i].SetActive(false);
            }
        }
    }

    public void RunAniCombo()
    {
        aniCombo.Play();
    }

    public void ActiveShowCombo(bool _isActive)
    {
        // Hiding always runs, even if the panel is already hidden, so the fade-out and effect off
        // are applied again.
        if (!_isActive)
        {
            RunAniComboAppear(false);
            isActive = false;
            gFX.SetActive(false);
        }
        else
        {
            // A second show while the panel is active returns here, so an ongoing count is not
            // reset to x1.
            if (isActive)
            {
                return;
            }
            RunAniComboAppear(true);
            gFX.SetActive(true);
            txtCombo.text = TextCombo;
            SetTextCombo(1);
            isActive = true;
        }
    }

    public void SetTextCombo(int count)
    {
        // For example, 7 is shown as "x7".
        txtCountEnemyDie.text = "x" + count;
    }

    private void RunAniComboAppear(bool isAppear)
    {
        if (isAppear)
        {
            // SetUpdate(true) makes the fade use unscaled time, so it still runs while
            // Time.timeScale is 0.
            canvasGroup.DOFade(1, 0.1f).SetUpdate(true).OnComplete(() =>
            {
                RunAniCombo();
            });
        }
        else
        {
            canvasGroup.DOFade(0, 0.1f).SetUpdate(true);
        }
    }
}
