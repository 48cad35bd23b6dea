/*
 * Declares an empty ScriptableObject type that adds nothing to its base.
 */
using UnityEngine;

public class DataUISELobbyConfig : ScriptableObject
{
}
