/*
 * Declares a concrete UIWidget subclass that adds no members.
 */
using UnityEngine;

namespace NorneFen.UI
{
    public class UIDummyWidget : UIWidget { }
}
