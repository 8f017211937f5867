/*
 * Stops AI movement for each Enemy-tagged collider that has AIInput, and deactivates itself after
 * EnemyStopTriggerCount such stops.
 */
using UnityEngine;

public class EnemyStopTrigger : MonoBehaviour
{
    [Header("敌人碰撞死亡次数")]
    public int EnemyStopTriggerCount = 100;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            Debug.Log("敌人停止");
            if (other.GetComponent<AIInput>() != null)
            {  
                other.GetComponent<AIInput>().AICanMove = false;

                // The count only drops when AIInput is present. The same enemy entering again
                // counts again, because entries are not tracked.
                EnemyStopTriggerCount -= 1;
                if (EnemyStopTriggerCount <= 0)
                {
                    this.gameObject.SetActive(false);
                }

            }

        }
    }
}
