/*
 * Moves a runner along a PathCreator path. Move raises a target speed and Stop zeroes it. Each
 * physics step smooths that into currentSpeed and adds it to distanceTravelled, which places and
 * rotates the character on the path with a sideways offset. Fall turns the character into a
 * ragdoll by freeing its child rigidbodies and disabling the Animator. Revive reverses that and
 * snaps it to the nearest revive point not ahead of it. AIInput, PlayerInput and BonusCharacter
 * call these methods, GameManager's game-over event stops the runner, and on a Player-tagged
 * runner obstacles already passed are faded.
 */
using System.Collections;
using System.Collections.Generic;
using PathCreation;
using UnityEngine;

public class CharacterController : MonoBehaviour
{
    /// <summary>
    /// Caps the target speed in Move and divides currentSpeed for the animator's Speed value.
    /// </summary>
    public float maxSpeed = 5f;
    /// <summary>
    /// Lerp factor per physics step: 0.05 closes 5% of the gap between currentSpeed and speed each
    /// step.
    /// </summary>
    public float acceleration = 0.05f;
    /// <summary>
    /// While false, Move is ignored and Stop is deferred through triedToStop until
    /// CheckIfHadToStop.
    /// </summary>
    private bool canBeControlled = true;
    public Transform hips;
    public enum MovementType { OnTrack, SpecialMoves, FreeFall }
    /// <summary>
    /// Starts as OnTrack, the enum's first value; FixedUpdate only moves the character in that
    /// state.
    /// </summary>
    private MovementType movementType;
    [HideInInspector] public Vector3 offset;
    /// <summary>
    /// speed is the target, currentSpeed the smoothed value, distanceTravelled the path distance,
    /// and speedLimit a multiplier set to 1 in Awake.
    /// </summary>
    private float speed, currentSpeed, distanceTravelled, speedLimit;
    private bool triedToStop;

    [Header("人物进度")] public float CharaterProgress;

    //计算moveMentVector
    private Vector3 currentPos, lastPos, dir;

    //获得本人身上Rigidbodyies
    private Rigidbody[] myRBs;
    [HideInInspector] public Animator anim;
    public GameObject[] Obstacles;
    private CharacterSkin mySkinController;
    private PathCreator pathCreator;
    private EndOfPathInstruction endOfPathInstruction;
    private AudioSource audioSource;
    /// <summary>
    /// Child created in Awake; PlayerInput finds it by the name "Anchor" and uses it as the camera
    /// target after a revive.
    /// </summary>
    [HideInInspector] public Transform anchor;

    [Header("玩家标记动画")]
    public GameObject PlayerPointer;

    [Header("所有复活点进度")]
    [SerializeField] public List<float> RevivePositionList = new List<float>();

    /// <summary>
    /// Dance is subscribed only on Bonus levels; OnDisable removes both, and removing a handler
    /// that was never added does nothing.
    /// </summary>
    private void OnEnable()

    {
        GameManager.OnGameOver += Stop;
        if (GameManager.instance.levelType == GameManager.LevelType.Bonus)
        {
            GameManager.OnGameOver += Dance;
        }
    }

    private void OnDisable()
    {
        GameManager.OnGameOver -= Stop;
        GameManager.OnGameOver -= Dance;
    }

    private void Awake()
    {
        anchor = new GameObject("Anchor").GetComponent<Transform>();
        anchor.SetParent(transform);
        myRBs = GetComponentsInChildren<Rigidbody>();
        anim = GetComponentInChildren<Animator>();
        mySkinController = GetComponent<CharacterSkin>();
        audioSource = GetComponent<AudioSource>();

        // The Player gets a tracker scale of 0.4 and type 0, every other runner 0.3 and type 1.
        float trackerScale = 1.0f;
        speedLimit = 1;
        canBeControlled = true;

        int type = 0;
        if (gameObject.tag == "Player")
        {
            trackerScale = 0.4f;
            type = 0;
        }
        else
        {
            trackerScale = 0.3f;
            type = 1;
        }

        // The skin is set here, before InitTracker reads mySkinController.skin.
        mySkinController.Init();
        Debug.Log("PanelManager.mInstance" + PanelManager.mInstance);
        if (PanelManager.mInstance != null && PanelManager.mInstance.mSceneCtrlArray != null && PanelManager.mInstance.mSceneCtrlArray.Length > 0 && PanelManager.mInstance.mSceneCtrlArray[0] != null)
        {
            Debug.Log("PanelManager.mInstance.mSceneCtrlArray" + PanelManager.mInstance.mSceneCtrlArray);
            Debug.Log("PanelManager.mInstance.mSceneCtrlArray[0]" + PanelManager.mInstance.mSceneCtrlArray[0]);
            for (int i = 0; i < PanelManager.mInstance.mSceneCtrlArray.Length; i++)

            {
                Debug.Log(PanelManager.mInstance.mSceneCtrlArray[i].name);
                // Only the scene controller whose name equals the GamePanel enum name gets the
                // tracker.
                if (PanelManager.mInstance.mSceneCtrlArray[i].name == PanelManager.mSceneNameEnum.GamePanel.ToString())
                {
                    (PanelManager.mInstance.mSceneCtrlArray[i] as GamePanel).InitTracker(this, mySkinController.skin, trackerScale,type);
                }
            }
            Debug.Log("初始化进度条");
        }
    }

