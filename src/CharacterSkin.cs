/*
 * Applies a skin material to the character's child SkinnedMeshRenderer, chosen from CharacterInfo
 * entries loaded from SkinsDate.Instance. Init, called from CharacterController.Awake, picks the
 * skin. Characters with randomSkin get a random skin, or the PK enemy skin in PK mode. Other
 * characters get the trial or chosen skin from GameDate. The list is filled lazily the first time
 * any method needs it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterSkin : MonoBehaviour
{
    [HideInInspector] public CharacterInfo skin;
    private SkinnedMeshRenderer skinnedMesh;

    /// <summary>
    /// Filled per instance on first use; while empty, every entry point tries to load it again.
    /// </summary>
    private List<CharacterInfo> skinList = new List<CharacterInfo>();

    //管理皮肤
    private CharacterSkin character;

    private int selected;

    //是否随机皮肤
    public bool randomSkin = true;

    [Header("敌人的自动生成的皮肤id")]
    public int EnemySkinID;

    public void Init()
    {
        //获取自身的skinedMesh
        skinnedMesh = GetComponentInChildren<SkinnedMeshRenderer>();
        //第一次切换场景时候，换脸时候没有值，使用这个判断是否第一次Awake 切换了场景
        if (skinList.Count < 1)
        {
            InitSkinList();
        }

        if (randomSkin)
        {
            RandomSkin();

            // In PK mode the random pick is replaced by the fixed enemy skin, while EnemySkinID
            // keeps the random index.
            if (GameDate.PlayerPKMode) {
                SetUp(skinList[GameDate.CurrentPKEmenySkinID]);
            }else {
                RandomSkin();
            }
          
        }
        else
        {

            if (GameDate.PlayerTrySkinState)
            {
                Debug.Log("GameDate.PlayerTrySkinStateSkinID:"+GameDate.PlayerTrySkinStateSkinID);
                 //玩家试用皮肤
                SetUp(skinList[GameDate.PlayerTrySkinStateSkinID]);

            }
            else {
                
                Debug.Log("GameDate.CurrentChooseSkinID:"+GameDate.CurrentChooseSkinID);
                 SetUp(skinList[GameDate.CurrentChooseSkinID]);

            }
        }
    }

    //敌人的皮肤
    public void ChangeSkin(int index)
    {

        if (skinList.Count < 1)
        {
            InitSkinList();
        }

        SetUp(skinList[index]);
    }

    private void InitSkinList()
    {

        character = FindObjectOfType<CharacterSkin>();
        //皮肤列表
        object[] objects;
        // Without SkinsDate the list stays empty, so the next call retries loading.
        if (SkinsDate.Instance != null)
        {
            objects = SkinsDate.Instance.SkinsDateObjects;
            skinList.Clear();
            for (int i = 0; i < objects.Length; i++)
            {
                skinList.Add((CharacterInfo)objects[i]);
            }
        }
        else
        {
            Debug.LogError("没有获得皮肤信息");
        }

        if (GameManager.TrySkinState)
        {
            selected = GameManager.TrySkinID;
        }
        else
        {
            selected = PlayerPrefs.GetInt("selectedSkin", 0);
        }
    }

    /// <summary>
    /// A null argument keeps the current skin; if there is none yet, nothing is applied.
    /// </summary>
    public void SetUp(CharacterInfo newSkin)
    {
        if (newSkin != null)
        {
            skin = newSkin;
        }

        if (skin == null)
        {
            return;
        }

        if (skinnedMesh == null)
        {
            skinnedMesh = GetComponentInChildren<SkinnedMeshRenderer>();
        }

        // Assigning .material gives this renderer its own material instance rather than editing
        // the shared asset.
        skinnedMesh.material = skin.skinMaterial;
    }

    //随机皮肤 enemy
    public void RandomSkin()
    {
        if (skinList.Count < 1)
        {
            InitSkinList();
        }

        // The integer overload excludes the maximum, so the index runs from 0 to Count - 1.
        int random = UnityEngine.Random.Range(0, skinList.Count);
        EnemySkinID = random;
        SetUp(skinList[random]);
    }
}
