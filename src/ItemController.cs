using System.Collections.Generic;
using UnityEngine;
using SkyForce;

/// <summary>
/// Dropped items: spawns them from PoolController's prefabs, moves the live ones each frame,
/// shows the pickup texts and applies the effects that reach the ship.
/// </summary>
public class ItemController : MonoBehaviour
{
    /// <summary>
    /// Seconds a magnet keeps items following from dataPlayer.distanceMagnet.
    /// </summary>
    [SerializeField] private float timeMagnet = 10f;

    private List<BaseItem> listItem = new List<BaseItem>();
    private Dictionary<TypeItem, ObjectPooling<BaseItem>> dictPoolItem = new Dictionary<TypeItem, ObjectPooling<BaseItem>>();
    private float tmpTimeMagnet;
    private bool isMagnet;
    private float distanceMaxNormal;
    private int numBoxDevice;

    /// <summary>
    /// Spawns drop.number items of each drop at pos; each pops out toward its own point.
    /// </summary>
    public void SpawnItem(List<ItemDrop> items, Vector3 pos)
    {
        PoolController poolController = Singleton<GameController>.Instance.poolController;
        for (int i = 0; i < items.Count; i++)
        {
            TypeItem type = items[i].typeItem;
            ObjectPooling<BaseItem> pool = GetPoolItem(type);
            for (int j = 0; j < items[i].number; j++)
            {
                BaseItem item = pool.IsStackPoolNull() ? pool.New() : Instantiate(poolController.listPrefabItem[(int)type], transform).GetComponent<BaseItem>();
                item.transform.position = pos;
                item.gameObject.SetActive(true);
                item.Init();
                listItem.Add(item);
            }
        }
    }

    private ObjectPooling<BaseItem> GetPoolItem(TypeItem type)
    {
        ObjectPooling<BaseItem> pool;
        if (!dictPoolItem.TryGetValue(type, out pool))
        {
            pool = new ObjectPooling<BaseItem>();
            dictPoolItem[type] = pool;
        }
        return pool;
    }

    /// <summary>
    /// Called by the game loop: moves the live items and runs out the magnet.
    /// </summary>
    public void UpdateItems()
    {
        // Backwards, since an item leaving the screen removes itself.
        for (int i = listItem.Count - 1; i >= 0; i--)
        {
            if (i < listItem.Count)
            {
                listItem[i].Move();
            }
        }

        if (isMagnet)
        {
            tmpTimeMagnet += Time.deltaTime;
            if (tmpTimeMagnet > timeMagnet)
            {
                isMagnet = false;
                Singleton<GameController>.Instance.data.distanceMax = distanceMaxNormal;
            }
        }
    }

    /// <summary>
    /// Hiding a still-flagged item applies it (BaseItem.OnDisable), and ActiveItem calls back
    /// here; only the first call stores the item.
    /// </summary>
    public void DestroyItem(BaseItem item)
    {
        if (!listItem.Remove(item))
        {
            return;
        }
        item.gameObject.SetActive(false);
        GetPoolItem(item.type).Store(item);
    }

    public void SpawnTextItem(TypeItem type)
    {
        SpawnText(type, Singleton<GameController>.Instance.shipController.shipData.transformShip.position);
    }

    public DestroyTextItem SqawnBoxDevice(TypeItem type, Vector3 pos)
    {
        return SpawnText(type, pos);
    }

    private DestroyTextItem SpawnText(TypeItem type, Vector3 pos)
    {
        PoolController poolController = Singleton<GameController>.Instance.poolController;
        ObjectPooling<DestroyTextItem> pool = poolController.textItems[(int)type];
        DestroyTextItem text = pool.IsStackPoolNull() ? pool.New() : Instantiate(poolController.listPrefabTextItem[(int)type]);
        text.itemType = type;
        text.transform.position = pos;
        text.gameObject.SetActive(true);
        return text;
    }

    public void DestroyTextItem(DestroyTextItem obj)
    {
        obj.gameObject.SetActive(false);
        obj.StoreTextItem();
    }

    /// <summary>
    /// Box devices collected in this level.
    /// </summary>
    public void SetBoxDevice(int n)
    {
        numBoxDevice = n;
    }

    public void ActiveHealthItem(ShipController ship, float bonusHp)
    {
        ship.AddHp(bonusHp);
    }

    public void ActiveLevelPlusItem(ShipController ship)
    {
        ship.LevelUp();
    }

    /// <summary>
    /// Items follow from dataPlayer.distanceMagnet for timeMagnet seconds; a second magnet restarts
    /// the time.
    /// </summary>
    public void ActiveMagnetItem(ShipController ship)
    {
        GameData data = Singleton<GameController>.Instance.data;
        if (!isMagnet)
        {
            distanceMaxNormal = data.distanceMax;
        }
        isMagnet = true;
        tmpTimeMagnet = 0f;
        data.distanceMax = Singleton<GameManager>.Instance.dataPlayer.distanceMagnet;
    }

    public void ActiveShieldItem(ShipController ship)
    {
        ship.ActiveShield();
    }

    public void ActivePowItem(ShipController ship)
    {
        ship.ActivePow();
    }
}
