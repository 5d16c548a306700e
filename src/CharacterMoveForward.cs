/*
 * Each Do call moves character.controller along tsm.forward; the args are ignored.
 */
using UnityEngine;

public class CharacterMoveForward : GameAction {

	public Character character;
	public float speed = 1.0f;
	public override void Do (params object[] args)
	{
		// Multiplying by Time.deltaTime makes speed a per-second rate when Do runs each frame.
		character.controller.Move( character.tsm.forward * speed * Time.deltaTime );
	}

}
