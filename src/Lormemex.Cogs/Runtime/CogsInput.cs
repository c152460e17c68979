/*
 * Passes input mappings, input queries and raw pointer, wheel and keyboard events to the native
 * bridge, using the context pointer taken from the runtime. Every event trigger passes
 * Entity.NoInternalId as its entity argument and casts enum arguments to uint before the call.
 */
using System;
using System.Text;

namespace Lormemex.Cogs.Runtime
{
  internal class CogsInput : IInput
  {
    /// <summary>
    /// Copied from runtime.Context at construction, so every later call uses that pointer.
    /// </summary>
    private IntPtr context;

    public CogsInput(GenericRuntime runtime)
    {
      context = runtime.Context;
    }

    public void AddActionMapping(string name, string device, string action)
    {
      Interop.Bridge.AddInputActionMapping(context, name, device, action);
    }

    public void AddAxisMapping(string name, string device, string axis, float scale = 1.0f)
    {
      Interop.Bridge.AddInputAxisMapping(context, name, device, axis, scale);
    }

    [Obsolete("GetAction is deprecated, GetInputAction is soon to be removed from the bridge.")]
    public bool GetAction(string name)
    {
      return Interop.Bridge.GetInputAction(context, name);
    }

    public float GetAxisValue(string name)
    {
      return Interop.Bridge.GetInputAxis(context, name);
    }

    public float InputTriggerPointerPress(PointerType pointerType, nuint pointerId, MouseButton button, int x, int y, double timestamp_ms)
    {
      // Pointer type and button are cast to their uint values, and the float the bridge returns is
      // passed straight back.
      return Interop.Bridge.InputTriggerPointerPress(context, Cogs.Entity.NoInternalId, (uint)pointerType, pointerId, (uint)button, x, y, timestamp_ms);
    }

    public float InputTriggerPointerRelease(PointerType pointerType, nuint pointerId, MouseButton button, int x, int y, double timestamp_ms)
    {
      return Interop.Bridge.InputTriggerPointerRelease(context, Cogs.Entity.NoInternalId, (uint)pointerType, pointerId, (uint)button, x, y, timestamp_ms);
    }

    public float InputTriggerPointerMove(PointerType pointerType, nuint pointerId, int x, int y, double timestamp_ms)
    {
      return Interop.Bridge.InputTriggerPointerMove(context, Cogs.Entity.NoInternalId, (uint)pointerType, pointerId, x, y, timestamp_ms);
    }

    public float InputTriggerMouseWheel(int deltaValue, double timestamp_ms)
    {
      return Interop.Bridge.InputTriggerMouseWheel(context, Cogs.Entity.NoInternalId, deltaValue, timestamp_ms);
    }

    public float InputTriggerKeyDown(Key key, double timestamp_ms)
    {
      return Interop.Bridge.InputTriggerKeyDown(context, Cogs.Entity.NoInternalId, (uint)key, timestamp_ms);
    }

    public float InputTriggerKeyUp(Key key, double timestamp_ms)
    {
      return Interop.Bridge.InputTriggerKeyUp(context, Cogs.Entity.NoInternalId, (uint)key, timestamp_ms);
    }

    public float InputTriggerKeyChar(char ch, double timestamp_ms)
    {
      // The char is encoded as UTF-16, those bytes are re-encoded as UTF-8, and the UTF-8 bytes
      // are then decoded with Encoding.Default; where Default is UTF-8, 'é' becomes bytes C3 A9
      // and decodes back to 'é'.
      var unicodeBytes = Encoding.Unicode.GetBytes(ch.ToString());
      var utf8Bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, unicodeBytes);

      return Interop.Bridge.InputTriggerKeyChar(context, Cogs.Entity.NoInternalId, Encoding.Default.GetString(utf8Bytes), timestamp_ms);
    }
  }
}
