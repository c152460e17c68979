using System;
using System.IO;
using Lormemex.Cogs.Math;
using System.Globalization;

namespace Lormemex.Cogs.Runtime
{
  /// <summary>
  /// Each setter stores the value and passes it to the engine at once; getters return the stored
  /// value.
  /// </summary>
  internal class CogsDebug : IDebug
  {
    private IntPtr context;
    private bool enableExecutionChecks;
    private string miniDumpPath;
    private string miniDumpName;

    public CogsDebug(IntPtr context)
    {
      this.context = context;

      // Set through the property so the engine receives it too.
      this.EnableExecutionChecks = false;

      // A MiniDumps folder under local application data, created here so it exists before the
      // engine is given the path.
      var debugDumpPath = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lormemex Digital"), "Cogs"), "MiniDumps");
      // The check only saves a call; CreateDirectory also succeeds on an existing folder and
      // creates missing parents.
      if (!Directory.Exists(debugDumpPath))
        Directory.CreateDirectory(debugDumpPath);

      this.MiniDumpPath = debugDumpPath;
      this.MiniDumpName = "Cogs.Net";
    }

    public bool EnableExecutionChecks
    {
      get { return enableExecutionChecks; }
      set
      {
        enableExecutionChecks = value;
        Interop.DebugFunctions.EnableExecutionChecks(context, value);
      }
    }

    public string MiniDumpPath
    {
      get { return miniDumpPath; }
      set
      {
        miniDumpPath = value;
        Interop.DebugFunctions.SetMiniDumpPath(context, value);
      }
    }

    public string MiniDumpName
    {
      get { return miniDumpName; }
      set 
      { 
        miniDumpName = value; 
        Interop.DebugFunctions.SetMiniDumpName(context, miniDumpName); 
      }
    }

    public void TriggerAccessViolation()
    {
      Interop.DebugFunctions.TriggerAccessViolation(context);
    }
  }

  /// <summary>
  /// The light and fog properties need Initialize to have run; until the runtime raises
  /// Initialized, their fields are null.
  /// </summary>
  internal class CogsEnvironment : IEnvironment
  {
    EntityCollection environmentCollection;
    Light headLight;
    Light fillLight;
    Light directionalLight;
    Fog fog;

    float ambientLightIntensity;
    Math.Color ambientLightColor = Math.Color.White;

    private GenericRuntime runtime;

    internal CogsEnvironment(GenericRuntime runtime)
    {
      this.runtime = runtime;
      // Initialize calls runtime.CreateEntityCollection, so it waits for the runtime's Initialized
      // event.
      runtime.Initialized += (sender, ea) => Initialize();
    }

    public void Initialize()
    {
      environmentCollection = runtime.CreateEntityCollection("Environment");

      directionalLight = environmentCollection.GetEntityWrapper<Light>("DirectionalLight", false);
      headLight = environmentCollection.GetEntityWrapper<Light>("HeadLight", false);
      fillLight = environmentCollection.GetEntityWrapper<Light>("FillLight", false);

      fog = environmentCollection.GetEntityWrapper<Fog>("Fog", false);

      // Only the directional light is switched off; the head and fill lights are left as found.
      DirectionalLightEnabled = false;
    }

    /// <summary>
    /// Provides access to the global Fog
    /// </summary>
    public Fog Fog { get { return fog; } }

    /// <summary>
    /// Enables or disables global fog 
    /// </summary>
    public bool FogEnabled { get { return fog.FogComponent.Enabled; } set { fog.FogComponent.Enabled = value; } }

    /// <summary>
    /// Sets or gets the global fog color
    /// </summary>
    public Vector4 FogColor { get { return fog.FogComponent.Color; } set { fog.FogComponent.Color = value; } }

    /// <summary>
    /// Sets or gets the global fog distance
    /// </summary>
    public float FogDistance { get { return fog.FogComponent.Distance; } set { fog.FogComponent.Distance = value; } }

    /// <summary>
    /// Sets or gets the global fog amount
    /// </summary>
    public float FogAmount { get { return fog.FogComponent.Amount; } set { fog.FogComponent.Amount = value; } }

    /// <summary>
    /// Provides access to the environment's head light.
    /// Controlls a spot light that follows the camera
    /// </summary>
    public Light HeadLight { get { return headLight; } }

    /// <summary>
    /// Enables or disables the environment's head light
    /// </summary>
    public bool HeadlightEnabled { get { return headLight.LightComponent.Enabled; } set { headLight.LightComponent.Enabled = value; } }

    /// <summary>
    /// Sets or gets environment's head light color
    /// </summary>
    public Vector4 HeadlightColor { get { return headLight.LightComponent.LightColor; } set { headLight.LightComponent.LightColor = value; } }

