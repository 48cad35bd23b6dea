/*
 * Fills a VIP detail panel for one VIP level: first the benefit rows, then the gift area. Both
 * steps look up the level's entry in the shared VIP dictionary by casting the int level to
 * SkyForce.TypeVip, so that key must exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ElementDetailVip : MonoBehaviour
{
    [SerializeField] private Text txtQuantity;
    [SerializeField] private Image bgIcon, iconGift;
    [SerializeField] private Text txtName;
    [SerializeField] private List<ElementBenefitVip> listBenefitVip;
    public void SetupVip(int typeVip, bool isDoneVip)
    {
        SetupBenefit(typeVip, isDoneVip);
        SetupGift(typeVip);

    }
    private void SetupBenefit(int typeVip, bool isDoneVip)
    {
        // This loops over the row count, not the data list, so listBenefits needs at least as many
        // entries as there are rows.
        for (int i = 0; i < listBenefitVip.Count; i++)
        {
            var txtBenefit = "";
            // Only the first listConfigs.Count rows get a config value formatted in. With 2
            // configs and 4 rows, rows 0 and 1 are formatted and rows 2 and 3 show plain localized
            // text.
            if(i < Singleton<GameManager>.Instance.dataVip.dictGiftVip[(SkyForce.TypeVip)typeVip].listConfigs.Count)
            {
                txtBenefit = string.Format(Localization.Get(Singleton<GameManager>.Instance.dataVip.dictGiftVip[(SkyForce.TypeVip)typeVip].listBenefits[i]), Singleton<GameManager>.Instance.dataVip.dictGiftVip[(SkyForce.TypeVip)typeVip].listConfigs[i]);
            }
            else
            {
                txtBenefit = Localization.Get(Singleton<GameManager>.Instance.dataVip.dictGiftVip[(SkyForce.TypeVip)typeVip].listBenefits[i]);
            }
            

            listBenefitVip[i].Setup(typeVip, txtBenefit, isDoneVip);
        }
    }
    private void SetupGift(int typeVip)
    {
        // Levels 0 and 1 return here and leave the gift area unchanged.
        if (typeVip <= 1) return;
        switch (Singleton<GameManager>.Instance.dataVip.dictGiftVip[(SkyForce.TypeVip)typeVip].type)
        {
            // None keeps the current background sprite, but the name, icon and quantity below are
            // still filled.
            case SkyForce.TypeGiftVip.None: break;
            case SkyForce.TypeGiftVip.Rare_Chests: bgIcon.sprite = Singleton<UIMainMenuController>.Instance.dataLobby.listBGProduct[8]; break;
            case SkyForce.TypeGiftVip.Linnet_Cards: case SkyForce.TypeGiftVip.Lark_Cards: bgIcon.sprite = Singleton<UIMainMenuController>.Instance.dataLobby.listBGProduct[7]; break;
            case SkyForce.TypeGiftVip.Swallow_Cards: case SkyForce.TypeGiftVip.Eagle_cards: bgIcon.sprite = Singleton<UIMainMenuController>.Instance.dataLobby.listBGProduct[5]; break;
            case SkyForce.TypeGiftVip.Epic_Chests: bgIcon.sprite = Singleton<UIMainMenuController>.Instance.dataLobby.listBGProduct[9]; break;
        }
        txtName.text = Localization.Get(Singleton<GameManager>.Instance.dataVip.dictGiftVip[(SkyForce.TypeVip)typeVip].txtName);
        iconGift.sprite = Singleton<GameManager>.Instance.dataVip.dictGiftVip[(SkyForce.TypeVip)typeVip].icon; iconGift.SetNativeSize();
        // A quantity of 5 shows as "x5".
        txtQuantity.text = string.Format("x{0}", Singleton<GameManager>.Instance.dataVip.dictGiftVip[(SkyForce.TypeVip)typeVip].quantity);
    }
}
