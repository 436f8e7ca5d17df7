using UnityEngine;

/// <summary>
/// freeze_players holds the opponent still. The game code that sets it is not in these files.
/// </summary>
public class Puck : MonoBehaviour
{
    public static bool freeze_players;
}
