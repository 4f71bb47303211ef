/*
 * Forwards a chosen input event to another object by message name. Each handler checks the trigger
 * setting and calls ThrowEvent, which waits delay seconds in a coroutine and then sends
 * eventHandler to eventReceiver with eventArgument. Only one trigger kind is set, so only one
 * event family fires.
 */
using System.Collections;
using UnityEngine;

namespace NorneFen.UI
{
    public class UIEventTweener : MonoBehaviour
    {
        public AnimationOrTween.Trigger trigger;
        public GameObject eventReceiver;
        public string eventHandler;
        public GameObject eventArgument;
        /// <summary>
        /// Wait in seconds between the matching event and the message.
        /// </summary>
        public float delay;

        void ThrowEvent()
        {
            StartCoroutine(_ThrowEvent());
        }

        IEnumerator _ThrowEvent()
        {
            yield return new WaitForSeconds(delay);
            // SendMessage calls every method with that name on the receiver's components, passing
            // eventArgument as the one parameter.
            eventReceiver.SendMessage(eventHandler, eventArgument);
        }

        void OnHover(bool isOver)
        {
            if (enabled) {
                // The plain trigger fires on both states; the True and False variants fire only on
                // the matching state, e.g. OnHoverFalse only when the pointer leaves.
                if (trigger == AnimationOrTween.Trigger.OnHover ||
                    (trigger == AnimationOrTween.Trigger.OnHoverTrue && isOver) ||
                    (trigger == AnimationOrTween.Trigger.OnHoverFalse && !isOver)) {
                    ThrowEvent();
                }
            }
        }

        void OnPress(bool isPressed)
        {
            if (enabled) {
                if (trigger == AnimationOrTween.Trigger.OnPress ||
                    (trigger == AnimationOrTween.Trigger.OnPressTrue && isPressed) ||
                    (trigger == AnimationOrTween.Trigger.OnPressFalse && !isPressed)) {
                    ThrowEvent();
                }
            }
        }
        void OnClick()
        {
            // Unity delivers messages to disabled components too, so the enabled check is what
            // stops a disabled one from firing.
            if (enabled && trigger == AnimationOrTween.Trigger.OnClick) {
                ThrowEvent();
            }
        }

        void OnDoubleClick()
        {
            if (enabled && trigger == AnimationOrTween.Trigger.OnDoubleClick) {
                ThrowEvent();
            }
        }

        void OnSelect(bool isSelected)
        {
            if (enabled) {
                if (trigger == AnimationOrTween.Trigger.OnSelect ||
                    (trigger == AnimationOrTween.Trigger.OnSelectTrue && isSelected) ||
                    (trigger == AnimationOrTween.Trigger.OnSelectFalse && !isSelected)) {
                    ThrowEvent();
                }
            }
        }

        void OnActivate(bool isActive)
        {
            if (enabled) {
                if (trigger == AnimationOrTween.Trigger.OnActivate ||
                    (trigger == AnimationOrTween.Trigger.OnActivateTrue && isActive) ||
                    (trigger == AnimationOrTween.Trigger.OnActivateFalse && !isActive)) {
                    ThrowEvent();
                }
            }
        }
    }
}
