/*
 * An empty ScriptableObject subclass that declares nothing beyond its base class.
 */
using UnityEngine;

public class DataUIAELobbyConfig : ScriptableObject
{
}
