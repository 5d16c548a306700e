/*
 * Runs its actions with comp's Transform; a Component argument may replace comp, and nothing runs
 * when comp is null.
 */
using UnityEngine;

public class GetComponentTransform : DoGameActions 
{
	public Component comp;

	public override void Do(params object[] args)
	{
		args.CheckAndCast<Component>(arg => comp = arg );

		if(comp)
			DoQueue( comp.transform ); 
	}
}
