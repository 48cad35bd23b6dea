/*
 * Asset data for VIP tiers: diamond amounts, one gift per VIP type, tick sprites and max energy
 * settings. GiftVip describes one gift's type, quantity, icon, name, benefit texts and config
 * values.
 */
using Sirenix.OdinInspector;
using SkyForce;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DataVip", menuName = "SkyForce/Data Vip")]
public class DataVip : SerializedScriptableObject
{
    public List<int> listDiamondsVip;
    public Dictionary<TypeVip, GiftVip> dictGiftVip;
    public List<Sprite> listSpriteTick;
    public List<float> listConfigMaxEnergey;
}

public class GiftVip
{
    public TypeGiftVip type;
    public int quantity;
    public Sprite icon;
    public string txtName;
    public List<string> listBenefits;
    public List<float> listConfigs;
}
