/*
 * Declares PVPConfigRewardItem, a class marked Serializable that has no fields or methods.
 */
using System;

[Serializable]
public class PVPConfigRewardItem
{
}
