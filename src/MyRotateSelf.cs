/*
 * Spins the object about the chosen local axes by adding or subtracting Multiple per second to one
 * shared angle in FixedUpdate, and can alternate run and pause phases counted in fixed steps.
 */
using UnityEngine;

/// <summary>
/// 移动物体有关 挂给移动物体
/// </summary>
public class MyRotateSelf : MonoBehaviour
{
    float angle = 0;

    [Header("X轴方向运动")]
    public bool Direction_X = false;

    [Header("Y轴方向运动")]
    public bool Direction_Y = false;

    [Header("Z轴方向运动")]
    public bool Direction_Z = false;

    [Header("运动倍数")]
    public float Multiple;

    [Header("是否停止旋转后再旋转")]
    public bool CanDelayRotate;

    [Header("开始多少时间后停止毫秒")]
    public float StartIntervalTime;
    
    [Header("停止多少时间后开始单位毫秒")]
    public float DelayIntervalTime;

    [Header("初始时是否正方向")]
    public bool MoveForward;

    bool CanMove;

    /// <summary>
    /// The angles written, kept here since angles read back flip Y and Z once X passes 90.
    /// </summary>
    Vector3 euler;
    // Use this for initialization
    void Start()
    {
        CanMove = true;
        euler = transform.localEulerAngles;
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Fixed-step counter; every fifth step adds one to SecondCount, which measures both phases.
    /// </summary>
    float TimeCount=0;
    float SecondCount = 0;
    void FixedUpdate()
    {
        if (CanDelayRotate)
        {
            TimeCount++;

            if (TimeCount >= 5)
            {
                TimeCount = 0;
                SecondCount++;

                // Example: StartIntervalTime 50 gives a limit of 5 counts, that is 25 fixed steps
                // of rotation before pausing.
                if (SecondCount >= (StartIntervalTime /10) && CanMove)
                {
                    SecondCount = 0;
                    CanMove = false;
                }
                // With DelayIntervalTime 0 or less, the pause ends in the same step it began.
                if (CanMove == false && SecondCount >= (DelayIntervalTime /10))
                {
                    SecondCount = 0;
                    CanMove = true;
                }
            }
        }
        if (CanMove == false)
            return;
        if (MoveForward)
            angle += Time.deltaTime * Multiple;
        if (!MoveForward)
            angle -= Time.deltaTime * Multiple;

        // Every chosen axis gets the same angle, while the others keep the values read in Start.
        if (Direction_X)
            euler.x = angle;

        if (Direction_Y)
            euler.y = angle;

        if (Direction_Z)
            euler.z = angle;
        transform.localEulerAngles = euler;
    }
}
