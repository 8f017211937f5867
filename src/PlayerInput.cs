/*
 * Handles the player's runner. It forwards move input, and on obstacle contact it drops a
 * placeholder object at the hit point for the camera to watch, makes the character fall, and
 * revives it two seconds later. After the revive, Update slides the placeholder toward the
 * character's Anchor child. Within a small tolerance it hands the camera to the anchor, resumes
 * track movement and destroys the placeholder. A public invulnerability flag makes the first
 * obstacle contact start a blinking protect mask that clears the flag. HasPlayerTrigger records
 * that first contact and decides whether the mask shows when the object is enabled again.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class PlayerInput : MonoBehaviour
{

    private CharacterController characterController;

    public bool invulnerability;

    private SkinnedMeshRenderer meshRenderer;

    [Header("玩家无敌时的遮罩")]
    public GameObject ProtectMaskGameObjct;

    //碰撞时候 相机停止跟随的位置
    [HideInInspector]
    public Vector3 DeathPosition;

    [Header("碰撞死亡时生成的物体，用于相机跟随")]
    public GameObject DeathGameObject;

    [Header("玩家死亡中")]
    bool PlayerDieing;


    [Header("相机复活时跟随人物的速度")]
    public float CameraReviveMoveSpeed = 3f;


    private void Awake()
    {
        characterController = GetComponent<CharacterController>();
        meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        // The stored player name, or a default, becomes the object name.
        gameObject.name = PlayerPrefs.GetString("PlayerName", "高手请改名");
        Debug.Log("PlayerInput:" + gameObject.name);
    }


    public void Move(bool value)
    {

        // Outside Gameplay every call stops the runner, whatever the value.
        if (GameManager.instance.gameState == GameManager.GameState.Gameplay)
        {
            Debug.Log("Move");
            if (value)
            {
                characterController.Move();
            }
            else
            {
                characterController.Stop();
            }
        }
        else
        {
            Debug.Log("Stop");
            characterController.Stop();
        }
    }

    bool HasPlayerTrigger;
    private void Start()
    {

        HasPlayerTrigger = false;
    }

    private void OnDestroy()
    {
        HasPlayerTrigger = false;
    }

    //方块覆盖时候，再次切换界面就显示方块（碰撞场景销魂）
    private void OnEnable()
    {
        // OnEnable runs before Start, so on a fresh instance the flag is still false here.
        if (HasPlayerTrigger)
        {
            ShowProtectMaskGameObjct();
        }else
        {
            HideProtectMaskGameObjct();
        }
    }

    private void OnTriggerEnter(Collider other)

    {

        //无敌时候碰撞方块的逻辑
        if (other.tag == "Obstacle" && !HasPlayerTrigger)
        {

            HasPlayerTrigger = true;
            Debug.Log("碰撞到障碍物了。。。。。");
            if (invulnerability)
            {
                //修复碰撞时间过两次的错误
                StopCoroutine("ProtectMaskStartDisable");
                StartCoroutine("ProtectMaskStartDisable");

            }
        }

        //碰撞时候逻辑
        if (other.tag == "Obstacle" && !invulnerability)
        {

            DeathPosition = transform.position;
            // Any earlier placeholder is destroyed so only one exists.
            if (DeathGameObject != null) Destroy(DeathGameObject);
            DeathGameObject = new GameObject("DeathGameObject");
            DeathGameObject.transform.position = transform.position;

            CameraController.instance.SetTarget(DeathGameObject.transform);
            PlayerDieing = true;
            characterController.Fall();

            //相机不追踪玩家 进行重生时候再次跟随
            CameraController.instance.StopTracking();

            // Restarting by name keeps a single pending revive when hits repeat.
            StopCoroutine("ReturnToTrack");
            StartCoroutine("ReturnToTrack");
            //震动
            VibratorManage.Instance.Vibrate(100);
        }
    }

    //无敌消失保护罩
    IEnumerator ProtectMaskStartDisable()
    {
        // Six on/off cycles of 0.5 s each blink for three seconds, and the flag clears one second
        // later, four seconds of real time after contact.
        for (int i = 0; i < 6; i++)
        {
            ProtectMaskGameObjct.SetActive(true);
            yield return new WaitForSecondsRealtime(0.25f);
            ProtectMaskGameObjct.SetActive(false);
            yield return new WaitForSecondsRealtime(0.25f);
        }
        yield return new WaitForSecondsRealtime(1f);
        invulnerability = false;
        Debug.Log("玩家无敌消失");
    }

    public void ShowProtectMaskGameObjct()
    {
        ProtectMaskGameObjct.SetActive(true);
    }

    public void HideProtectMaskGameObjct()
    {
        ProtectMaskGameObjct.SetActive(false);
    }

    private void Update()

    {
     
        //玩家碰撞时候
        if (PlayerDieing == false && DeathGameObject != null)
        {
            // The lerp factor is CameraReviveMoveSpeed times frame time, e.g. 3 at 60 fps closes
            // 5% of the gap per frame.
            DeathGameObject.transform.position = Vector3.Lerp(DeathGameObject.transform.position, transform.Find("Anchor").position,
                CameraReviveMoveSpeed * Time.deltaTime);

            DeathGameObject.transform.eulerAngles = transform.Find("Anchor").eulerAngles;

            //死亡物体接近Anchor后改为跟踪Anchor

            if (Mathf.Abs(DeathGameObject.transform.position.z - transform.Find("Anchor").position.z) < 1.2f * Time.deltaTime && Mathf.Abs(DeathGameObject.transform.position.x - transform.Find("Anchor").position.x) < 1.2f * Time.deltaTime && Mathf.Abs(DeathGameObject.transform.position.y - transform.Find("Anchor").position.y) < (1.2f * Time.deltaTime))
            {
                CameraController.instance.SetTarget(transform.Find("Anchor"));
                characterController.CurrentMovementOnTrack();
                Destroy(DeathGameObject);

            }
        }

    }

    //判断复起位置
    private IEnumerator ReturnToTrack()

    {
        // Timeline: at 1 s a 0.1 s invulnerability window opens, at 2 s the character is revived,
        // and at 2.35 s camera tracking restarts.
        yield return new WaitForSeconds(1f);
        StartCoroutine(InvulnerabilityEffect());
        yield return new WaitForSeconds(1f);
        characterController.Revive();
        // Clearing this lets Update start moving the placeholder toward the anchor.
        PlayerDieing = false;

        //0.35秒后相机开始追踪玩家

        yield return new WaitForSeconds(0.35f);
        CameraController.instance.StartTracking();
    }

    private IEnumerator InvulnerabilityEffect()

    {
        invulnerability = true;
        yield return new WaitForSeconds(0.1f);
        invulnerability = false;
    }
}
