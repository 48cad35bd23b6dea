/*
 * Serializable config type with no fields, so it serialises empty.
 */
using System;

[Serializable]
public class WarRewardItemConfig
{
}
