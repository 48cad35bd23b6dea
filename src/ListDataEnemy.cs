using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy stats, indexed by (byte)TypeEnemy.
/// </summary>
public class ListDataEnemy : ScriptableObject
{
    public List<EnemyData> enemyData = new List<EnemyData>();
}
