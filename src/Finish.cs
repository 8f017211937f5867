/*
 * A finish-line trigger. When a Player arrives, it reports to GameManager, activates every child
 * of the FlowerEffect-tagged object, and bumps the static race or bonus level counter for the
 * current level type. When an Enemy arrives, the arrival is only reported.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            
            GameManager.instance.PlayerArrived(other.gameObject);
            // Finds the firework object by tag each time, and skips the effect when no such object
            // exists.
            GameObject fireWork = GameObject.FindGameObjectWithTag("FlowerEffect");
            Debug.Log(fireWork);
            if (fireWork != null)
            {
                for (int i = 0; i < fireWork.transform.childCount; i++)
                {
                    fireWork.transform.GetChild(i).gameObject.SetActive(true);
                }
            }


            if (GameManager.instance.levelType == GameManager.LevelType.Race)
            {
                // These counters are static, so they survive scene loads. Nothing here guards
                // repeat entries, so each entry increments again.
                GameManager.CurrentRaceLevel++;
            }
            else if (GameManager.instance.levelType == GameManager.LevelType.Bonus)
            {
                GameManager.CurrentBomusLevel++;

            }
        }else if (other.tag == "Enemy")
        {

            GameManager.instance.PlayerArrived(other.gameObject);

        }

    }

}
