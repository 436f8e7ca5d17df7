using UnityEngine;

/// <summary>
/// Flags that the other scripts read and clear. The game code that sets them is not in these files.
/// </summary>
public class Set_Position : MonoBehaviour
{
    public static bool IsShoot;
    public static bool freeze_opp;
    public static bool puckinside;
    public static bool Goalflag;
    public static bool supershot_flag;
}
