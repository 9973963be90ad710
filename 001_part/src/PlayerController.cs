/*
 * Unity component exposing a Transform reference and movement settings: floats, a flag and a jump
 * count.
 */
using UnityEngine;
public class PlayerController:MonoBehaviour{
	[Header("Objects")]
	public Transform Head;
	[Header("Movement")]
	public float BaseMoveSpeed;
	public bool IsGrounded;
	public float JumpVelocity;
	public float MaxFallVelocity;
	public int MaxJumps;
}
