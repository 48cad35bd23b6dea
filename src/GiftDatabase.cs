/*
 * Empty ScriptableObject type; its assets hold no data of their own.
 */
using UnityEngine;

public class GiftDatabase : ScriptableObject
{
}
