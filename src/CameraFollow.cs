/*
 * Each frame, puts the camera at the tagged player's x and z plus the offset, while its height is
 * offset.y alone, so it never follows the player vertically.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    /// <summary>
    /// 玩家游戏物体
    /// </summary>
    public GameObject Target;
    /// <summary>
    /// 相机偏移
    /// </summary>
    public Vector3 offset;
    void Start()
    {

    }
    void Update()
    {
        if (Target == null)
        {
            // This lookup is retried every frame while Target is unset, so a player spawned later
            // is picked up.
            Target = GameObject.FindGameObjectWithTag("Player");
        }

        if (Target != null)
        {
            /// <summary>
            /// 相机获取目标的x轴位置，并将目标x轴的当前位置+偏移量的x轴=目标x位置，y轴则相机根据目标的y轴不变，Z轴相机根据目标的Z轴不变
            /// </summary>
            transform.position = new Vector3(Target.transform.position.x + offset.x, offset.y, Target.transform.position.z + offset.z);
        }
    }
}
