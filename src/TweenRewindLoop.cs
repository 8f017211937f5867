/*
 * Builds a sequence that can hold one local rotation toward FirstRotateVector, with its own delay,
 * ease and duration. No loops are set, so it plays once.
 */
using DG.Tweening;
using UnityEngine;

public class TweenRewindLoop : MonoBehaviour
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

    // Start is called before the first frame update
    void Start()
    {
        mySequence = DOTween.Sequence();

        if (CanUseFirst)
        {
            // RotateMode.Fast turns by the shortest route to the target, so a target of 360 on an
            // axis gives no visible turn from 0.
            Tweener firstTweener = transform.DOLocalRotate(FirstRotateVector, FirstRotateReachTime, RotateMode.Fast).SetDelay(FirstRotateDelayRunTime).SetEase(FirstTweenEase);
            mySequence.Append(firstTweener.OnComplete(() =>
            {
            }));
        }
    }

    // Update is called once per frame
    void Update()
    {



    }
}