    public void SetTracker()
    {
     
    }

    private void Start()
    {
        // If no path is returned, FixedUpdate never moves the character.
        pathCreator = GameManager.instance.GetAPath();

        if (pathCreator != null)
        {
            endOfPathInstruction = EndOfPathInstruction.Stop;
            // Keeps distanceTravelled consistent when the path is edited at runtime.
            pathCreator.pathUpdated += OnPathChanged;
        }
        // Collected once; obstacles created later are not faded.
        Obstacles = GameObject.FindGameObjectsWithTag("Obstacle");

    }

    private void Update()

    {
        if (gameObject.tag == "Player")
        {
            ChangeObstacleAlphe();
        }
    
    }

    //人物位置跟角度
    /*
    *控制合并玩家和AI方法
    */
    private void FixedUpdate()

    {
        if (movementType == MovementType.OnTrack)
        {
            if (pathCreator != null)
            {
                // Example: currentSpeed 0, speed 5, acceleration 0.05 gives 0.25 after one step
                // and 0.4875 after two.
                currentSpeed = Mathf.Lerp(currentSpeed, speed, acceleration);
                distanceTravelled += currentSpeed * speedLimit * Time.fixedDeltaTime;
                // offset.z shifts the point along the path; offset.x uses transform.right, which
                // still holds the rotation from the previous step because rotation is set below.
                transform.localPosition = pathCreator.path.GetPointAtDistance(distanceTravelled + offset.z, endOfPathInstruction) +
                                          transform.right * offset.x;

                // Set only while still at zero, so the anchor mirrors the first sideways position,
                // e.g. localPosition.x 1.5 at scale 1 puts the anchor at x = -1.5.
                if (anchor.localPosition == Vector3.zero)
                {
                    anchor.localPosition = Vector3.left * transform.localPosition.x * anchor.localScale.x;
                }

                transform.rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
                // The guard covers maxSpeed 0 after Dance, which would otherwise divide by zero.
                anim.SetFloat("Speed", maxSpeed > 0 ? currentSpeed / maxSpeed : 0);

                GetCurrentPosNormilized();
            }
        }
    }

    private void OnPathChanged()
    {
        Debug.Log("道路改变");
        distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath(transform.position);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Finish")
        {
            Dance();
        }
    }

    /// <summary>
    /// Switching to FreeFall stops FixedUpdate from driving the transform so the ragdoll physics
    /// can move it.
    /// </summary>
    public void Fall()
    {
        audioSource.Play();
        movementType = MovementType.FreeFall;

        foreach (Rigidbody rb in myRBs)
        {
            rb.useGravity = true;
            rb.isKinematic = false;
        }

        anim.enabled = false;

        //人物倒地恢复速度
        currentSpeed = 0;
        speed = 0f;
    }

    public void CurrentMovementOnTrack()
    {
        movementType = MovementType.OnTrack;
    }

    /// <summary>
    /// Realtime wait, so the two seconds pass even if timeScale changes; the animator Speed comes
    /// out 0 here because Fall zeroed currentSpeed.
    /// </summary>
    private IEnumerator EnemyDelayCurrentMovementOnTrack()
    {
        anim.SetFloat("Speed", 0);
        yield return new WaitForSecondsRealtime(2f);
        movementType = MovementType.OnTrack;
        anim.SetFloat("Speed", currentSpeed / maxSpeed);
         if (gameObject.GetComponent<AIInput>())
        {
            gameObject.GetComponent<AIInput>().AICanMove = true;            
        }
    }

    /// <summary>
    /// Enemy runners resume the track after two seconds; a Player stays in FreeFall until
    /// PlayerInput calls CurrentMovementOnTrack, and other tags are not returned to the track here.
    /// </summary>
    public void Revive()
    {
        //ai 人物起来 但是没有动画
            if (transform.tag == "Enemy") {
                StartCoroutine(EnemyDelayCurrentMovementOnTrack());
            }

            //玩家起来 有动画
            if (transform.tag == "Player") {
                anim.SetFloat("Speed", currentSpeed / maxSpeed);
            }
       foreach (Rigidbody rb in myRBs)
        {
            rb.useGravity = false;
            rb.isKinematic = true;
        }

        //判断复活点
        distanceTravelled = GetRevivePosition();


        // Position and rotation come from the same revive distance so the character faces along
        // the path.
        transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);

