using UnityEngine;

public class EventTrigger : MonoBehaviour
{
    public CameraController.CameraAngle cameraAngle;

    void OnTriggerEnter(Collider other)
    {
        // Fires once per trigger: disabling the component stops later entries from switching the
        // angle again.
        if(other.tag == "Player")
        {
            Debug.Log("相机转角");
            CameraController.instance.SwitchCamera(cameraAngle);

            this.enabled = false;
        }
    }
}
