/*
 * Rotates target by eularAngles degrees in its own local space on each call.
 */
using UnityEngine;

public class Rotate : GameAction 
{
	public Transform target;
	public Vector3 eularAngles;

	public override void Do(params object[] args)
	{
		target.Rotate(eularAngles);
	}

}
