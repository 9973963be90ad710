/*
 * Oscillates the object between its start and ten units along world forward.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public float Frequency = 0.1f;
    private Vector3 PosA;
    private Vector3 PosB;

    void Start()
    {
        PosA = transform.position;
        PosB = PosA + Vector3.forward * 10;
    }

    void Update()
    {
        // At time zero the sine term is near -1, so the blend factor is near 0 and motion begins
        // at PosA.
        transform.position = Vector3.Lerp(PosA, PosB, 0.5f * (Mathf.Sin(Frequency * Time.time - 1.57f) + 1));
    }
}
