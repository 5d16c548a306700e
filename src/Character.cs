using UnityEngine;

/// <summary>
/// A body moved through its CharacterController.
/// </summary>
public class Character : MonoBehaviour
{
	public CharacterController controller;
	public Transform tsm;

	protected virtual void Awake()
	{
		tsm = transform;
		controller = GetComponent<CharacterController>();
	}

	/// <summary>
	/// The base character has no work of its own each frame; subclasses add theirs.
	/// </summary>
	protected virtual void Update()
	{
	}
}
