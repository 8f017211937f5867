/*
 * In Awake, registers itself as the static Instance and fills RevivePosition with its direct
 * children in hierarchy order, replacing any inspector assignment.
 */
using UnityEngine;

public class RevivePositionControl : MonoBehaviour
{
    public static RevivePositionControl Instance;

    [Header("所有的复活点")]
    public Transform[] RevivePosition;
    private void Awake()
    {
        Instance = this;

        RevivePosition = new Transform[transform.childCount];

        for (int i = 0; i < transform.childCount; i++)
        {
            RevivePosition[i] = transform.GetChild(i);
        }
    }

    void Start()
    {
    }

    private void Update()
    {
    }
}
