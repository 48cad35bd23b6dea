using System;
using System.Collections.Generic;
using UnityEngine;
using SkyForce;

/// <summary>
/// Pools of GamePlay objects, made from the prefab lists with Instantiate. InitPool must run
/// before anything is spawned (GameController.Start does it first).
/// </summary>
public class PoolController : MonoBehaviour
{
    /// <summary>Indexed by (byte)TypeEnemy.</summary>
    public List<GameObject> listPrefabEnemy = new List<GameObject>();
    /// <summary>Indexed by island id.</summary>
    public List<GameObject> listPrefabIsland = new List<GameObject>();
    /// <summary>Indexed by (int)TypeItem.</summary>
    public List<GameObject> listPrefabItem = new List<GameObject>();
    /// <summary>Indexed by (int)TypeItem.</summary>
    public List<DestroyTextItem> listPrefabTextItem = new List<DestroyTextItem>();
    /// <summary>Indexed by (int)TypeEffectExploision.</summary>
    public List<GameObject> listPrefabFX = new List<GameObject>();
    public ElementBomb prefabElementBomb;
    public BulletGunSmallMiniBossG1 prefabBulletHand3Q1;

    /// <summary>
    /// Live island pools of the current zone, one per island id.
    /// </summary>
    public ObjectPooling<GameObject>[] isLand;
    public ObjectPooling<DestroyTextItem>[] textItems;
    /// <summary>
    /// Parked island pools per Endless zone (0 to 10), swapped with isLand on a zone change.
    /// </summary>
    public Dictionary<int, ObjectPooling<GameObject>[]> tmpDictIsland;

    /// <summary>
    /// Seconds an explosion stays shown before it returns to its pool.
    /// </summary>
    [SerializeField] private float timeFX = 1f;

    private const int maxZone = 10;
    private ObjectPooling<GameObject>[] poolEnemy;
    private ObjectPooling<GameObject>[] poolFX;
    private ObjectPooling<ElementBomb> poolElementBomb;
    private List<BulletGunSmallMiniBossG1> listBulletHand3Q1;
    private bool isInit;

    public void InitPool()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;
        isLand = CreatePools<GameObject>(listPrefabIsland.Count);
        textItems = CreatePools<DestroyTextItem>(Math.Max(listPrefabTextItem.Count, Enum.GetValues(typeof(TypeItem)).Length));
        tmpDictIsland = new Dictionary<int, ObjectPooling<GameObject>[]>();
        for (int zone = 0; zone <= maxZone; zone++)
        {
            tmpDictIsland[zone] = CreatePools<GameObject>(listPrefabIsland.Count);
        }
        poolEnemy = CreatePools<GameObject>(listPrefabEnemy.Count);
        poolFX = CreatePools<GameObject>(listPrefabFX.Count);
        poolElementBomb = new ObjectPooling<ElementBomb>();
        listBulletHand3Q1 = new List<BulletGunSmallMiniBossG1>();
    }

    private static ObjectPooling<T>[] CreatePools<T>(int count) where T : UnityEngine.Object
    {
        ObjectPooling<T>[] pools = new ObjectPooling<T>[count];
        for (int i = 0; i < count; i++)
        {
            pools[i] = new ObjectPooling<T>();
        }
        return pools;
    }

    /// <summary>
    /// Takes an object from the pool or, when it is empty, instantiates the prefab.
    /// </summary>
    private static T Take<T>(ObjectPooling<T> pool, T prefab) where T : UnityEngine.Object
    {
        if (pool.IsStackPoolNull())
        {
            return pool.New();
        }
        return Instantiate(prefab);
    }

    /// <summary>
    /// The explosion is shown at pos and hides itself back into its pool after timeFX seconds.
    /// </summary>
    public void SpawnFXExloision(Vector3 pos, TypeEffectExploision type)
    {
        int index = (int)type;
        if (index >= listPrefabFX.Count || listPrefabFX[index] == null)
        {
            return;
        }

        ObjectPooling<GameObject> pool = poolFX[index];
        GameObject fx = Take(pool, listPrefabFX[index]);
        fx.transform.position = pos;
        fx.SetActive(true);
        Helper.StartActionNotUseCorutines(() =>
        {
            if (fx != null)
            {
                fx.SetActive(false);
                pool.Store(fx);
            }
        }, timeFX);
    }

    public GameObject SpawnEnemy(TypeEnemy type, Vector3 pos)
    {
        GameObject enemy = Take(poolEnemy[(byte)type], listPrefabEnemy[(byte)type]);
        enemy.transform.position = pos;
        enemy.SetActive(true);
        return enemy;
    }

    /// <summary>
    /// Returns a hidden enemy to the pool of its typeEnemy.
    /// </summary>
    public void StoreEnemy(EnemyController enemy)
    {
        poolEnemy[(byte)enemy.typeEnemy].Store(enemy.gameObject);
    }

    /// <summary>
    /// countNum[i] is how many enemies of type i the level has; each pool is filled up to it.
    /// </summary>
    public void PoolEnemy(int[] countNum)
    {
        for (int i = 0; i < countNum.Length && i < listPrefabEnemy.Count; i++)
        {
            if (listPrefabEnemy[i] == null)
            {
                continue;
            }
            for (int j = 0; j < countNum[i]; j++)
            {
                GameObject enemy = Instantiate(listPrefabEnemy[i]);
                enemy.SetActive(false);
                poolEnemy[i].Store(enemy);
            }
        }
    }

    /// <summary>
    /// An island goes under parent at local pos. A background tile (parent null, FIRE_1 maps on)
    /// goes to world pos.
    /// </summary>
    public GameObject SpawnIsland(int id, Vector3 pos, Transform parent, TypeMap typeMap)
    {
        GameObject island = Take(isLand[id], listPrefabIsland[id]);
        if (parent != null)
        {
            island.transform.SetParent(parent, false);
            island.transform.localPosition = pos;
        }
        else
        {
            island.transform.SetParent(null, false);
            island.transform.position = pos;
        }
        island.SetActive(true);
        return island;
    }

    public ElementBomb SpawnElementBomb(Vector3 pos)
    {
        ElementBomb bomb = Take(poolElementBomb, prefabElementBomb);
        bomb.transform.position = pos;
        bomb.gameObject.SetActive(true);
        return bomb;
    }

    public void DestroyElementBomb(ElementBomb bomb)
    {
        bomb.gameObject.SetActive(false);
        poolElementBomb.Store(bomb);
    }

    /// <summary>
    /// Reuses a bullet that has hidden itself, or makes a new one.
    /// </summary>
    public BulletGunSmallMiniBossG1 SpawnBulletHand3Q1(Vector3 pos)
    {
        BulletGunSmallMiniBossG1 bullet = null;
        for (int i = 0; i < listBulletHand3Q1.Count; i++)
        {
            if (listBulletHand3Q1[i] != null && !listBulletHand3Q1[i].gameObject.activeSelf)
            {
                bullet = listBulletHand3Q1[i];
                break;
            }
        }
        if (bullet == null)
        {
            bullet = Instantiate(prefabBulletHand3Q1, transform);
            listBulletHand3Q1.Add(bullet);
        }
        bullet.transform.position = pos;
        bullet.gameObject.SetActive(true);
        return bullet;
    }
}
