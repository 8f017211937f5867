/*
 * A scene-level race controller reached through the static instance. Awake collects and name-sorts
 * the AI paths. Start spawns the main player plus one enemy per remaining path, or a single bonus
 * player, and holds the game in Pause. DelayStartGame waits 4.2 real seconds, then switches to
 * Gameplay and raises OnStart. Finish calls PlayerArrived, which uses the racer count (2 or 3) to
 * decide when the round is over. StartGameOver runs once; for race levels in Gameplay, GameOver
 * records the result in GameDate, plays a sound and after 3 seconds pauses, raises OnGameOver and
 * opens the game-over panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
using PathCreation;

public class GameManager : MonoBehaviour
{
    #region VAR
    /// <summary>
    /// Set unconditionally in Awake, so the most recently loaded GameManager is the one that Finish
    /// and other callers reach.
    /// </summary>
    public static GameManager instance;
    [Header("复活点父物体")]
    public GameObject RevivePosition;
    [Header("Prefabs")]
    [SerializeField]
    private GameObject playerBonusPrefab;
    [SerializeField]
    private GameObject playerPrefab;
    [SerializeField]
    private GameObject enemyPrefab;
    [SerializeField]
    private GameObject soundManager;

    [Header("路径")]
    [SerializeField]
    public List<PathCreator> pathList = new List<PathCreator>();  //AI路径

    [Header("主玩家")]
    public GameObject MainPlayers;

    [Header("所有玩家的集合")]
    public List<GameObject> players = new List<GameObject>();

    [Header("所有敌人的集合")]
    public List<GameObject> EnemyList = new List<GameObject>();

    [Header("所有完成玩家的排行")]
    public List<GameObject> finishedPlayers = new List<GameObject>();

    [Header("玩家和所有敌人排行榜")]
    [SerializeField]
    public List<GameObject> PlayerAndEmenyList = new List<GameObject>();

    public bool playerWon;
    private bool bonusFinished;
    public static bool TrySkinState = false;
    public static int TrySkinID = 0;
    /// <summary>
    /// These statics keep their values across scene reloads, unlike the instance fields.
    /// </summary>
    public static int CoinMultiple = 2;
    public static int CurrentRaceLevel = 1;
    public static int CurrentBomusLevel = 11;
    //==============
    public const string LEVEL = "level";

    public enum GameState
    {
        Pause,
        Gameplay
    }

    [System.Serializable]    
    public enum LevelType
    {
        Race,
        Bonus
    };
    public GameState gameState;
    public LevelType levelType;

    /// <summary>
    /// Latch that lets StartGameOver act only once for each GameManager.
    /// </summary>
    bool IsStartGameOver;
    #endregion
    #region DELEGATES 

    public delegate void StartAction();
    public static event StartAction OnStart;

    public delegate void GameOverAction();
    public static event GameOverAction OnGameOver;

    #endregion

    void Awake()
    {
        instance = this;
        FindPaths();
        // A fresh SoundManager is created in each scene, and its Awake replaces
        // SoundManager.instance.
        Instantiate(soundManager);
    }

    void Start()
    {
        // Runs in Start, after every Awake, so CameraController.instance is set and pathList is
        // already filled.
        SpawnPlayers();
        gameState = GameState.Pause;
        TGAnalyzeEventHelp.AnalyzeLevelStart(LEVEL + GameDate.CurrentLevel);
    }

    public void GamePause()
    {
        gameState = GameState.Pause;
    }

    public void DelayStartGame()
    {
        Debug.Log("GameManager DelayStartGame");
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        Debug.Log("GameManager IEnumeratorStartGame" + Time.timeScale);
        // A realtime wait ignores Time.timeScale, so the countdown completes even when time is
        // scaled to zero.
        yield return new WaitForSecondsRealtime(4.2f);
        Debug.Log("begin game");
        gameState = GameState.Gameplay;
        if (OnStart != null)
        {
            OnStart();
        }
    }

    void SpawnPlayers()
    {
        int playerCount = 0;
        if (levelType == LevelType.Race)
        {
            // One racer per path: with 3 paths, this spawns the main player plus 2 enemies.
            playerCount = pathList.Count;
            Debug.Log("生成最大玩家数:" + playerCount);
            GameObject mainPlayer = Instantiate(playerPrefab);
            // The camera follows the prefab's child named Anchor, not its root.
            CameraController.instance.SetTarget(mainPlayer.transform.Find("Anchor"));
            players.Add(mainPlayer);
            PlayerAndEmenyList.Add(mainPlayer);
            MainPlayers = mainPlayer;
            playerCount--;

            for (; playerCount > 0; playerCount--)
            {
                GameObject enemy = Instantiate(enemyPrefab);
                players.Add(enemy);
                EnemyList.Add(enemy);
                PlayerAndEmenyList.Add(enemy);
            }
        }else
        {
            // A bonus level spawns a single player, added only to players.
            GameObject bonusPlayer = Instantiate(playerBonusPrefab);
            players.Add(bonusPlayer);
        }
    }

    //查找所有的pathList
    void FindPaths()
    {
        // In PK mode, MiddlePath is deactivated before the search. FindObjectsOfType skips
        // inactive objects, so paths on it or its children are not collected.
        if (GameDate.PlayerPKMode == true)
        {
            GameObject MiddlePath = GameObject.FindWithTag("MiddlePath");
            if(MiddlePath != null)
            {
                MiddlePath.SetActive(false);
            }
        }

        PathCreation.PathCreator[] paths = FindObjectsOfType<PathCreation.PathCreator>();

        Debug.Log("查找路径数量FindPaths:" + paths.Length);

        for (int i = 0; i < paths.Length; i++)
        {   if(paths[i].name != "Event Path")
            {

            pathList.Add(paths[i]);

            Debug.Log("pathList数量:" + pathList.Count);
            Debug.Log("pathList名字:" + paths[i].gameObject.name);
            }
            else
            {
                Debug.Log("pathList数量:" + pathList.Count);
            }
        
        }

        // Sorting by name fixes the order regardless of search order, so index 0 is the
        // alphabetically first path; for example, "Path 10" sorts before "Path 2".
        pathList.Sort(delegate (PathCreator a, PathCreator b) { return a.name.CompareTo(b.name); });

        for (int i = 0; i < pathList.Count; i++)
        {
            Debug.Log("排序后的顺序:" + pathList[i].name);
        }

    }

    public PathCreator GetAPath()
    {
        // Returns null once every path has been handed out.
        if (pathList.Count <= 0)
        {
            return null;
        }
        PathCreator path;
        int index;
                
        // On these listed levels, every caller takes index 0. Race levels remove that path each
        // time, so successive callers get the paths in name order.
        if(GameDate.CurrentLevel == 1 ||
            GameDate.CurrentLevel == 2 || 
            GameDate.CurrentLevel == 5 || 
            GameDate.CurrentLevel == 11 ||
            GameDate.CurrentLevel == 12 ||
            GameDate.CurrentLevel == 20 ||
            GameDate.CurrentLevel == 19 ||
            GameDate.CurrentLevel == 22 ||
            GameDate.CurrentLevel == 34 )
        {//指定关卡位置，只能适用于race关卡,首关从玩家将排在中间开始
            
            index = 0;//指定第几条路线
            path = pathList[index];
            Debug.Log("指定关卡人物位置");
        }
        else
        {
            // The int overload excludes the upper bound, so the index is always in range.
            index = UnityEngine.Random.Range(0, pathList.Count);
            path = pathList[index];
            Debug.Log("人物随机位置");
        }
        
        if (levelType == LevelType.Race)
        {
            // Bonus levels keep the path in the list so it can be handed out again.
            pathList.RemoveAt(index);
        }

        return path;
    }

    void SavePlayerProgress()
    {
        // Starts from 1 when the key is unset. LevelLoader.LoadGame reads the same playerLevel
        // key.
        int level = PlayerPrefs.GetInt("playerLevel", 1);

        PlayerPrefs.SetInt("playerLevel", level+1);
    }

    public void PlayerArrived(GameObject player)
    {
        // Only race levels rank arrivals; bonus arrivals change nothing here.
        if(levelType == LevelType.Race)
        {
            players.Remove(player);
            // Guards against ranking a racer twice when its collider enters again.
            if (!finishedPlayers.Contains(player))
            {
                finishedPlayers.Add(player);               
            }

            // With two racers, the first arrival ends the round. The main player wins only if it
            // is that arrival, and the remaining racer is then ranked second.
            if (instance.PlayerAndEmenyList.Count == 2)
                {
                    if (player.tag == "Player" &&  finishedPlayers.Count== 1)
                    {
                        playerWon = true;
                        //终极PK模式下是否胜利
                        GameDate.PlayerWinGame = true;
                        if (players.Count == 1)
                        {
                            if (!finishedPlayers.Contains(players[0]))
                            {
                                finishedPlayers.Add(players[0]);
                            }
                        }
                    }
                    StartGameOver();
                }

                // With three racers, a first-place player ends the round with a win. Otherwise the
                // round runs until one racer is left, which is ranked last. If that last racer is
                // not the player, the player counts as having won; for example, enemy then player
                // arrive, players drops to 1, and the enemy left sets playerWon.
                if (instance.PlayerAndEmenyList.Count == 3)
                {
                    
                    if (players.Count > 1)
                    {
                        if (player.tag == "Player"&& finishedPlayers.Count == 1)
                        {
                            playerWon = true;
                            GameDate.PlayerWinGame = true;
                            StartGameOver();
                        }
                    }
                    if (players.Count == 1)
                    {
                        if (!finishedPlayers.Contains(players[0]))
                        {
                            finishedPlayers.Add(players[0]);
                        }
                        if (players[0].tag != "Player")
                        {
                            playerWon = true;
                            GameDate.PlayerWinGame = true;
                        }
                        StartGameOver();
                    }
                }
        }     
    }

    public void StartGameOver()
    {
        if (!IsStartGameOver)
        {
            IsStartGameOver = true;
        }
        else return;

        // Cleared before the Gameplay check below, so it is reset even when the game is paused.
        TrySkinState = false;

        // Outside Gameplay the latch stays set, so this call and every later one end nothing.
        if (gameState != GameState.Gameplay)
            return;

        if (levelType == LevelType.Race)
        {
            StartCoroutine(GameOver());
        }
    }

    IEnumerator GameOver()
    {

        if (playerWon)
        {
            TGAnalyzeEventHelp.AnalyzeLevelFinish(LEVEL + GameDate.CurrentLevel);
            //关卡递增,胜利进入下一关
            if (instance.PlayerAndEmenyList.Count == 3)
            {
                //获取匹配的对手的外观,并判断 玩家是第几名
                if(PlayerAndEmenyList[0].tag == "Player")
                {
                    Debug.Log("玩家获得第一名");
                    GameDate.CurrentPKEmenySkinID = PlayerAndEmenyList[1].GetComponent<CharacterSkin>().EnemySkinID;
                    GameDate.CurrentPKEmenyName = PlayerAndEmenyList[1].name;
                }
                 if (PlayerAndEmenyList[1].tag == "Player")
                {
                    Debug.Log("玩家获得第二名");
                    GameDate.CurrentPKEmenySkinID = PlayerAndEmenyList[0].GetComponent<CharacterSkin>().EnemySkinID;
                    GameDate.CurrentPKEmenyName = PlayerAndEmenyList[0].name;
                     

                }
                GameDate.PlayerPKMode = true;
            }
            // A two-racer win advances CurrentLevel and clears the PK state.
            if (instance.PlayerAndEmenyList.Count == 2)
            {

                GameDate.CurrentLevel += 1;
                GameDate.PlayerPKMode = false;
                GameDate.PlayerPKModeCount = 0;

            }
            Debug.Log("当前关卡:" + GameDate.CurrentLevel);
        }
        else
        {
            TGAnalyzeEventHelp.AnalyzeLevelFail(LEVEL + GameDate.CurrentLevel);

            // A loss in PK mode raises PlayerPKModeCount. Once it is at least 1, RandomName stops
            // reusing the stored opponent name.
            if (GameDate.PlayerPKMode == true)
            {            
           GameDate.PlayerPKModeCount += 1;
          
            }
        }

        if (playerWon){
            SoundManager.instance.PlaySound(SoundManager.instance.win);
        }else{
            SoundManager.instance.PlaySound(SoundManager.instance.lost);
        }

        // Realtime wait, so the delay also passes when time is scaled.
        yield return new WaitForSecondsRealtime(3f);

        gameState = GameState.Pause;

        if (OnGameOver != null)
        {
            // Obstacle components subscribe here and disable their listed behaviours.
            OnGameOver();
        }
        GamePanel.Instance.ClearTrackerPrefabList();
        MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GameOverPanel, null);
        // ShowNormalCount is static, so it counts across scenes. With a frequency of 3, the ad
        // shows on the 3rd game over and the count resets to 0.
        ShowNormalCount += 1;

        if (ShowNormalCount % ClodeMessageInit.Instance.GetFinishGameShowInsertAdFrequency() == 0)
        {
            ShowNormalCount = 0;
            TJADHelp.ShowNormal();
        }
        

    }

    /// <summary>
    /// Clears PK state and raises OnGameOver, without GameOver's sound, delay or panel.
    /// </summary>
    public void ResetGameDate()
    {
        GameDate.PlayerPKMode = false;
        GameDate.PlayerPKModeCount = 0;
        if (OnGameOver != null)
        {
            OnGameOver();
        }
        GamePanel.Instance.ClearTrackerPrefabList();
    }
    private static int ShowNormalCount = 0;

    private PlayerInput playerInput;

    /// <summary>
    /// Keyboard shortcuts: S forces Gameplay, and A drives the lazily found PlayerInput. On the
    /// press frame both GetKeyDown and GetKey are true, so Move(true) is sent twice, and release
    /// sends Move(false).
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S)) { 
            gameState = GameState.Gameplay;
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            if(playerInput == null)
            {
                playerInput = FindObjectOfType<PlayerInput>();
            }
            playerInput.Move(true);
        }

        if (Input.GetKey(KeyCode.A))
        {
            if (playerInput == null)
            {
                playerInput = FindObjectOfType<PlayerInput>();
            }
            playerInput.Move(true);
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            if (playerInput == null)
            {
                playerInput = FindObjectOfType<PlayerInput>();
            }
            playerInput.Move(false);
        }
    }
}
