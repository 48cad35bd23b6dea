/*
 * A GameEvent subtype that declares no members of its own.
 */
using UnityEngine;

public class EventCloseRateGame : GameEvent
{
}
