/*
 * Unity component holding one public float setting, shown in the Inspector.
 */
using UnityEngine;
public class MovingPlatform:MonoBehaviour{
public float Frequency;
}
