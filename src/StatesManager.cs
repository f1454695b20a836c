/*
 * Abstract base for enemy states. It holds the animator and current EnemyState, and requires idle,
 * walk, run and attack handlers.
 */
using UnityEngine;

public enum EnemyState {Idle, Walk, Run, Attack};

public abstract class StatesManager : MonoBehaviour {
	public Animator anim;
	public EnemyState currentState;

	public abstract void Idle();
	public abstract void Walk();
	public abstract void Run();
	public abstract void Attack();
}
