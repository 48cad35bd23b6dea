/*
 * An empty ScriptableObject type that adds no fields, methods or behaviour.
 */
using UnityEngine;

public class DataShopCoinConfig : ScriptableObject
{
}
