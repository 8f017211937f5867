/*
 * One member of the bonus-level crowd: it forwards move/stop input to its CharacterController.
 * When it touches an obstacle it falls, drops out of the shared list and camera group, and ends
 * the game once no members remain.
 */
using UnityEngine;

public class BonusCharacter : MonoBehaviour
{
    private CharacterController characterController;

    private bool invulnerability;

    private SkinnedMeshRenderer meshRenderer;

    private void Awake()
    {
        characterController = GetComponent<CharacterController>();
        meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
    }

    public void Move(bool value)
    {
        // Outside Gameplay every call stops the runner, whatever the value.
        if (GameManager.instance.gameState == GameManager.GameState.Gameplay)
        {
            if (value)
            {
                characterController.Move();
            }
            else
            {
                characterController.Stop();
            }
        }
        else
        {
            characterController.Stop();
        }
    }

    private void OnTriggerEnter(Collider other)

    {
        if (other.tag == "Obstacle" && !invulnerability)
        {
            characterController.Fall();
            // Removal happens before the count check, so the member whose fall empties the list is
            // the one that starts game over.
            BonusCharacterController.instance.bonusCharacters.Remove(this);
            BonusCharacterController.instance.targetGroup.RemoveMember(transform);

            if (BonusCharacterController.instance.bonusCharacters.Count <= 0)
            {
                GameManager.instance.StartGameOver();
            }
        }
    }
}
