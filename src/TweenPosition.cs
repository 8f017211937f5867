/*
 * Builds one DOTween sequence from up to two local moves, each with its own target, duration,
 * delay and ease, and loops it endlessly. The flags in the inspector decide which segments are
 * appended, in order.
 */
using UnityEngine;
using DG.Tweening;
using PathCreation;

public class TweenPosition : MonoBehaviour
{
    Sequence mySequence;


    [Header("是否启用第1段曲线运动")]
    public bool CanUseFirst = false;
    [Header("第1段运动曲线目标角度运动前等待时间,不需要等待填0")]
    public float FirstMovePosiotionDelayRunTime = 0f;
    [Header("第1段运动曲线")]
    public Ease FirstTweenEase;
    [Header("第1段运动曲线目标位置")]
    public Vector3 FirstPosiotionVector;
    [Header("第1段运动曲线目标角度需要的时间")]
    public float FirstPosiotionReachTime;


    [Header("-------------分割线1------------------")]
    [Header("是否启用第2段曲线运动")]
    public bool CanUseSecond = false;
    [Header("第2段运动曲线目标角度运动前等待时间,不需要等待填0")]
    public float SecondMovePosiotionDelayRunTime = 0f;
    [Header("第2段运动曲线")]
    public Ease SecondTweenEase;
    [Header("第2段运动曲线目标位置")]
    public Vector3 SecondPosiotionVector;
    [Header("第2段运动曲线目标角度需要的时间")]
    public float SecondPosiotionReachTime;

    // Start is called before the first frame update
    void Start()
    {
        mySequence = DOTween.Sequence();

        // When the first segment is off, the second one moves from wherever the object already
        // sits.
        if (CanUseFirst)
        {
            mySequence.Append(transform.DOLocalMove(FirstPosiotionVector, FirstPosiotionReachTime).SetDelay(FirstMovePosiotionDelayRunTime).SetEase(FirstTweenEase));
        }

        if (CanUseSecond)
        {
            // This move starts from the position the first segment ends at, since appended tweens
            // run one after another.
            mySequence.Append(transform.DOLocalMove(SecondPosiotionVector, SecondPosiotionReachTime).SetDelay(SecondMovePosiotionDelayRunTime).SetEase(SecondTweenEase));
        }

        // -1 means endless loops; with the default restart loop type, each loop jumps back to the
        // position held when the sequence first ran. With both flags off, the sequence is empty.
        mySequence.SetLoops(-1);
    }

    // Update is called once per frame
    void Update()
    {



    }
}
