using UnityEngine;

/// <summary>
/// Moves this object to the point on pathCreator nearest the player. Instance is whichever
/// component woke last.
/// </summary>
public class CamerFollowHelp : MonoBehaviour
{
    public static CamerFollowHelp Instance;

    /// <summary>
    /// 相机沿路径
    /// </summary>
    [Header("相机跟随路径")]
    public PathCreation.PathCreator pathCreator;

    public GameObject PlayerGameobjec;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerGameobjec == null)
        {
            PlayerGameobjec = GameObject.FindGameObjectWithTag("Player");
        }

        if (PlayerGameobjec != null)
        {
            // This searches the whole path each frame. On looping or self-crossing paths, the
            // closest point can jump between segments.
            float selfDistanceOnPath = pathCreator.path.GetClosestDistanceAlongPath(PlayerGameobjec.transform.position);
            transform.position = pathCreator.path.GetPointAtDistance(selfDistanceOnPath, PathCreation.EndOfPathInstruction.Stop);
        }
    }
}
