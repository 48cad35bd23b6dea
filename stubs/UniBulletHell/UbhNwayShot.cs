// Stand-in for the Uni Bullet Hell asset's n-way shot: m_bulletNum bullets from the shot's
// position in lines of m_wayNum ways spread m_betweenAngle apart around m_centerAngle, one line
// every m_nextLineDelay seconds.
using System.Collections;
using UnityEngine;

public class UbhNwayShot : UbhBaseShot
{
    public int m_wayNum = 5;
    [Range(0f, 360f)]
    public float m_centerAngle = 180f;
    [Range(0f, 360f)]
    public float m_betweenAngle = 10f;
    public float m_nextLineDelay = 0.1f;

    public override void Shot()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        StartCoroutine(ShotCoroutine());
    }

    private IEnumerator ShotCoroutine()
    {
        if (m_bulletNum <= 0 || m_bulletSpeed <= 0f || m_wayNum <= 0)
        {
            Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed or WayNum is not set.");
            yield break;
        }
        if (m_shooting)
        {
            yield break;
        }
        m_shooting = true;

        float baseAngle = m_wayNum % 2 == 0 ? m_centerAngle - m_betweenAngle / 2f : m_centerAngle;
        int wayIndex = 0;
        for (int i = 0; i < m_bulletNum; ++i)
        {
            if (m_wayNum <= wayIndex)
            {
                wayIndex = 0;
                if (0f < m_nextLineDelay)
                {
                    FiredShot();
                    yield return UbhUtil.WaitForSeconds(m_nextLineDelay);
                }
            }

            UbhBullet bullet = GetBullet(transform.position, Quaternion.identity);
            if (bullet == null)
            {
                break;
            }
            ShotBullet(bullet, m_bulletSpeed, UbhUtil.GetShiftedAngle(wayIndex, baseAngle, m_betweenAngle));
            AutoReleaseBullet(bullet);
            ++wayIndex;
        }
        FiredShot();
        FinishedShot();
    }
}
