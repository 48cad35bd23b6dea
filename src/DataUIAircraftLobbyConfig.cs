/*
 * A ScriptableObject type with an empty body and no members of its own.
 */
using UnityEngine;

public class DataUIAircraftLobbyConfig : ScriptableObject
{
}
