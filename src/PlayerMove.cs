/// <summary>
/// Control states passed to CharacterController.SwitchControll; only 1 gives control.
/// </summary>
public class PlayerMove
{
    public enum PlayerControllType
    {
        None
    }
}
