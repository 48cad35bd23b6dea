/*
 * Fires an n-way spread of bullets from a set point, in lines of m_wayNum bullets with
 * m_nextLineDelay between lines. The m_shooting flag keeps a second Shot from starting while one
 * is running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class WaveAE3Special : WaveAEShot
{
    public Vector3 pos;
    [Header("===== NwayShot Settings =====")]
    [FormerlySerializedAs("_WayNum")]
    public int m_wayNum = 5;

    [Range(0f, 360f)]
    [FormerlySerializedAs("_CenterAngle")]
    public float m_centerAngle = 180f;

    [Range(0F, 360f)]
    [FormerlySerializedAs("_BetweenAngle")]
    public float m_betweenAngle = 10f;

    [FormerlySerializedAs("_NextLineDelay")]
    public float m_nextLineDelay = 0.1f;

    public override void Shot()
    {
        StartCoroutine(ShotCoroutine());
    }

    private IEnumerator ShotCoroutine()
    {
        // check value
        if (m_bulletNum <= 0 || m_bulletSpeed <= 0f || m_wayNum <= 0)
        {
            Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed or WayNum is not set.");
            yield break;
        }

        // bullet shooting is not completed, return
        if (m_shooting)
        {
            yield break;
        }
        m_shooting = true;

        int wayIndex = 0;
        for (int i = 0; i < m_bulletNum; ++i)
        {
            // After each full line the way index wraps to 0; with 5 ways this happens before
            // bullets 6 and 11. FiredShot and the wait run there only when the delay is positive.
            if (m_wayNum <= wayIndex)
            {
                wayIndex = 0;

                // wait for next line shot
                if (0f < m_nextLineDelay)
                {
                    FiredShot();

                    yield return UbhUtil.WaitForSeconds(m_nextLineDelay);
                }
            }

            // get active bullet
            UbhBullet fireBullet = GetBullet(pos, Quaternion.identity, false);
            // An empty pool ends the burst early, and the coroutine still reaches FiredShot and
            // FinishedShot.
            if (fireBullet == null)
            {
                break;
            }
            fireBullet.tag = isAELeft ? "AELeftBullet" : "AERightBullet";
            float bulletAngle;
            // An even way count moves the base angle back by half a gap, so 4 ways with center 180
            // and gap 10 give a base of 175. Odd counts use the center itself.
            float baseAngle =  m_wayNum % 2 == 0 ? m_centerAngle - m_betweenAngle / 2f : m_centerAngle;
            bulletAngle = UbhUtil.GetShiftedAngle(wayIndex, baseAngle, m_betweenAngle);
            // shot bullet
            ShotBullet(fireBullet, m_bulletSpeed, bulletAngle);

            // auto release
            AutoReleaseBullet(fireBullet);

            ++wayIndex;
        }
        FiredShot();
        FinishedShot();
    }
}
