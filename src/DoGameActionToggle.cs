/*
 * Flips isOn on each call and runs on if it is now true, else off; starting from false, the first
 * call runs on.
 */
using UnityEngine;

public class DoGameActionToggle : GameAction 
{
	public GameAction on;
	public GameAction off;
	public bool isOn;

	public override void Do(params object[] args)
	{
		isOn = !isOn;

		if(isOn)
			on.Do();
		else
			off.Do();

	}
}
