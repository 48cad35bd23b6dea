/*
 * Displays one boss-mode reward of a fixed gift type and later grants it. Setup picks the icon,
 * decides whether the element is visible and computes the amount from the RewardBossMode data for
 * the chosen mode. SaveGift credits that stored amount to the profile only if the element is still
 * active, so Setup must run first.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using SkyForce;


public class ElementGiftBossMode : MonoBehaviour
{
    [SerializeField] private Text txtCount;
    [SerializeField] private Image icon;
    [SerializeField] private TypeGift type;
    private int zoneSelect;
    private IntProfile count = new IntProfile(0);

    public void Setup(int typeMode)
    {
        zoneSelect = Helper.currentZoneIgnoreStar();
        // A one-based zone used as a multiplier for ordinary gifts: zone index 2 becomes 3.
        zoneSelect++;
        icon.sprite = Singleton<GameManager>.Instance.objectPooler.listSpriteGift[(int)type];
        if (type == TypeGift.PvPCoin)
        {
            // PvP coins are hidden only in mode 0 while the normal aircraft is not upgraded.
            // DarkBat below is shown in exactly that case, so in mode 0 one of the two appears.
            if (Singleton<PlayerDataManager>.Instance.GetCurrentLevelShipUpgrade((int)TypeAircraftUpgrade.NormalAircraft) <= 0 && typeMode == 0)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            count.Value = Singleton<GameManager>.Instance.rewardBossMode.dictReward[type].counts[typeMode];
            txtCount.text = string.Format("x{0}", count.Value);
        }
        else if (type == TypeGift.DarkBat)
        {
            if (Singleton<PlayerDataManager>.Instance.GetCurrentLevelShipUpgrade((int)TypeAircraftUpgrade.NormalAircraft) > 0 || typeMode != 0)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            count.Value = Singleton<GameManager>.Instance.rewardBossMode.dictReward[type].counts[typeMode];
            txtCount.text = string.Format("x{0}", count.Value);
        }
        else if (Singleton<GameManager>.Instance.rewardBossMode.dictReward.ContainsKey(type))
        {
            // Ordinary gifts scale with the zone: counts[typeMode] of 100 in zone index 2 gives
            // x300. A type missing from the dictionary keeps its previous count and visibility.
            count.Value = Singleton<GameManager>.Instance.rewardBossMode.dictReward[type].counts[typeMode] * zoneSelect;
            txtCount.text = string.Format("x{0}", count.Value);
        }
    }

    public void SaveGift()
    {
        // Hidden rewards are never granted, which is how the PvP coin or DarkBat choice made in
        // Setup takes effect.
        if (!gameObject.activeSelf)
            return;
        switch (type)
        {
            case TypeGift.Coin:
                Singleton<GameManager>.Instance.profileUser.AddCoin(count.Value, Analytics.LEVEL_WIN_MODE_BOSS);
                Singleton<GameController>.Instance.data.coin += count.Value;
                break;
            case TypeGift.MaterialGear:
                Singleton<GameManager>.Instance.profileUser.AddMaterialGear(count.Value);
                break;
            case TypeGift.Nut:
                Singleton<GameManager>.Instance.profileUser.AddNut(count.Value);
                break;
            case TypeGift.Gas:
                Singleton<GameManager>.Instance.profileUser.AddGas(count.Value);
                break;
            case TypeGift.PvPCoin:
                Singleton<GameManager>.Instance.profileUser.AddPvpMedal(count.Value);
                break;
            case TypeGift.DarkBat:
                Singleton<GameManager>.Instance.profileUser.AddFragment(TypeAircraft.DarkBatAircraft, count.Value);
                break;
            default:
                break;
        }
    }
}
