/// <summary>
/// Enumerations for team membership, player input device and cannon side.
/// </summary>
public enum PlayerTeam
{
    TeamA, TeamB
}

public enum InputType
{
	XboxController, Keyboard
}

public enum CannonType
{
	Left, Right
}
