/*
 * Serializable stat block for one enemy type: base health, attack, speeds, shot interval and kill
 * rewards.
 */
using UnityEngine;

[System.Serializable]
public class EnemyData
{
    public string name;
    public float hp; //Default
    public float atk;
    public float moveSpeed;
    public int materialGear; // Number Fragment
    public float bulletSpeed;
    public float timeShoot;
    public int score;
    public int coin;
}
