using System;
using System.Collections.Generic;
using UnityEngine;
using SkyForce;

/// <summary>
/// One wave of a level: it starts once the map has scrolled past posStart. listPos holds the
/// spline nodes of a Path wave.
/// </summary>
[Serializable]
public class PathData
{
    public float posStart;
    public TypeMove typeMove;
    public List<Vector3> listPos;
    public InfoWave infoWave;
}
