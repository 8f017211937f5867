/*
 * Moves a value, agent, back and forth between DesMinValue and AddMaxValue at Multiple units per
 * second, and writes it into the local position or local Euler angle of each enabled axis. Motion
 * starts only after DelayMoveTime, and it pauses at each end for that end's own delay. A coroutine
 * then lets it resume, with the direction already flipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObsMove : MonoBehaviour
{
    [Header("物体进行循环来回运动")]
    [Header("X轴方向运动")]
    public bool Direction_X = false;
    [Header("Y轴方向运动")]
    public bool Direction_Y = false;
    [Header("Z轴方向运动")]
    public bool Direction_Z;
    /// <summary>
    /// This is the current value written into the transform; the inspector value is where motion
    /// starts.
    /// </summary>
    [Header("初始值")]
    public float agent = 0;
    [Header("初始时是否正方向")]
    public bool MoveForward;
    [Header("变大到最大值")]
    public float AddMaxValue;
    [Header("变到最小值")]
    public float DesMinValue;

    [Header("是否是旋转运动")]
    public bool IsRotate = false;
    [Header("运动倍数")]
    public float Multiple;
    /// <summary>
    /// This is the gate for Update: it is cleared on reaching either end and set again only by a
    /// delay coroutine.
    /// </summary>
    private bool CanMove = false;

    [Header("延时移动时间单位秒")]
    public float DelayMoveTime;

    [Header("移动到最大值延时移动时间单位秒")]
    public float MoveMaxValueDleyTime = 0;

    [Header("移动到最小值延时移动时间单位秒")]
    public float MoveMinValueDleyTime = 0;
    

    void Start()
    {
        StartCoroutine(DelayMove());
    }

    IEnumerator DelayMove()
    {
        // The delay uses real time, so it still runs out while Time.timeScale is 0, although
        // movement itself scales with deltaTime.
        yield return new WaitForSecondsRealtime(DelayMoveTime);

        CanMove = true;
    }

    //移动到最大值延时移动
    IEnumerator MoveMaxDelay()
    {
        yield return new WaitForSecondsRealtime(MoveMaxValueDleyTime);
        CanMove = true;
    }

    //移动到最小值延时移动
    IEnumerator MoveMinDelay()
    {
        yield return new WaitForSecondsRealtime(MoveMinValueDleyTime);
        CanMove = true;
    }

    void Update()
    {
        if (CanMove == false)
        {
            return;
        }


        if (MoveForward)
        {
            agent += Time.deltaTime * Multiple;
            if (agent >= AddMaxValue)
            {
                MoveForward = false;

                CanMove = false;
                // Update does nothing until this coroutine sets CanMove again, so even a 0 delay
                // holds the value at the end until the coroutine resumes.
                StartCoroutine(MoveMaxDelay());
            }
        }
        if (MoveForward == false)
        {
            agent -= Time.deltaTime * Multiple;
            if (agent <= DesMinValue)
            {
                MoveForward = true;

                CanMove = false;
                StartCoroutine(MoveMinDelay());
            }
        }

        // Several axes can be on together; positions combine, but in rotation mode each later axis
        // overwrites localEulerAngles with only its own component, so X and Z together leave only
        // the Z rotation.
        if (Direction_X)
        {
            if (IsRotate)
            {
                transform.localEulerAngles = new Vector3(agent, 0, 0);
            }
            else
            {
                transform.localPosition = new Vector3(agent, transform.localPosition.y, transform.localPosition.z);
            }
        }

        if (Direction_Y)
        {
            if (IsRotate)
            {
                transform.localEulerAngles = new Vector3(0, agent, 0);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, agent, transform.localPosition.z);
            }
        }

        if (Direction_Z)
        {
            if (IsRotate)
            {
                transform.localEulerAngles = new Vector3(0, 0, agent);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, agent);
            }
        }
    }
}
