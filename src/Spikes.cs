/*
 * Toggles the Animator's Active bool every attackTime seconds, the first time after beginAt times
 * attackTime. For example, attackTime 2 and beginAt 0.5 toggle at 1, 3, 5 seconds and so on.
 */
using UnityEngine;

public class Spikes : MonoBehaviour
{
    public float attackTime = 2f;
    [Range(0f, 1f)]
    public float beginAt;
    private float timer;
    Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
        InvokeRepeating("UpdateTrap", beginAt * attackTime, attackTime);
    }

    private void UpdateTrap()
    {
        anim.SetBool("Active", !anim.GetBool("Active"));
    }

}
