/*
 * Carries a WaveAE3Special burst on a player bullet. Init(bool) starts a fuse, and the burst fires
 * at the bullet's position either when the fuse passes timeExploision or when the bullet hits
 * something with an IHealth. Either way, the bullet then goes back to the pool.
 */
using SkyForce;
using UnityEngine;

public class AE3Bullet : ShipBullet
{
    [SerializeField] private WaveAE3Special wave;
    [SerializeField] private float timeExploision = 1.5f;
    private float tmpTimeExploision;
    private bool isStart;
    private Vector3 pos;


    public override void Init(Object character)
    {
        base.Init(character);
    }

    public void Init(bool isLobby)
    {
        tmpTimeExploision = 0;
        isStart = true;
        wave.Init(shipController, isLobby);
    }

    public override void UpdateMove()
    {
        if (isStart)
        {
            tmpTimeExploision += Time.deltaTime;
            // With the default 1.5 s fuse, the burst fires on the first frame whose summed
            // deltaTime exceeds 1.5.
            if (tmpTimeExploision > timeExploision)
            {
                isStart = false;
                Shot(transform.position);
                UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(this, false);
            }
            base.UpdateMove();
        }
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        // IHealth is read from the parent of the touched collider before the tag check. Hitting a
        // DestroyArena collider releases the bullet without a burst.
        health = other.transform.parent.gameObject.GetComponent<IHealth>();
        if (other.CompareTag("DestroyArena"))
        {
            UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(this, false);
        }
        else if (health != null)
        {
            isStart = false;
            pos = transform.position;
            Shot(pos);
            Singleton<GameController>.Instance.poolController.SpawnFXExloision(other.transform.position, TypeEffectExploision.Effect_Exploision_Bullet);
            Singleton<SoundManager>.Instance.PlayFxSound("boom");
            health.HP(atk);
            UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(this, false);
        }
    }

    private void Shot(Vector3 pos)
    {
        wave.pos = pos;
        wave.Shot();
    }
}
