/*
 * Only holds inspector settings for road building: three segment prefabs, a parent for spawned
 * pieces, a direction choice and a count hidden from the inspector.
 */
using UnityEngine;

public class ChangeRoad : MonoBehaviour
{
    [Header("生成的基本直线路段")]
    public GameObject PrefabeRoad;
    [Header("生成向右的基本路段")]
    public GameObject PrefabeTurnRightRoad;
    [Header("生成向左的基本路段")]
    public GameObject PrefabeTurnLeftRoad;

    [Header("生成路段的父物体")]
    public GameObject ParentGameObject;

    public enum RoadDirctor
    {
        Up,
        Down,
        Left,
        Right
    }

    [HideInInspector]
    public int RoadCount = 1;

    public RoadDirctor RoadDirctorEnum;
}
