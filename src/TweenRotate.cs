/*
 * Builds in Awake one endlessly looping DOTween sequence of up to two local rotations, each with
 * its own target, duration, delay and ease. The flags in the inspector decide which segments are
 * appended, in order.
 */
using UnityEngine;
using DG.Tweening;
using PathCreation;

public class TweenRotate : MonoBehaviour
{
    Sequence mySequence;

    [Header("是否启用第1段曲线运动")]
    public bool CanUseFirst = false;
    [Header("第1段运动曲线目标角度运动前等待时间,不需要等待填0")]
    public float FirstRotateDelayRunTime = 0f;
    [Header("第1段运动曲线")]
    public Ease FirstTweenEase;
    [Header("第1段运动曲线目标角度")]
    public Vector3 FirstRotateVector;
    [Header("第1段运动曲线目标角度需要的时间")]
    public float FirstRotateReachTime;

    
    [Header("-------------分割线1------------------")]
    [Header("是否启用第2段曲线运动")]
    public bool CanUseSecond = false;
    [Header("第2段运动曲线目标角度运动前等待时间,不需要等待填0")]
    public float SecondRotateDelayRunTime = 0f;
    [Header("第2段运动曲线")]
    public Ease SecondTweenEase;
    [Header("第2段运动曲线目标角度")]
    public Vector3 SecondRotateVector;
    [Header("第2段运动曲线目标角度需要的时间")]
    public float SecondRotateReachTime;

    /// <summary>
    /// Inspector values are already loaded when Awake runs, so the sequence is built and queued
    /// before any Start runs.
    /// </summary>
    void Awake()
    {
        mySequence = DOTween.Sequence();

        if (CanUseFirst)
        {
            // With the default rotate mode the shortest route is taken, so a target of 360 degrees
            // from 0 on an axis shows no turn.
            mySequence.Append(transform.DOLocalRotate(FirstRotateVector, FirstRotateReachTime).SetDelay(FirstRotateDelayRunTime).SetEase(FirstTweenEase));
        }

        if (CanUseSecond)
        {
            // This rotation begins from the angle where the first segment ends, or from the
            // current one if that segment is off.
            mySequence.Append(transform.DOLocalRotate(SecondRotateVector, SecondRotateReachTime).SetDelay(SecondRotateDelayRunTime).SetEase(SecondTweenEase));
        }
        // This loops without end; each loop restarts from the rotation captured when the sequence
        // first ran.
        mySequence.SetLoops(-1);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
