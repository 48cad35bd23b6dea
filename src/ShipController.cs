using System.Collections.Generic;
using UnityEngine;

namespace SkyForce
{
    /// <summary>
    /// The player's ship. It takes no input here: it stays where the host puts it. While the game is
    /// InGame its gun and its AE guns fire every fireInterval. Enemy bullets hurt it through HP
    /// (nothing gets through while the shield is up), and an item touching its collider is picked up.
    /// </summary>
    public class ShipController : BaseShip
    {
        public float maxHp = 200f;
        public float hp;
        public ShipData shipData = new ShipData();

        [SerializeField] private WaveAEShot gun;
        [SerializeField] private List<WaveAEShot> listGunAE = new List<WaveAEShot>();
        [SerializeField] private float fireInterval = 0.2f;
        [SerializeField] private int maxBulletNum = 5;
        [SerializeField] private GameObject objShield;
        [SerializeField] private float timeShield = 5f;
        [SerializeField] private float timePow = 5f;
        [SerializeField] private float powRatio = 2f;

        private float tmpTimeFire;
        private float tmpTimeShield;
        private float tmpTimePow;

        private void Start()
        {
            hp = maxHp;
            gun.Init(this, false);
            for (int i = 0; i < listGunAE.Count; i++)
            {
                listGunAE[i].Init(this, false);
            }
            objShield.SetActive(false);
        }

        private void Update()
        {
            UpdateShield();
            UpdatePow();
            if (hp <= 0 || !IsInGame())
            {
                return;
            }
            tmpTimeFire += Time.deltaTime;
            if (tmpTimeFire >= fireInterval)
            {
                tmpTimeFire = 0;
                gun.Shot();
                for (int i = 0; i < listGunAE.Count; i++)
                {
                    listGunAE[i].Shot();
                }
            }
        }

        private bool IsInGame()
        {
            GameController game = Singleton<GameController>.Instance;
            return game != null && game.fsmController != null && game.fsmController.GameFSM != null
                && game.fsmController.GameFSM.currentState == game.fsmController.inGameState;
        }

        public void HP(float atk)
        {
            if (hp <= 0 || tmpTimeShield > 0)
            {
                return;
            }
            hp = Mathf.Max(0f, hp - atk);
            if (hp <= 0)
            {
                Singleton<GameController>.Instance.poolController.SpawnFXExloision(transform.position, TypeEffectExploision.EffectE_xploision_Enemy_Sky3);
            }
        }

        public void AddHp(float bonusHp)
        {
            if (hp <= 0)
            {
                return;
            }
            hp = Mathf.Min(maxHp, hp + bonusHp);
        }

        /// <summary>
        /// One more bullet lane per shot, up to maxBulletNum.
        /// </summary>
        public void LevelUp()
        {
            if (gun.m_bulletNum < maxBulletNum)
            {
                gun.m_bulletNum++;
            }
        }

        /// <summary>
        /// The ship takes no damage for timeShield seconds; a second shield restarts the time.
        /// </summary>
        public void ActiveShield()
        {
            tmpTimeShield = timeShield;
            objShield.SetActive(true);
        }

        /// <summary>
        /// Damage is multiplied by powRatio for timePow seconds; a second pow restarts the time.
        /// </summary>
        public void ActivePow()
        {
            if (tmpTimePow <= 0)
            {
                Damage *= powRatio;
            }
            tmpTimePow = timePow;
        }

        private void UpdateShield()
        {
            if (tmpTimeShield <= 0)
            {
                return;
            }
            tmpTimeShield -= Time.deltaTime;
            if (tmpTimeShield <= 0)
            {
                objShield.SetActive(false);
            }
        }

        private void UpdatePow()
        {
            if (tmpTimePow <= 0)
            {
                return;
            }
            tmpTimePow -= Time.deltaTime;
            if (tmpTimePow <= 0)
            {
                Damage /= powRatio;
            }
        }

        /// <summary>
        /// Picking up an item hides it through ItemController; its OnDisable then applies it.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (hp <= 0)
            {
                return;
            }
            BaseItem item = other.GetComponent<BaseItem>();
            if (item != null && item.gameObject.activeSelf)
            {
                Singleton<GameController>.Instance.itemController.DestroyItem(item);
            }
        }
    }
}
