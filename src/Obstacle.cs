/*
 * Disables each listed component when GameManager raises OnGameOver. Subscribing in OnEnable and
 * unsubscribing in OnDisable keeps inactive obstacles off the static event.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public MonoBehaviour[] monoBehaviours;

    void OnEnable()
    {
        GameManager.OnGameOver += StopWorking;
    }

    void OnDisable()
    {
        GameManager.OnGameOver -= StopWorking;
    }

    void StopWorking()
    {
        foreach (MonoBehaviour obj in monoBehaviours)
        {
            obj.enabled = false;
        }
    }
}
