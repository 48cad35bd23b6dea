/*
 * Pickup items spawn at 0.2 scale, grow while drifting toward a random point just below their
 * spawn, then either fall or home in on the ship once it is close enough. Init must run before the
 * per-frame Move calls, because it sets the drift target and arms the isDisableByPlayer flag.
 * Collection goes through ActiveItem, which subclasses extend. ActiveItem shows the pickup text,
 * returns the item to the item controller, logs non-coin pickups during PvP and shows the score.
 * The item also counts as collected if it is disabled while the flag is set during the in-game
 * state; falling off the bottom clears the flag first.
 */
using System;
using UnityEngine;
using SkyForce;
using RoomRequest;

public class BaseItem : MonoBehaviour
{
    /// <summary>
    /// Used as an index into the score list and sent as a byte in PvP records, so its numeric value
    /// matters.
    /// </summary>
    public TypeItem type;
    
    private float distance;
    private Vector3 v3Tmp;
    private bool isFollow;
    /// <summary>
    /// Grows on x and y during the spawn effect and is applied as the scale; it starts at zero in
    /// Init.
    /// </summary>
    private Vector3 tmp;
    private Vector3 target;
    private float speed = 1f, speedMove = 5f, speedScale = 2.5f;
    private Vector3 v3Start = new Vector3(0.2f, 0.2f, 1f);
    private float offset = 0.5f, offsetY = 1f;
    /// <summary>
    /// Set in Init and cleared only by CheckDisable, so OnDisable treats any other deactivation
    /// during play as a pickup.
    /// </summary>
    private bool isDisableByPlayer;
    private void OnDisable()
    {
        if (isDisableByPlayer && Singleton<GameController>.Instance != null && Singleton<GameController>.Instance.fsmController.GameFSM.currentState == Singleton<GameController>.Instance.fsmController.inGameState)
        {
            ActiveItem(Singleton<GameController>.Instance.shipController);
        }
    }

    public void Init()
    {
        transform.localScale = v3Start;
        tmp = Vector3.zero;
        float x = UnityEngine.Random.Range(transform.position.x - offset, transform.position.x + offset);
        // Example: spawn x 2.9, right edge 3, random 3.3 gives a target x clamped to 2.75, keeping
        // the item 0.25 inside the side bounds.
        target.x = Mathf.Clamp(x, Singleton<GameManager>.Instance.tranSideLeft.position.x + 0.25f, Singleton<GameManager>.Instance.tranSideRight.position.x - 0.25f);
        // The target lies between 1 and 0.5 units below the spawn point.
        target.y = UnityEngine.Random.Range(transform.position.y - offsetY, transform.position.y - offset);

        isDisableByPlayer = true;
    }

    private bool IsShowEffectSpawn()
    {
        // Scale grows 2.5 per second, so it passes 1 after about 0.4 s; until then the method
        // returns false and Move does nothing else.
        if (tmp.x > 1f)
        {
            return true;
        }
        tmp.x += speedScale * Time.deltaTime;
        tmp.y += speedScale * Time.deltaTime;
        transform.localScale = tmp;

        // Covers 10% of the remaining distance each frame, so the item eases toward the target and
        // slows as it nears it.
        transform.position = Vector3.Lerp(transform.position, target, 0.1f);
        return false;
    }

    public virtual void ActiveItem(ShipController ship)
    {
        Singleton<GameController>.Instance.itemController.SpawnTextItem(type);
        Singleton<GameController>.Instance.itemController.DestroyItem(this);
        if (Singleton<GameManager>.Instance.profileUser.IsPlayingPvp()
            && type != TypeItem.Coin)
        {
            EventItem eItem = new EventItem();
            // Play time is rounded to two decimals, for example 12.3456 gives 12.35.
            eItem.t = Mathf.Round(Singleton<GameController>.Instance.data.pvpTimePlay * 100) / 100f;
            eItem.i = (byte)type;
            Singleton<GameController>.Instance.dataLevelComplete.eItem.Add(eItem);
            if (ClientRoom.getCurrentRoom() != null)
            {
                ClientRoom.getCurrentRoom().updateItem((byte)type);
            }
        }
        Singleton<GameController>.Instance.uiController.topUIPanel.ShowScore(Singleton<GameManager>.Instance.dataPlayer.listScoreItem[(int)type]);
    }

    public virtual void Move()
    {
        // The item neither falls nor homes while the spawn effect is still running.
        if (!IsShowEffectSpawn())
        {
            return;
        }
        isFollow = IsCheckMoveFollowPlayer();

        if (isFollow)
        {
            // When the pickup range equals the player's magnet distance, items home at 10 units
            // per second instead of 5.
            if (Singleton<GameController>.Instance.data.distanceMax == Singleton<GameManager>.Instance.dataPlayer.distanceMagnet)
            {
                transform.position = Vector3.MoveTowards(transform.position,
               Singleton<GameController>.Instance.shipController.shipData.transformShip.position, speedMove * 2 * Time.deltaTime);
            }
            else
                transform.position = Vector3.MoveTowards(transform.position,
               Singleton<GameController>.Instance.shipController.shipData.transformShip.position, speedMove * Time.deltaTime);
        }
        else
        {
            // Items outside the range fall at 1 unit per second.
            transform.Translate(Vector3.down * speed * Time.deltaTime);
        }

        CheckDisable();
    }

    private bool IsCheckMoveFollowPlayer()
    {
        v3Tmp = Singleton<GameController>.Instance.shipController.shipData.transformShip.position - transform.position;
        distance = v3Tmp.sqrMagnitude;

        // The squared distance is compared directly with distanceMax, so a distanceMax of 4 means
        // within 2 units.
        return distance > Singleton<GameController>.Instance.data.distanceMax ? false : true;
    }

    private void CheckDisable()
    {
        if (transform.position.y < Singleton<GameManager>.Instance.tranSideBottom.position.y)
        {
            // Clearing the flag first means the disable triggered by DestroyItem is not counted as
            // a pickup.
            isDisableByPlayer = false;
            Singleton<GameController>.Instance.itemController.DestroyItem(this);
        }
    }
}

/// <summary>
/// One PvP pickup record; BaseItem.ActiveItem fills t with the rounded play time and i with the
/// item type.
/// </summary>
public class EventItem
{
    public float t;
    public int i;
}