    /// <summary>
    /// Sets or gets environment's head light intensity 
    /// </summary>
    public float HeadlightIntensity { get { return headLight.LightComponent.Intensity; } set { headLight.LightComponent.Intensity = value; } }

    /// <summary>
    /// Sets or gets environment's head light direction 
    /// </summary>
    public Vector3 HeadlightDirection { get { return Vector3.Transform(-Vector3.UnitZ, headLight.TransformComponent.Rotation); } set { headLight.TransformComponent.Rotation = Quaternion.FromVectorRotation(-Vector3.UnitZ, value); } }

    /// <summary>
    /// Provides access to the environment's fill light.
    /// </summary>
    public Light FillLight { get { return fillLight; } }

    /// <summary>
    /// Enables or disables the environment's fill light
    /// </summary>
    public bool FillLightEnabled { get { return fillLight.LightComponent.Enabled; } set { fillLight.LightComponent.Enabled = value; } }

    /// <summary>
    /// Sets or gets environment's fill light color
    /// </summary>
    public Vector4 FillLightColor { get { return fillLight.LightComponent.LightColor; } set { fillLight.LightComponent.LightColor = value; } }

    /// <summary>
    /// Sets or gets environment's fill light intensity 
    /// </summary>
    public float FillLightIntensity { get { return fillLight.LightComponent.Intensity; } set { fillLight.LightComponent.Intensity = value; } }

    /// <summary>
    /// Sets or gets environment's fill light direction 
    /// </summary>
    public Vector3 FillLightDirection { get { return Vector3.Transform(-Vector3.UnitZ, fillLight.TransformComponent.Rotation); } set { fillLight.TransformComponent.Rotation = Quaternion.FromVectorRotation(-Vector3.UnitZ, value); } }

    /// <summary>
    /// Provides access to the environment's directional light.
    /// Controlls the main light in the scene.
    /// </summary>
    public Light DirectionalLight { get { return directionalLight; } }

    /// <summary>
    /// Enables or disables the environment's directional light
    /// </summary>
    public bool DirectionalLightEnabled { get { return directionalLight.LightComponent.Enabled; } set { directionalLight.LightComponent.Enabled = value; } }

    /// <summary>
    /// Sets or gets environment's cast shadow for directional light
    /// </summary>
    public bool DirectionalLightCastShadows { get { return directionalLight.LightComponent.CastShadows; } set { directionalLight.LightComponent.CastShadows = value; } }


    /// <summary>
    /// Sets or gets environment's directional light color
    /// </summary>
    public Vector4 DirectionalLightColor { get { return directionalLight.LightComponent.LightColor; } set { directionalLight.LightComponent.LightColor = value; } }

    /// <summary>
    /// Sets or gets environment's directional light intensity 
    /// </summary>
    public float DirectionalLightIntensity { get { return directionalLight.LightComponent.Intensity; } set { directionalLight.LightComponent.Intensity = value; } }

    /// <summary>
    /// Sets or gets environment's directional light direction 
    /// </summary>
    public Vector3 DirectionalLightDirection { get { return Vector3.Transform(-Vector3.UnitZ, directionalLight.TransformComponent.Rotation); } set { directionalLight.TransformComponent.Rotation = Quaternion.FromVectorRotation(-Vector3.UnitZ, value); } }

    /// <summary>
    /// Sets or gets environment's ambient light intensity 
    /// </summary>
    public float AmbientLightIntensity
    {
      // Returns the last value set through this property, not a value read from the engine; 0
      // until set.
      get { return ambientLightIntensity; }
      set
      {
        ambientLightIntensity = value;
        // Invariant culture keeps a dot as the decimal separator, e.g. 0.5 is sent as "0.5", not
        // "0,5".
        Interop.Bridge.SetVariable(runtime.Context, "renderer.ambientLightIntensity", value.ToString(CultureInfo.InvariantCulture.NumberFormat));
      }
    }

    /// <summary>
    /// Sets or gets environment's ambient light color
    /// </summary>
    public Vector4 AmbientLightColor
    {
      // White until set; not read back from the engine.
      get { return ambientLightColor.ToVector4(); }
      set
      {
        ambientLightColor = value.ToColor();
        var color = ambientLightColor.ToFloatArray();
        // Only red, green and blue are sent, so alpha is dropped; doubled braces are literal, e.g.
        // "{1, 0.5, 0}".
        var colorString = string.Format(CultureInfo.InvariantCulture.NumberFormat, "{{{0}, {1}, {2}}}", color[0], color[1], color[2]);
        Interop.Bridge.SetVariable(runtime.Context, "renderer.ambientLightColor", colorString);
      }
    }
  }
}
