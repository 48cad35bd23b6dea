/*
 * Steers a player bullet toward one enemy collider. InitFollow picks that target once, and
 * UpdateMove then turns the bullet toward it every frame until it is lost. After that the bullet
 * keeps its last heading and later falls back to the base movement.
 */
using DG.Tweening;
using SkyForce;
using UnityEngine;

public class AE2Bullet : ShipBullet
{
    private GameObject target;
    private Vector3 targetVitual;
    private Collider2D col;
    private bool isTarget;
    private Vector3 Offset = Vector3.zero;

    public void InitFollow(Vector3 pos, Collider2D _target)
    {
        if (_target != null && _target.enabled)
        {
            col = _target;
            // Only the collider's local x/y offset is kept. It is added unscaled and unrotated to
            // the target's world position, so the bullet aims at the collider rather than at the
            // object's pivot.
            Offset.x = col.offset.x;
            Offset.y = col.offset.y;
            target = _target.gameObject;
            if (!Helper.isCheckEnemyTarget(target.transform.position))
            {
                target = null;
                isTarget = false;
            }
            else
            {
                isTarget = true;
            }
        }
        else
        {
            target = null;
            isTarget = false;
        }
    }

    public override void UpdateMove()
    {
        if (target == null)
        {
            base.UpdateMove();
        }
        else
        {
            if (target.activeInHierarchy && col.enabled && isTarget)
            {
                targetVitual = (target.transform.position + Offset - transform.position).normalized;
                // Atan2 measures from the +x axis, and subtracting 90 points the sprite's local +y
                // along the heading. For example, a target straight to the right gives 0 - 90 =
                // -90 degrees.
                float angle = Mathf.Atan2(targetVitual.y, targetVitual.x) * Mathf.Rad2Deg - 90;
                transform.rotation = Quaternion.Euler(0f, 0f, angle);
            }
            else
            {
                // The target is cleared only once. This frame still moves along the last heading,
                // and the next frame takes base.UpdateMove because target is null.
                if (isTarget)
                {
                    isTarget = false;
                    target = null;
                }
            }

            transform.localPosition += targetVitual * m_speed * Time.deltaTime;
        }
    }

    public override void ShowExploision()
    {
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(posExploision, TypeEffectExploision.EffectE_xploision_Enemy_Sky1);
        Singleton<SoundManager>.Instance.PlayFxSound("boom");
    }
}
