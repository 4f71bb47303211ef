using UnityEngine;
using System;
using System.Collections.Generic;

namespace NorneFen.UI
{
    /// <summary>
    /// The camera the player drags to scroll a grid. Reports presses (NGUI's OnPress message) to its listeners.
    /// </summary>
    public class UIDragCamera : MonoBehaviour
    {
        public List<Action<bool>> onPress = new List<Action<bool>>();
        public bool ignoreInput;

        public bool isPressed { get; private set; }

        void OnPress(bool pressed)
        {
            if (ignoreInput)
                return;
            isPressed = pressed;
            onPress.Invoke(pressed);
        }
    }
}
