/*
 * Enemy state that overrides all four StatesManager handlers, each with an empty body.
 */
using UnityEngine;

public class WalkState : StatesManager {

	public override void Idle ()
	{
	}

	public override void Walk ()
	{
	}

	public override void Run ()
	{
	}

	public override void Attack ()
	{
	}
}
