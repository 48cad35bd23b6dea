/*
 * A pooled pickup text that counts time from the moment it is enabled and, after 0.6 s, stores
 * itself back into the pool for its item type and turns itself off.
 */
using SkyForce;
using UnityEngine;

public class DestroyTextItem : MonoBehaviour
{
    public TypeItem itemType;

    private float tmpTimeDestroy;
    private float timeDestroy = 0.6f;

    private void OnEnable()
    {
        // Resetting on every enable gives each reused pooled text a full 0.6 s.
        tmpTimeDestroy = 0f;

        if (itemType == TypeItem.BoxDevice)
        {
            return;
        }
    }

    public void StoreTextItem()
    {
        // The pool is picked by the item type's numeric value, so the pool order must follow the
        // TypeItem values.
        Singleton<GameController>.Instance.poolController.textItems[(int)itemType].Store(this);
    }

    private void Update()
    {
        tmpTimeDestroy += Time.deltaTime;
        // Box-device texts are returned by BoxDeviceItem's tween instead.
        if (tmpTimeDestroy > timeDestroy && itemType != TypeItem.BoxDevice)
        {
            tmpTimeDestroy = 0f;
            StoreTextItem();
            gameObject.SetActive(false);
        }
    }
}
