/*
 * Spins two cubes each frame and, when a player enters the trigger, multiplies that player's jump
 * velocity by Effect for Length seconds and then divides it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Powerup : MonoBehaviour
{
    [Header("Cubes")]
    [SerializeField] private Transform OuterCube;
    [SerializeField] private Transform InnerCube;
    [Header("Settings")]
    public float Effect = 2f;
    public float Length = 10f;

    // Update is called once per frame
    void Update()
    {
        // Rotate the cubes
        OuterCube.Rotate(new Vector3(50f, 25f, 37f)*Time.deltaTime);
        InnerCube.Rotate(new Vector3(-25f, -12f, -17f)*Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.TryGetComponent(out PlayerController pc))
        {
            // The coroutine runs on the player, since destroying this object next would stop any
            // coroutine hosted here.
            pc.StartCoroutine(ApplyEffect(pc));
            Destroy(gameObject);
        }
    }

    private IEnumerator ApplyEffect(PlayerController pc)
    {
        // Apply effect
        pc.JumpVelocity *= Effect;
        float start = Time.time;
        // Checks once per frame until Length seconds of game time have passed.
        while (Time.time - start < Length)
        {
            // Wait for 1 frame
            yield return null;
        }
        // Undo this effect alone
        pc.JumpVelocity /= Effect;
    }
}
