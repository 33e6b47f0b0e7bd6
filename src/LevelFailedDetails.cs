/// <summary>
/// Why a level was lost: the player died, or time ran out.
/// </summary>
public enum LevelFailedDetails
{
    PlayerDied, TimeUp
}
