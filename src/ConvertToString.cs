/*
 * Turns a float argument passed on by CheckAndCast into text with ToString and raises onConverted
 * with that string.
 */
using UnityEngine;

public class ConvertToString : GameAction 
{
	[System.Serializable]
	public class StringEvent : UnityEngine.Events.UnityEvent<string>{}


	public StringEvent onConverted = new StringEvent();

	public override void Do(params object[] args)
	{
		args.CheckAndCast<float>(
			arg => onConverted.Invoke( arg.ToString())
		);
	}
}
