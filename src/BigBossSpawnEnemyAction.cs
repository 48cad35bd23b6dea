using Common.FSM;
using UnityEngine;

namespace SkyForce
{
    /// <summary>
    /// BigBoss1 holds still and launches a wave: its landing enemy shows, one of listPaths is
    /// instantiated at transEnemyLanding and its enemies come out one by one, offset seconds apart,
    /// along the path's Spline (or at the wave's listPosEnemy when it has none). Then spawning is
    /// re-armed (isStartSpawn) and the boss goes back to MoveAI; a dead boss goes to Finish.
    /// </summary>
    public class BigBossSpawnEnemyAction : FSMAction
    {
        private BigBoss1Controller bigBoss1Controller;
        private InfoWave wave;
        private Spline spline;
        private int indexEnemy;
        private float timeDelay;

        public BigBossSpawnEnemyAction(FSMState owner) : base(owner)
        {
        }

        public void Init(BigBoss1Controller b)
        {
            bigBoss1Controller = b;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            bigBoss1Controller.ActiveEnemyLanding(true);
            indexEnemy = 0;
            wave = null;
            spline = null;
            if (bigBoss1Controller.listPaths == null || bigBoss1Controller.listPaths.Count == 0)
            {
                return;
            }
            InfoWave path = bigBoss1Controller.listPaths[Random.Range(0, bigBoss1Controller.listPaths.Count)];
            wave = bigBoss1Controller.InstantiatePath(path);
            wave.gameObject.SetActive(true);
            wave.transform.position = bigBoss1Controller.transEnemyLanding.position;
            spline = wave.GetComponent<Spline>();
            // Starting at the offset makes the first enemy come out on the first update.
            timeDelay = wave.offset;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if (bigBoss1Controller.isDie)
            {
                bigBoss1Controller.ActiveEnemyLanding(false);
                GetOwner().SendEvent((int)BigBoss1State.Finish);
                return;
            }
            if (wave != null && indexEnemy < wave.listEnemy.Count)
            {
                timeDelay += Time.deltaTime;
                if (timeDelay >= wave.offset)
                {
                    timeDelay = 0;
                    SpawnEnemy(indexEnemy);
                    indexEnemy++;
                }
                return;
            }
            bigBoss1Controller.ActiveEnemyLanding(false);
            bigBoss1Controller.isStartSpawn = true;
            GetOwner().SendEvent((int)BigBoss1State.MoveAI);
        }

        private void SpawnEnemy(int i)
        {
            GameController game = Singleton<GameController>.Instance;
            EnemyController enemy;
            if (spline != null)
            {
                EnemyMoveFollowPath enemyPath = game.poolController.SpawnEnemy(wave.listEnemy[i], spline.splineNodes[0].Position).GetComponent<EnemyMoveFollowPath>();
                enemyPath.InitInfor(wave);
                enemyPath.InitPath(spline, wave.wrapMode);
                enemy = enemyPath;
            }
            else
            {
                enemy = game.poolController.SpawnEnemy(wave.listEnemy[i], wave.listPosEnemy[i]).GetComponent<EnemyController>();
                enemy.InitInfor(wave);
            }
            if (wave.isDropItem && i == wave.indexEnemyDropItem)
            {
                enemy.isDropItem = true;
                enemy.listItemDrop = wave.listItemDrop;
            }
            game.listEnemy.Add(enemy);
            game.data.numEnemy++;
        }
    }
}
