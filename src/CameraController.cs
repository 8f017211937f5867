/*
 * A singleton that chooses the live Cinemachine virtual camera by GameObject name. SwitchCamera
 * gives priority 1 to the camera named after the CameraAngle value and 0 to all others, so the
 * matching camera wins. SetTarget aims the gameplay cameras at a transform, leaves the Start and
 * Win cameras untouched, and records the transform for GetTarget. StopTracking and StartTracking
 * deactivate or reactivate every camera in the array.
 */
using UnityEngine;
using Cinemachine;

public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    [SerializeField]
    private CinemachineVirtualCamera[] cameras;

    [SerializeField]
    private CameraAngle cameraAngle;

    Transform currentTarget;

    [System.Serializable]
    public enum CameraAngle
    {
        Back,
        Top,
        Side,
        Start,
        Win,
        Follow
    }

    void Awake() {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A second controller destroys its own GameObject, so instance keeps pointing at the
            // first one.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Applies the angle chosen in the inspector once all Awake calls have run.
        SwitchCamera(cameraAngle);
    }

    public void SwitchCamera(CameraAngle angle)
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            // Matching relies on cameras being named exactly like the enum values. If no name
            // matches, every camera is left at priority 0.
            if (cameras[i].name == angle.ToString())
            {
                cameras[i].Priority = 1;
            }
            else
            {
                cameras[i].Priority = 0;
            }
        }
    }

    //停止跟踪目标
    public void StopTracking()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].gameObject.SetActive(false);
        }

    }
    //开始跟踪目标
    public void StartTracking()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].gameObject.SetActive(true);
        }

    }

    public void SetTarget(Transform target)
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            // The Start and Win cameras keep whatever targets they had.
            if(cameras[i].name !=  CameraAngle.Start.ToString() && cameras[i].name != CameraAngle.Win.ToString())
            {
                // The Follow camera only trails the target and does not aim at it. The other
                // cameras both trail the target and look at it.
                if (cameras[i].name == CameraAngle.Follow.ToString())
                {
                    //相机跟踪对象
                    cameras[i].m_Follow = target;
                }
                else
                {
                    //相机跟随和看向对象
                    cameras[i].m_LookAt = target;
                    cameras[i].m_Follow = target;
                }
            }

        }
        currentTarget = target;
    }

    public Transform GetTarget()
    {
        return currentTarget;
    }
}
