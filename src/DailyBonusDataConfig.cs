/*
 * An empty ScriptableObject subclass; UnityEngine is imported only for its base type.
 */
using UnityEngine;

public class DailyBonusDataConfig : ScriptableObject
{
}
