/*
 * Spawns the bonus crowd on Awake. Each runner is a child registered in bonusCharacters and in the
 * Cinemachine target group with weight 1 and radius 4. Move fans input out to every listed runner.
 * Fallen runners remove themselves, so the list only holds the ones still standing.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class BonusCharacterController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several exist, the last one to wake is the one others reach.
    /// </summary>
    public static BonusCharacterController instance;

    public int characters = 20;
    [SerializeField] private GameObject bonusCharacterPrefab;
    public CinemachineTargetGroup targetGroup;
    public List<BonusCharacter> bonusCharacters = new List<BonusCharacter>();
    [SerializeField] private Transform[] spawnPoints;

    private void Awake()
    {
        instance = this;
        targetGroup = FindObjectOfType<CinemachineTargetGroup>();
        SpawnCharacters();
    }

    private void SpawnCharacters()
    {
        // spawnPoints needs at least `characters` entries, since spawn point i is read for runner
        // i.
        for (int i = 0; i < characters; i++)
        {
            GameObject character = Instantiate(bonusCharacterPrefab, transform);
            bonusCharacters.Add(character.GetComponent<BonusCharacter>());
            targetGroup.AddMember(character.transform, 1, 4);
            // The spawn point's local position becomes the path offset: x shifts sideways and z
            // shifts the runner ahead along the path.
            character.GetComponent<CharacterController>().offset  = spawnPoints[i].localPosition;
        }
    }

    public void Move(bool value)
    {
        foreach (BonusCharacter b in bonusCharacters)
        {
            b.Move(value);
        }
    }
    public void ChangeCameraTarget()
    {
        if (bonusCharacters.Count <= 0)
        {
            GameManager.instance.StartGameOver();
        }
        else
        {
            // Picks the middle survivor, e.g. with 5 left the camera targets index 2.
            CameraController.instance.SetTarget(bonusCharacters[bonusCharacters.Count / 2].transform);
        }
    }
}
