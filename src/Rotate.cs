/*
 * After a real-time delay, swings the z Euler angle between -60 and 60 degrees at 50 degrees per
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotate : MonoBehaviour
{
    private float angle;
    private bool MoveForward;
    private bool CanMove;

    [Header("延时移动时间单位秒")]
    public float DelayMoveTime;

    // Start is called before the first frame update
    void Start()
    {
        // Starting at -60 and moving up, a sweep to 60 takes 120/50 = 2.4 seconds, and a full
        // cycle takes 4.8.
        angle = -60;
        MoveForward = true;
        StartCoroutine(DelayMove());
    }

    IEnumerator DelayMove()
    {
        yield return new WaitForSecondsRealtime(DelayMoveTime);

        CanMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (CanMove == false)
        {
            return;
        }


        if (MoveForward)
        {
            angle += Time.deltaTime * 50;
            if (angle >= 60)
            {
                MoveForward = false;
            }
        }
        if (MoveForward == false)
        {
            angle -= Time.deltaTime * 50;
            if (angle <= -60)
            {
                MoveForward = true;
            }
        }

        // This sets the world rotation rather than the local one, and it forces x and y to zero
        // every frame.
        transform.eulerAngles = new Vector3(0, 0, angle);
    }
}
