/*
 * Unity component holding two public float settings under one Inspector header.
 */
using UnityEngine;
public class Powerup:MonoBehaviour{
[Header("Settings")]
public float Effect;
public float Length;
}
