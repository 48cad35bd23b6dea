using System.Collections.Generic;
using UnityEngine;
using SkyForce;

/// <summary>
/// Scene component holding one wave's settings: path and move types, delays, enemy types and spawn
/// positions, fire chance, and item drops. The enemy classes' InitInfor read its HP, path-speed and
/// bullet-speed bonuses.
/// </summary>
public class InfoWave : MonoBehaviour 
{
    public int id;
    public WrapMode wrapMode;
    public TypePath typePath;
    public Spline.TangentMode tangentMode = Spline.TangentMode.UseTangents;
    public TypeMove typeMove = TypeMove.Path;
    public float timeDelay = 0;
    [Space(5)]
    [Header("====== ENEMY CONFIG ======")]
    public float HPBonus = 1;
    public float pathSpeed = 1;
    public float pathDamageBonus = 0;
    [Range(0, 100)]
    [Header("====== BULLET CONFIG ======")]
    [Space(5)]
    public int shootPercent = 50;
    /// <summary>
    /// Works like HPBonus: the default 1 doubles the base bullet speed.
    /// </summary>
    public float BulletSpeedBonus = 1;
    [Header("====== GENERAL CONFIG ======")]
    [Space(5)]
    public float offset = 0.3f;
    public bool isSameEnemyOnPath = false;

    public List<TypeEnemy> listEnemy;
    public List<Vector3> listPosEnemy;

    /// <summary>
    /// ===== DROP BONUS =========
    /// </summary>
    [SerializeField]
    public bool isDropItem = false;
    [SerializeField]
    [HideInInspector]
    public int indexEnemyDropItem = 0;
    /// <summary>
    /// Hidden in the inspector, so these drop settings are not edited through the default
    /// inspector.
    /// </summary>
    [SerializeField]
	[HideInInspector]
    public List<ItemDrop> listItemDrop;
    
    private void OnValidate() 
    {
    }
}
