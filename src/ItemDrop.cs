/*
 * One drop entry: SpawnItem spawns number items of type typeItem.
 */
using System;
using SkyForce;

[Serializable]
public class ItemDrop
{
    public TypeItem typeItem;
    public int number;
}
