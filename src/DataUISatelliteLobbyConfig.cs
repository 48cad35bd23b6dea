/*
 * An empty ScriptableObject subclass; the using directive serves only its base class.
 */
using UnityEngine;

public class DataUISatelliteLobbyConfig : ScriptableObject
{
}
