/*
 * Loads scenes by build index behind a transition. Each load fires the Animator's Load trigger,
 * waits 0.5 scaled seconds, then calls SceneManager.LoadScene. LoadGame maps the persisted
 * playerLevel to an index, LoadLevel takes one directly, and PlaySelectedLevel uses
 * selectedLevelID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public static LevelLoader instance;
    


    [System.Serializable]
    public class Range
    {
        public int first;
        public int last;
    }

    public Range raceScenes;
    public Range bonusScenes;

    Animator anim;

    [HideInInspector]
    public int selectedLevelID;

    void Awake()
    {
        instance = this;

        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
    }

    public void LoadLevel(int index)
    {
        StartCoroutine(LoadWithTransition(index));
    }

    public void LoadGame()
    {
        PlayerPrefs.GetInt("lastBonusLevel", 0);

        // Cycles levels through indices 1 to 11; for example, playerLevel 12 gives 1, and 22 gives
        // 0, which becomes 11.
        int level = PlayerPrefs.GetInt("playerLevel", 1) % 11;//当前关卡

        if (level == 0)
        {
            level = 11;
        }
        StartCoroutine(LoadWithTransition(level));
    }

    public void 赚钱模式()
    {
    }

    IEnumerator LoadWithTransition(int index)
    {
        anim.SetTrigger("Load");

        // A scaled wait, so with Time.timeScale at 0 the scene load never happens.
        yield return new WaitForSeconds(0.5f);

        SceneManager.LoadScene(index);
    }

    public void PlaySelectedLevel()
    {
        StartCoroutine(LoadWithTransition(selectedLevelID));
    }
}
