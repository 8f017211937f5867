/*
 * Turns this object every frame to face the main camera, whose transform is cached once in Awake.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    Transform cameraTransform;

    void Awake() {
        cameraTransform = Camera.main.transform;
    }

    void Update()
    {
        transform.LookAt(cameraTransform);
    }
}
