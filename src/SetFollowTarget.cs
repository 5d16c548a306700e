/*
 * Points follow at traget, which a Collider's transform or a Transform argument replaces, and
 * otherwise keeps the inspector value.
 */
using UnityEngine;

public class SetFollowTarget : GameAction 
{
	public Follow follow;
	public Transform traget;

	public override void Do(params object[] args)
	{
		args.CheckAndCast<Collider>(co => traget = co.transform );
		args.CheckAndCast<Transform>(tsm => traget = tsm );

		follow.target = traget;
	}

}
