using UnityEngine;

/// <summary>
/// Back-key state shared by the screens; QuitGame clears isExit when its screen starts.
/// </summary>
public class EscapeInput : MonoBehaviour
{
    public static bool isExit;
}
