/*
 * Exposes a context's settings as typed properties and key-based get/set methods, each reading or
 * writing a named engine variable through Bridge against the stored context handle. Every setter
 * calls runtime.TriggerUpdate right after its write, while getters only read and trigger nothing.
 * The properties are thin wrappers over these methods, so the same keys can also be reached by
 * name with any of the typed methods.
 */
using System;
using System.Runtime.InteropServices;
using Lormemex.Cogs.Interop;

namespace Lormemex.Cogs.Runtime
{
  /// <summary>
  /// Settings of a context, kept as engine variables.
  /// </summary>
  internal class CogsSettings : ISettings
  {
    /// <summary>
    /// Native context handle that every Bridge call here is made against; only the constructor
    /// assigns it.
    /// </summary>
    private IntPtr context;
    /// <summary>
    /// Runtime whose TriggerUpdate is called after each variable write.
    /// </summary>
    private GenericRuntime runtime;

    public CogsSettings(IntPtr context, GenericRuntime runtime)
    {
      this.context = context;
      this.runtime = runtime;
    }

    public bool OrderIndependentTransparency
    {
      get { return GetBoolVariable("renderer.oit.enabled"); }
      set { SetBoolVariable("renderer.oit.enabled", value); }
    }

    public OrderIndependentTransparencyMode OrderIndependentTransparencyMode
    {
      // The enum crosses to and from the engine's int variable by a plain cast, so engine values
      // must equal the enum's numeric values; an int with no matching member still casts without
      // error.
      get { return (OrderIndependentTransparencyMode)GetIntVariable("renderer.oit.mode"); }
      set { SetIntVariable("renderer.oit.mode", (int)value); }
    }

    public bool ShadowsEnabled
    {
      get { return GetBoolVariable("renderer.shadows.enabled"); }
      set { SetBoolVariable("renderer.shadows.enabled", value); }
    }

    public bool TightBounds
    {
      get { return GetBoolVariable("renderer.tightBounds"); }
      set { SetBoolVariable("renderer.tightBounds", value); }
    }

    public bool ShowGui
    {
      get { return GetBoolVariable("gui.enabled"); }
      set { SetBoolVariable("gui.enabled", value); }
    }

    public float BeersScaleCoefficient
    {
      get { return GetFloatVariable("renderer.oit.beersScaleCoefficient"); }
      set { SetFloatVariable("renderer.oit.beersScaleCoefficient", value); }
    }

    public float MinIdleRenderAmount
    {
      get { return GetFloatVariable("renderer.minIdleRenderAmount"); }
      set { SetFloatVariable("renderer.minIdleRenderAmount", value); }
    }

    [Obsolete("SetVariable is deprecated, please use SetStringVariable instead.")]
    public void SetVariable(string key, string value)
    {
      // Forwards unchanged, so this obsolete path also triggers an update.
      SetStringVariable(key, value);
    }

    public void SetStringVariable(string key, string value)
    {
      Bridge.SetVariable(context, key, value);
      // Runs after the write, so the update is triggered with the new value already stored in the
      // engine.
      runtime.TriggerUpdate();
    }

    public void SetBoolVariable(string key, bool value)
    {
      Bridge.SetBoolVariable(context, key, value);
      runtime.TriggerUpdate();
    }

    public void SetIntVariable(string key, int value)
    {
      Bridge.SetIntVariable(context, key, value);
      runtime.TriggerUpdate();
    }

    public void SetFloatVariable(string key, float value)
    {
      Bridge.SetFloatVariable(context, key, value);
      runtime.TriggerUpdate();
    }

    public void SetDoubleVariable(string key, double value)
    {
      Bridge.SetDoubleVariable(context, key, value);
      runtime.TriggerUpdate();
    }

    public string GetStringVariable(string key)
    {
      // The native pointer is read as an ANSI string; a zero pointer gives null.
      return Marshal.PtrToStringAnsi(Bridge.GetVariable(context, key));
    }

    public bool GetBoolVariable(string key)
    {
      return Bridge.GetBoolVariable(context, key);
    }

    public int GetIntVariable(string key)
    {
      return Bridge.GetIntVariable(context, key);
    }

    public float GetFloatVariable(string key)
    {
      return Bridge.GetFloatVariable(context, key);
    }

    public double GetDoubleVariable(string key)
    {
      return Bridge.GetDoubleVariable(context, key);
    }
  }
}
