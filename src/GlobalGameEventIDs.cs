using UnityEngine;

/// <summary>
/// Adds nothing to GameEventIDs and exposes the same nested id classes.
/// </summary>
public class GlobalGameEventIDs : GameEventIDs 
{
	
}
