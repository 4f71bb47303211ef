// Stands in for NGUI's UICamera: the component whose enabled flag lets a UI take input.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
