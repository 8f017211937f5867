/*
 * A trigger volume that reacts to each CharacterController only the first time it enters. A Jump
 * trigger calls Move, switches the character to the None control type and plays one of five random
 * jump animations. A Ladder trigger sets the On Ladder animation flag and a speed limit, clearing
 * the flag on an exit trigger and setting it on an entry trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionTrigger : MonoBehaviour
{
    public enum TriggerType
    {
        Jump,
        Ladder
    };

    public TriggerType triggerType;

    public bool isExit;

    private List<CharacterController> pastCharacters = new List<CharacterController>();

    void OnTriggerEnter(Collider other)
    {
        CharacterController character = other.GetComponent<CharacterController>();

        // A collider without the component gives null, which is recorded like any other entry, so
        // only the first such entry reaches the null check below.
        if (pastCharacters.Contains(character))
            return;

        pastCharacters.Add(character);

        if (character != null)
        {
            switch (triggerType)
            {
                case TriggerType.Jump:
                    character.Move();
                    character.SwitchControll((int)PlayerMove.PlayerControllType.None);
                    // The int overload excludes the upper bound, so Jump ID is 0 to 4.
                    int rand = Random.Range(0, 5);
                    character.anim.SetInteger("Jump ID", rand);
                    character.anim.SetTrigger("Jump");
                    break;
                case TriggerType.Ladder:
                    if (isExit)
                    {
                        character.anim.SetBool("On Ladder", false);
                        // An exit trigger restores the factor to 1, and an entry trigger uses 0.4.
                        character.SpeedLimit(1f);
                    }
                    else
                    {
                        character.anim.SetBool("On Ladder", true);
                        character.SpeedLimit(0.4f);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
