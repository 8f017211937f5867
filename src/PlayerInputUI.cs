using UnityEngine;

public class PlayerInputUI : MonoBehaviour
{
    private PlayerInput playerInput;
    private BonusCharacterController bonusController;

    public void Move(bool value)

    {

        // Any level type other than Race sends input to the bonus crowd. Each target
        // is looked up once and cached.
        if (GameManager.instance.levelType == GameManager.LevelType.Race)
        {
            if (playerInput == null)
            {
                playerInput = FindObjectOfType<PlayerInput>();
            }

            playerInput.Move(value);
        }
        else
        {
            if (bonusController == null)
            {
                bonusController = FindObjectOfType<BonusCharacterController>();
            }

            bonusController.Move(value);
        }
    }
}
