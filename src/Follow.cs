/*
 * Each frame, eases this object toward the target's position plus offset. Depending on the option,
 * it follows fully, follows only horizontally while keeping its own height, or follows only
 * vertically while keeping its own x and z.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
	public enum Option
	{
		Normal,
		HorizontalPlane,
		Vertical,
	}

	public Option option;
	public Transform target;
	public Vector3 offset;
	public float lerpSpeed = 8f;
	
	private Transform tsm;
	
	void Start ()
	{
		tsm = transform;
	}
	
	void Update ()
	{
		if (!target)
			return;

		if (option == Option.Normal)
		{
			// Lerping by deltaTime*lerpSpeed closes a fraction of the gap each frame. At 60 fps
			// and speed 8 that is about 13%, and a factor above 1 is clamped by Lerp to an instant
			// snap.
			tsm.position = Vector3.Lerp (tsm.position, target.position + offset, Time.deltaTime * lerpSpeed);
		}

		if (option == Option.HorizontalPlane)
		{
			// Change is given this object's own y, so only x and z chase the target.
			tsm.position = Vector3.Lerp (tsm.position, (target.position + offset).Change(y : tsm.position.y), Time.deltaTime * lerpSpeed);
		}
		
		if (option == Option.Vertical)
		{
			tsm.position = Vector3.Lerp (tsm.position, (target.position + offset).Change(x : tsm.position.x, z : tsm.position.z), Time.deltaTime * lerpSpeed);
		}
	}
}
