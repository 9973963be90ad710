/*
 * Unity component holding three public float settings, edited in the Inspector.
 */
using UnityEngine;
public class CameraController:MonoBehaviour{
	[Header("Player Distance")]
	public float TargetDistance;
	public float TargetHeight;
	public float MaxMoveSpeed;
}
