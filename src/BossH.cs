/*
 * Base for bosses that pick random positions in the upper part of the screen and gate shooting on
 * three protected flags, which this class itself never sets.
 */
using UnityEngine;

public class BossH : BattleShip
{
    protected bool isStopMove;
    protected Vector3 halfCenter;
    protected Vector3 destinationMove;
    protected bool isStartTakeDamage;
    protected bool isShooting;
    protected float tmpTimeShot;

    public virtual void Awake()
    {
        // World point at the horizontal centre of the screen, three quarters of the way up.
        halfCenter = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 3 * Screen.height / 4));
    }

    protected virtual Vector2 GetPositionRandom()
    {
        // X is drawn from the middle half of the screen width and Y from between half and nine
        // tenths of its height, both converted to world units.
        float xPosRandom = Random.Range
                    (Camera.main.ScreenToWorldPoint(new Vector2(0.25f * Screen.width, 0)).x, Camera.main.ScreenToWorldPoint(new Vector2(0.75f * Screen.width, 0)).x);
        float yPosRandom = Random.Range
                    (Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height / 2 )).y, Camera.main.ScreenToWorldPoint(new Vector2(0, 0.9f*Screen.height)).y);

        return new Vector2(xPosRandom, yPosRandom);
    }

    /// <summary>
    /// True only when the boss has started taking damage, is alive and has no shot under way.
    /// </summary>
    public virtual bool IsCanShoot()
    {
        if (!isStartTakeDamage)
        {
            return false;
        }

        if (isDie)
        {
            return false;
        }

        if (isShooting)
        {
            return false;
        }
        return true;
    }

    protected override void Shoot()
    {
        base.Shoot();
    }
}
