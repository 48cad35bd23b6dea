/// <summary>
/// The byte value indexes GameManager.listDataEnemys.enemyData and the enemy prefab list, so the
/// data and prefab lists follow this order. The types MapController names come first.
/// </summary>
public enum TypeEnemy : byte
{
    H1,
    BodyBoss1,
    Dust_Storm_Path,
    Electric_L1,
    Electric_M1,
    Electric_R1,
    Electric_V1,
    EnemyRocketK1Follow,
    EnemyWallLeft,
    EnemyWallMiddle,
    EnemyWallRight,
    ElectricHorizontal_Left,
    ElectricHorizontal_Middle,
    ElectricHorizontal_Right,
    ElectricHorizontal_Vertical,
    EnemyY1,
    Wall_Left,
    Wall_Middle,
    Wall_Right,
    EnemyRocketK1,
    E1,
    E2,
    HelicopterRed,
    EnemyBlast8Direction,
    EnemyBlast8DirFollow,
    EnemyBombExp,
    EnemyRocketDirPlayer,
    EnemyRocketSlow,
    EnemyLanding,
    MinibossQ1,
    Miniboss1Zone9,
    BigBoss1
}
