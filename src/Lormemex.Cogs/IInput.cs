/*
 * Maps and injects input. Named actions and axes are bound to a device and a device-side name,
 * axes carry a scale that defaults to 1, and GetAxisValue reads an axis back by its mapped name.
 * The InputTrigger methods push pointer, wheel and keyboard events in, each with a millisecond
 * timestamp, and each returns a float.
 */
using System;
namespace Lormemex.Cogs
{
    public interface IInput
    {
        void AddActionMapping(string name, string device, string action);

        [Obsolete("GetAction is deprecated, GetInputAction is soon to be removed from the bridge.")]
        bool GetAction(string name); // deprecated and soon to be removed from the bridge.

        void AddAxisMapping(string name, string device, string axis, float scale = 1.0f);

        float GetAxisValue(string name);

        //// System methods for sending in events
        float InputTriggerPointerPress(PointerType pointerType, UIntPtr pointerId, MouseButton button, int x, int y, double timestamp_ms);

        float InputTriggerPointerRelease(PointerType pointerType, UIntPtr pointerId, MouseButton button, int x, int y, double timestamp_ms);

        /// <summary>
        /// Pointer moves carry no button, unlike press and release.
        /// </summary>
        float InputTriggerPointerMove(PointerType pointerType, UIntPtr pointerId, int x, int y, double timestamp_ms);

        float InputTriggerMouseWheel(int deltaValue, double timestamp_ms);

        float InputTriggerKeyDown(Key key, double timestamp_ms);

        float InputTriggerKeyUp(Key key, double timestamp_ms);

        float InputTriggerKeyChar(char ch, double timestamp_ms);
    }
}
