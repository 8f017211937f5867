/*
 * Starts the first child Animator's Action state on layer 0 at startTime, a normalized 0 to 1
 * offset into the state.
 */
using UnityEngine;

public class AnimationTime : MonoBehaviour
{
    [Range(0f,1f)]
    public float startTime;

    Animator anim;

    void Awake()
    {
        anim = GetComponentInChildren<Animator>();
        anim.Play("Action", 0, startTime);
    }
}
