/*
 * Checks the strings a and b for equality or inequality, taking them from the arguments when
 * CheckAndCast passes them on, and runs the queued actions only on a pass.
 */
using UnityEngine;

public class CompareString : DoGameActions 
{
	public enum Option{Equal, NotEqual}

	public string a; 
	public string b;
	public Option option;

	public override void Do(params object[] args)
	{
		args.CheckAndCast<string>( x=>{a = x;});
		args.CheckAndCast<string, string>( (x,y)=> {a = x; b = y;} );

		bool pass = false;

		if(option == Option.Equal && a == b)
			pass = true;

		if(option == Option.NotEqual && a != b)
			pass = true;

		if(pass)
			DoQueue(args);
	}
}
