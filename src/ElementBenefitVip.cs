/*
 * Shows one VIP benefit row by setting its text and choosing a tick sprite from the shared VIP
 * data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementBenefitVip : MonoBehaviour
{
    [SerializeField] private Image iconTick;
    [SerializeField] private Text txtBenefit;
    public void Setup(int typeVip, string benefit, bool isDoneVip = false)
    {
        txtBenefit.text = benefit;
        // Index 0 when done, otherwise 1, so listSpriteTick needs at least two entries.
        int indexTick = (isDoneVip == true) ? 0 : 1;
        iconTick.sprite = Singleton<GameManager>.Instance.dataVip.listSpriteTick[indexTick];
        iconTick.SetNativeSize();
    }
}
