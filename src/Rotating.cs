/*
 * Spins a Rigidbody about world Y at speed degrees per second, using MoveRotation so the turn goes
 * through physics.
 */
using UnityEngine;

public class Rotating : MonoBehaviour
{
    [SerializeField]
    private float speed = 40f;

    [SerializeField]
    private Rigidbody rotatingPart;

    private Vector3 rotVector;
    private Quaternion newRotation;

    void Update()
    {
        // For example, speed 40 at 60 frames per second adds about 0.67 degrees per frame.
        rotVector = rotatingPart.rotation.eulerAngles + speed * Vector3.up * Time.deltaTime;
        newRotation = Quaternion.Euler(rotVector);
        rotatingPart.MoveRotation(newRotation);
    }
}
