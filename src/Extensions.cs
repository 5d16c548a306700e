using UnityEngine;
using System;

public static class Extensions
{
	/// <summary>
	/// Calls action only when args holds exactly one T; a null array never matches.
	/// </summary>
	public static void CheckAndCast<T>(this object[] args, Action<T> action)
	{
		if (args != null && args.Length == 1 && args[0] is T)
			action((T)args[0]);
	}

	/// <summary>
	/// Calls action only when args holds exactly a T1 then a T2.
	/// </summary>
	public static void CheckAndCast<T1, T2>(this object[] args, Action<T1, T2> action)
	{
		if (args != null && args.Length == 2 && args[0] is T1 && args[1] is T2)
			action((T1)args[0], (T2)args[1]);
	}

	/// <summary>
	/// A copy with only the named parts replaced.
	/// </summary>
	public static Vector3 Change(this Vector3 v, float? x = null, float? y = null, float? z = null)
	{
		return new Vector3(x ?? v.x, y ?? v.y, z ?? v.z);
	}

	/// <summary>
	/// The names from root down to the transform, joined by separator, for example "Root/Body/Eye".
	/// </summary>
	public static string GetPathInHierarchy(this Transform transform, string separator, Transform root)
	{
		string path = transform.name;
		for (Transform t = transform; t != root && t.parent != null; )
		{
			t = t.parent;
			path = t.name + separator + path;
		}
		return path;
	}

	/// <summary>
	/// Renders the camera into the texture.
	/// </summary>
	public static void ReadPixels(this RenderTexture texture, Camera camera)
	{
		RenderTexture previous = camera.targetTexture;
		camera.targetTexture = texture;
		camera.Render();
		camera.targetTexture = previous;
	}

	/// <summary>
	/// Pulls the controller down by gravity over this frame's time.
	/// </summary>
	public static void ApplyGravity(this CharacterController controller)
	{
		controller.Move(Physics.gravity * Time.deltaTime);
	}
}
