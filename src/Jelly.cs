/*
 * Runner character. While alive, each frame it moves forward, applies gravity, passes the grounded
 * flag to the animator and tracks time spent airborne. A click turns it between facing 270 and 180
 * degrees on y over 0.2 seconds.
 */
using UnityEngine;

public class Jelly: Character
{
	[SerializeField]
	private Animator anim;
	public Health health;
	private Coroutine turn;
	private float notGroundingTimer;

	public float moveSpeed = 3f;

	/// <summary>
	/// Target heading flipped by each click; it starts at 270.
	/// </summary>
	private float angleY = 270;

	int hash_isGrounding = Animator.StringToHash("isGrounding");

	protected override void Awake()
	{
		base.Awake();
		// Subscribed here so the death animation plays as soon as health reaches zero.
		health.onDie += OnDie;
	}

	void OnDie()
	{
		anim.CrossFade("Die", 0.2f);
	}

	protected override void Update ()
	{
		base.Update();

		if(health.isDied)
		{
			return;
		}

		controller.Move (tsm.forward * moveSpeed * Time.deltaTime);
		controller.ApplyGravity ();

		anim.SetBool (hash_isGrounding, controller.isGrounded);

		if(!controller.isGrounded)
		{
			notGroundingTimer += Time.deltaTime;
		}
		else
		{
			notGroundingTimer = 0f;
		}

		// After more than one second in the air, one hit point is removed every frame until it
		// lands.
		if(notGroundingTimer > 1f)
		{
			health.curHp--;
		}

		if(Input.GetMouseButtonDown(0))
		{
			// Stopping the running turn keeps two lerps from fighting over the rotation when
			// clicks come quickly.
			if(turn != null)
				StopCoroutine(turn);

			angleY = angleY == 270f? 180 : 270;

			turn = CoroutineUtility.StartLerpFloat(this, tsm.localEulerAngles.y, angleY, 0.2f, (x)=>
			{
				tsm.localEulerAngles = tsm.localEulerAngles.Change(y : x);
			});
		}
	}
}
