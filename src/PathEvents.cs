/*
 * Places camera-switch points along a path in the editor. OnValidate creates an EventTrigger
 * prefab child for each entry that lacks one, and on later validations moves and turns it to the
 * path point at the entry's distance. Awake copies each entry's camera angle into its trigger at
 * runtime.
 */
using UnityEngine;
using PathCreation;


public class PathEvents : MonoBehaviour
{
    [System.Serializable]
    public class PathEvent
    {
        public float distance;

        [HideInInspector]
        public GameObject eventTrigger;

        public CameraController.CameraAngle cameraAngle;
    }

    [SerializeField]
    private PathCreator path;

    [SerializeField]
    private GameObject evenTriggerPrefab;

    public PathEvent[] pathEvents;

    void Awake()
    {
        foreach (PathEvent pEvent in pathEvents)
        {
            // Needed because OnValidate sets cameraAngle only when it creates a trigger, so angles
            // edited afterwards reach the trigger only here.
            pEvent.eventTrigger.GetComponent<EventTrigger>().cameraAngle = pEvent.cameraAngle;
        }
    }

    void OnValidate()
    {
        foreach (PathEvent pEvent in pathEvents)
        {
            if (pEvent.eventTrigger == null)
            {
                // A newly created trigger stays at the parent's position until the next validation
                // takes the branch below.
                pEvent.eventTrigger = Instantiate(evenTriggerPrefab, transform);
                pEvent.eventTrigger.GetComponent<EventTrigger>().cameraAngle = pEvent.cameraAngle;
            }
            else
            {
                pEvent.eventTrigger.transform.position = path.path.GetPointAtDistance(pEvent.distance);
                pEvent.eventTrigger.transform.rotation = path.path.GetRotationAtDistance(pEvent.distance);
            }
        }
    }
}
