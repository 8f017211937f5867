using UnityEngine;

public class EventTrigger : MonoBehaviour
{
    public CameraController.CameraAngle cameraAngle;

    void OnTriggerEnter(Collider other)
    {
        // Fires once per trigger: trigger messages reach disabled components too, so a disabled
        // one ignores later entries instead of switching the angle again.
        if(other.tag == "Player" && enabled)
        {
            Debug.Log("相机转角");
            CameraController.instance.SwitchCamera(cameraAngle);

            this.enabled = false;
        }
    }
}
