/*
 * An empty ScriptableObject subclass; UnityEngine supplies only its base class here.
 */
using UnityEngine;

public class DataUIDeviceConfig : ScriptableObject
{
}
