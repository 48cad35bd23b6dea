/*
 * Asset that maps a level number to its ordered list of storm segments, each with a start and an
 * end value.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DataStorm",menuName ="SkyForce/Data Storm")]
public class DataStorm : SerializedScriptableObject {
    public Dictionary<int, List<DataElementStorm>> dataStorm;
}

public class DataElementStorm
{
    /// <summary>
    /// SpawnStorm compares these values with the negated scroll position: a storm starts once that
    /// value passes posXStart and stops once it passes posXEnd.
    /// </summary>
    public float posXStart;
    public float posXEnd;
}
