/*
 * Declares a ScriptableObject subclass with no fields or methods of its own.
 */
using UnityEngine;

public class DataCombineConfig : ScriptableObject
{
}
