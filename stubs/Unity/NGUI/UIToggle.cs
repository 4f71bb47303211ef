// Stands in for NGUI's UIToggle (check box): holds its checked state.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public bool value;
}
