// Stands in for NGUI's UIRoot: marks the root object of the UI hierarchy.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
