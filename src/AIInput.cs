/*
 * Drives a computer-controlled runner. Each frame it casts forward rays and tells the
 * CharacterController to move when no obstacle lies within sightDistance, and to stop when one
 * does. Awake tunes difficulty by level: speed is randomised above level 2 and fixed at 2 below
 * it, and levels up to 8 get a near-zero sight range, so obstacles are barely seen before contact.
 * Hitting an obstacle makes the character fall, schedules a revive one second later and counts the
 * fall. The sight range is rerolled after eight counted falls, and FixedUpdate can also reroll it
 * when progress stalls.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class AIInput : MonoBehaviour

{
    /// <summary>
    /// Each origin casts one ray along its own forward axis, and sightDistance is the ray length.
    /// </summary>
    [SerializeField] private Transform[] rayOrigins;
    [SerializeField] private LayerMask obstacleLayer;
    [Header("Sight玩家视觉")]
    [SerializeField] float sightDistance = 0.6f;

    private CharacterController characterController;

    /// <summary>
    /// When false, Update stops the runner every frame; CharacterController's enemy revive
    /// coroutine sets it back to true.
    /// </summary>
    public bool AICanMove = true;
    private bool canRun;

    private bool invulnerability;

    [Header("死亡次数")]
    public int DeathCount;

    //时间
    private int TimeCount;

    /// <summary>
    /// Path progress sampled at the previous periodic check in FixedUpdate, used to detect
    /// stalling.
    /// </summary>
    private float LastCharaterProgress;

    private void OnEnable()
    {
        //OnStart
        GameManager.OnStart += StartRunning;
    }

    private void OnDisable()
    {
        //OnStart
        GameManager.OnStart -= StartRunning;
    }

    private void Awake()
    {
        characterController = GetComponent<CharacterController>();

        //增加ai速度前期和后期增加速度不一致
        if (GameDate.CurrentLevel > 2) {
              // Example: r = 0.9 turns a maxSpeed of 5 into 4.5, so AIs on later levels run at
              // 80–100% of the configured speed.
              float r = UnityEngine.Random.Range(0.8f, 1.0f);
              characterController.maxSpeed *= r;
        }else
        {
              characterController.maxSpeed = 2f;
        }

        //前8关视野极小，必定撞障碍
        if (GameDate.CurrentLevel <= 8) {
            sightDistance = 0.01f;
        }else
        {
            sightDistance = 0.6f;
        }
    }

   /// <summary>
   /// Acts only during Gameplay; in any other state it leaves the current speed untouched.
   /// </summary>
   public void Move(bool value)
    {
        
        if (GameManager.instance.gameState == GameManager.GameState.Gameplay) {
            if (value)
            {
                characterController.Move();
            }
            else {
                 characterController.Stop();
            }
        }

     
    }

    private void OnTriggerEnter(Collider other)

    {
        // The invulnerability window right after a revive makes obstacle contacts ignored.
        if (other.tag == "Obstacle" && !invulnerability)
        {
            characterController.Fall();

            // Restarting by name means a second hit during the pending second resets the wait
            // instead of queuing a second revive.
            StopCoroutine("ReturnToTrack");
            StartCoroutine("ReturnToTrack");
            DeathCount++;
            //判断死亡次数修改视野
            if (DeathCount >= 8)
            {
                DeathCount = 0;
                // On levels up to 8, Update resets this to 0.01 on the next frame, so the reroll
                // only lasts on later levels.
                sightDistance = UnityEngine.Random.Range(0.1f,1.1f);
                Debug.Log("调整ai视野:"+sightDistance);
            }

        }
    }

    /// <summary>
    /// Waits one second of scaled time, opens a 0.1 s invulnerability window, then revives; for
    /// Enemy-tagged runners CharacterController delays the return to the track by two more seconds.
    /// </summary>
    private IEnumerator ReturnToTrack()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(InvulnerabilityEffect());
        characterController.Revive();
    }

    private IEnumerator InvulnerabilityEffect()
    {
        invulnerability = true;
        yield return new WaitForSeconds(0.1f);
        invulnerability = false;
    }

      private void WinActions()
    {
        print(gameObject.name + " won!");
        characterController.Dance();
    }

    private void Update()

    {
        if (GameDate.CurrentLevel <= 8) {
            sightDistance = 0.01f;
        }

        if (AICanMove == true)
        {
            if (ObstacleInSight())
            {
                Move(false);
            }
            else
            {
                Move(true);
            }
        }
        else {
            Move(false);
        }   
    }

    //每隔20秒判断 玩家是否移动是否增加视野
    private void FixedUpdate() {

        // Counts physics steps; with a 0.02 s fixed step, 1000 steps is 20 seconds.
        TimeCount += 1;
        if (TimeCount >= 1000) {
            TimeCount = 0;
              Debug.Log("过了20秒");
              // Progress is a 0–1 fraction of the path, e.g. 0.40 now against 0.35 before is a
              // change of 0.05, which is under 0.2 and counts as stalled.
              if (Mathf.Abs(characterController.CharaterProgress-LastCharaterProgress) <= 0.2f && DeathCount >= 8) {
                  sightDistance = Random.Range(0.1f,1.1f);
                  Debug.Log("玩家没有移动,调整ai视野:"+sightDistance);
              }
              LastCharaterProgress = characterController.CharaterProgress;
        }
          

    }


    private void StartRunning() 
    {
        // A random 0.1–0.8 s delay staggers when each AI sets canRun.
        Invoke("ActivateCanRun", UnityEngine.Random.Range(0.1f,0.8f));
    }

    private void ActivateCanRun()
    {
        canRun = true;
    }

//视野内是否有障碍物
    private bool ObstacleInSight()
    {
        // Returns on the first hit; an empty array gives false, so the runner always moves.
        for (int i = 0; i < rayOrigins.Length; i++)
        {
            if (Physics.Raycast(new Ray(rayOrigins[i].position, rayOrigins[i].forward), out RaycastHit hit, sightDistance,obstacleLayer)) {
                return true;
            }
        }

        return false;
    }

      private void OnDrawGizmosSelected() {
          Gizmos.color = Color.yellow;
          for (int i = 0; i < rayOrigins.Length; i++)
          {
              // Draws the same rays used by ObstacleInSight so sight range can be checked in the
              // editor.
              Gizmos.DrawRay(rayOrigins[i].position, rayOrigins[i].forward*sightDistance);
          }
      }
}
