/*
 * Adds nothing to EventIDs; the nested id classes are reachable through this name too.
 */
using UnityEngine;

public class GameEventIDs : EventIDs
{
	
}
