/*
 * Tests the floats a and b with the chosen comparison and runs the queued actions with the
 * original arguments only when the comparison holds.
 */
using UnityEngine;

public class CompareFloat : DoGameActions 
{
	public enum Option{Equal, NotEqual, Greater, GreaterOrEqual, Less, LessOrEqual}

	public float a, b;
	public Option option;

	public override void Do(params object[] args)
	{
		// Floats passed on by CheckAndCast overwrite a, or a and b, before the test; otherwise the
		// inspector values are used.
		args.CheckAndCast<float>( (x)=>{a = x;} );
		args.CheckAndCast<float, float>( (x,y)=>{a = x; b = y;} );

		bool result = false;

		if(option == Option.Equal && a == b)
			result = true;

		if(option == Option.NotEqual && a != b)
			result = true;

		if(option == Option.Greater && a > b)
			result = true;

		if(option == Option.GreaterOrEqual && a >= b)
			result = true;

		if(option == Option.Less && a < b)
			result = true;

		if(option == Option.LessOrEqual && a <= b)
			result = true;

		if(result)
			DoQueue(args);
	}
}
