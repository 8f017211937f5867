using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HammerTriger : MonoBehaviour
{
    /// <summary>
    /// The Animator is kept disabled between hits and turned on only for the crack clip.
    /// </summary>
    Animator Rift;
    // Start is called before the first frame update
    void Start()
    {
        Rift = GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Obstacle")
        {
            Debug.Log("碰撞到裂痕");
            Rift.enabled = true;
            // Play(0) restarts the default layer's current state from its beginning.
            Rift.Play(0);
            //结束动画
            StopCoroutine("DelayFinshAnimation");
            StartCoroutine("DelayFinshAnimation");
            
        }
    }

    /// <summary>
    /// 主动结束动画
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayFinshAnimation()
    {
        yield return new WaitForSeconds(1.5f);
        Rift.enabled = false;
    }
    

    // Update is called once per frame
    void Update()
    {
        
    }
}