        transform.rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
        
        // Resets the hips bone, which the ragdoll moved away from the root.
        hips.localPosition = Vector3.zero;
        anim.enabled = true;
    }

    //判断障碍物相对玩家的位置然后修改透明度
    private void ChangeObstacleAlphe()
    {
        if (gameObject.tag == "Player" && pathCreator != null)
        {
            List<float> ObstaclesPosition = new List<float>();
            for (int i = 0; i < Obstacles.Length; i++)
            {
                ObstaclesPosition.Add(pathCreator.path.GetClosestDistanceAlongPath(Obstacles[i].transform.position));
            }

            float charactControllerPosition = pathCreator.path.GetClosestDistanceAlongPath(transform.position);
            for (int i = 0; i < ObstaclesPosition.Count; i++)
            {
                if (Obstacles[i].GetComponent<ChangeAlpha>() != null)
                {
                    if (charactControllerPosition > ObstaclesPosition[i])
                    {
                        Obstacles[i].GetComponent<ChangeAlpha>().ChangeAlphe();
                    }
                    else
                    {
                        Obstacles[i].GetComponent<ChangeAlpha>().ResetAlphe();
                    }
                }
            }
        }
    }

    //获得最近的修复点
    private float GetRevivePosition()

    {

        RevivePositionList.Clear();
        float charactControllerPosition = pathCreator.path.GetClosestDistanceAlongPath(transform.position);

        if (RevivePositionControl.Instance == null)
        {
            Debug.LogError("没有复活点");
            return charactControllerPosition;
        }

        for (int i = 0; i < RevivePositionControl.Instance.RevivePosition.Length; i++)
        {
            RevivePositionList.Add(pathCreator.path.GetClosestDistanceAlongPath(RevivePositionControl.Instance.RevivePosition[i].position));
        }

        //排序
        RevivePositionList.Sort(delegate (float a, float b)
       {
           return b.CompareTo(a);
       });

        //获得最近的修复点

        for (int i = 0; i < RevivePositionList.Count; i++)
        {
            if (charactControllerPosition >= RevivePositionList[i])
            {
                return RevivePositionList[i];
            }
        }

        Debug.Log("默认玩家在死亡位置方法");
        return charactControllerPosition;
    }

    /// <summary>
    /// Adds 10 per second of frame time while under maxSpeed, e.g. about 0.167 per call at 60 fps.
    /// </summary>
    public void Move()

    {
        if (canBeControlled && speed < maxSpeed)
        {
            speed += Time.deltaTime * 10;
        }
    }

    /// <summary>
    /// A stop requested while control is off is remembered and applied by CheckIfHadToStop.
    /// </summary>
    public void Stop()

    {
        if (canBeControlled) speed = 0;
        else triedToStop = true;
    }

    public void Dance()

    {
        anim.SetBool("isDancing", true);
        currentSpeed = 0;
        speed = 0f;
        // maxSpeed becomes 0, so Move never accelerates again and the animation speed stays 0.
        maxSpeed = 0f;
    }

    /// <summary>
    /// Scales only distance travelled per step, not the animator speed.
    /// </summary>
    public void SpeedLimit(float value)

    {
        speedLimit = value;
    }

    /// <summary>
    /// Only 1 enables control; any other value disables it.
    /// </summary>
    public void SwitchControll(int value)
    {
       if (value == 1) {
           canBeControlled = true;
       }else
        {
           canBeControlled = false;
        }
    }

    public void CheckIfHadToStop()
    {
       if (triedToStop)
        {
            triedToStop = false;
            Stop();
        }
    }

    /// <summary>
    /// Example: 50 of a 200-unit path gives 0.25. CharaterProgress is clamped to 1, but the
    /// returned value is not clamped; the player's pointer hides once progress reaches 0.02.
    /// </summary>
    public float GetCurrentPosNormilized()
    {
        CharaterProgress =  distanceTravelled / pathCreator.path.length;

        if (gameObject.tag == "Player" && CharaterProgress >= 0.02f && PlayerPointer != null)
        {
            PlayerPointer.SetActive(false);
        }

        if (CharaterProgress >= 1)
        {
            CharaterProgress  = 1;
        }

        return (distanceTravelled / pathCreator.path.length);
    }
}
