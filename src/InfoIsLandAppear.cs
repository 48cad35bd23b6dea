/*
 * Pairs an island GameObject with its id.
 */
using UnityEngine;

internal class InfoIsLandAppear
{
    public GameObject isLand;
    public int id;
}
