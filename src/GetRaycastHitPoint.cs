/*
 * Casts a ray from the local origin offset along the local direction, both turned into world
 * space, and runs the actions with the hit point; a miss runs nothing.
 */
using UnityEngine;

public class GetRaycastHitPoint : DoGameActions 
{
	public Vector3 localOriginOffset;
	public Vector3 localDirection = Vector3.forward;

	public override void Do(params object[] args)
	{
		Transform tsm = transform;

		RaycastHit hit;

		if(Physics.Raycast(tsm.TransformPoint(localOriginOffset), tsm.TransformDirection(localDirection), out hit))
		{
			DoQueue(hit.point);
		}
	}
}
