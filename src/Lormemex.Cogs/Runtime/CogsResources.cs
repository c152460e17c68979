/*
 * Loads resources into the engine through the native context pointer and wraps each returned id in
 * a handle. Every loader funnels through Register, which stores the owner and id on the handle and
 * marks it loaded only when the id is not NoResourceId. For a loaded handle, Register records it
 * by id, raises ResourceLoaded and asks the runtime for an update. Overloads that take an existing
 * Texture or Model reuse that handle object and pass the engine its current id when it is loaded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Runtime
{
  /// <summary>
  /// The resources of a context: textures, buffers, meshes, models, materials and assets held by the engine.
  /// </summary>
  /// <remarks>
  /// A load that fails (a file that cannot be found, data that does not match its format) returns a
  /// handle that is not <see cref="ResourceHandle.Loaded"/>; the engine logs the reason.
  /// </remarks>
  internal class CogsResources : IResources, IDisposable
  {
    private IntPtr context;
    /// <summary>
    /// Maps engine ids to handles for GetResource. Only loaded handles are added, and a later
    /// handle with the same id replaces the earlier one.
    /// </summary>
    private Dictionary<int, ResourceHandle> resourcesById = new Dictionary<int, ResourceHandle>();

    public CogsResources(IntPtr context, GenericRuntime runtime)
    {
      this.context = context;
      Runtime = runtime;
    }

    public event EventHandler<ResourceLoadedEventArgs> ResourceLoaded;

    public GenericRuntime Runtime { get; }

    /// <summary>
    /// Gets or sets the generation of the resources; it grows each time the context is reset.
    /// </summary>
    public int Generation { get; set; }

    /// <summary>
    /// Gets the handle of a resource by its engine id, or null.
    /// </summary>
    internal ResourceHandle GetResource(int id)
    {
      // TryGetValue leaves null when the id is unknown.
      resourcesById.TryGetValue(id, out var resource);
      return resource;
    }

    public void Dispose()
    {
      // Only forgets the id map; handles keep their ids and Loaded flags.
      resourcesById.Clear();
    }

    private T Register<T>(T handle, int id) where T : ResourceHandle
    {
      handle.Resources = this;
      handle.ResourceId = id;
      // A failed reload also clears Loaded on a handle that was loaded before.
      handle.Loaded = id != FieldSetter.NoResourceId;
      if (handle.Loaded)
      {
        resourcesById[id] = handle;
        ResourceLoaded?.Invoke(this, new ResourceLoadedEventArgs(handle));
        Runtime.TriggerUpdate();
      }
      return handle;
    }

    public BufferView<T> LoadBuffer<T>(int size) where T : struct
    {
      // The size is an element count, but the engine gets bytes, so 100 Vector3 elements request
      // 1200 bytes.
      int id = ResourceFunctions.LoadBuffer(context, size * Marshal.SizeOf<T>());
      var view = new BufferView<T>();
      view.Data = ResourceFunctions.GetBufferData(context, id);
      view.Mapped = view.Data != IntPtr.Zero;
      // An unmapped view gets size 0, so Count is 0 and every indexer access throws.
      view.Size = view.Mapped ? size * Marshal.SizeOf<T>() : 0;
      return Register(view, id);
    }

    public BufferView<T> LoadBuffer<T>(T[] data) where T : struct
    {
      // Copies element by element through the indexer. With an unmapped view, the first write
      // throws IndexOutOfRangeException after the handle has already been registered.
      var view = LoadBuffer<T>(data.Length);
      for (int index = 0; index < data.Length; index++)
      {
        view[index] = data[index];
      }
      return view;
    }

    public Texture LoadTexture(string fileName, TextureLoadFlags flags = TextureLoadFlags.None)
    {
      var texture = new Texture();
      LoadTexture(texture, fileName, flags);
      return texture;
    }

    public void LoadTexture(Texture handle, string fileName, TextureLoadFlags flags = TextureLoadFlags.None)
    {
      Register(handle, ResourceFunctions.LoadTexture(context, handle.Loaded ? handle.ResourceId : FieldSetter.NoResourceId, fileName, (int)flags));
    }

    public Texture LoadTexture(Array data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None)
    {
      return LoadTexture(new Texture(), data, format, width, height, stride, flags);
    }

    public Texture LoadTexture(Texture texture, Array data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None)
    {
      // Pinning keeps the garbage collector from moving the array while the engine reads its
      // address. The finally block unpins even when the load throws.
      var pin = GCHandle.Alloc(data, GCHandleType.Pinned);
      try
      {
        // The byte count is element size times length, so a float[12] gives 4 * 12 = 48.
        return LoadTexture(texture, pin.AddrOfPinnedObject(), Marshal.SizeOf(data.GetType().GetElementType()) * data.Length, format, width, height, stride, flags);
      }
      finally
      {
        pin.Free();
      }
    }

    public Texture LoadTexture(IntPtr data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None)
    {
      return LoadTexture(new Texture(), data, format, width, height, stride, flags);
    }

    public Texture LoadTexture(Texture texture, IntPtr data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None)
    {
      // A raw pointer carries no length, so -1 is passed as the byte count.
      return LoadTexture(texture, data, -1, format, width, height, stride, flags);
    }

    private Texture LoadTexture(Texture texture, IntPtr data, int size, TextureFormat format, int width, int height, int stride, TextureLoadFlags flags)
    {
      int existing = texture.Loaded ? texture.ResourceId : FieldSetter.NoResourceId;
      return Register(texture, ResourceFunctions.LoadTextureData(context, existing, data, size, (int)format, width, height, stride, (int)flags));
    }

    public Resources.Asset LoadAsset(string fileName, AssetLoadFlags flags = AssetLoadFlags.None)
    {
      // Assets have no reload overload; each call registers a new handle.
      return Register(new Resources.Asset(), ResourceFunctions.LoadAsset(context, fileName, (int)flags));
    }

    public Model LoadModel(string fileName, ModelLoadFlags flags = ModelLoadFlags.None)
    {
      var model = new Model();
      LoadModel(model, fileName, flags);
      return model;
    }

    public void LoadModel(Model handle, string fileName, ModelLoadFlags flags = ModelLoadFlags.None)
    {
      Register(handle, ResourceFunctions.LoadModel(context, handle.Loaded ? handle.ResourceId : FieldSetter.NoResourceId, fileName, (int)flags));
    }

    public void AddFileSearchPath(string path)
    {
      ResourceFunctions.AddSearchPath(context, path);
    }

    public void PurgeResource(string path)
    {
      ResourceFunctions.PurgeResource(context, path);
    }

    /// <summary>
    /// Makes the same native call as AddFileSearchPath.
    /// </summary>
    public void AddSearchPath(string path)
    {
      ResourceFunctions.AddSearchPath(context, path);
    }

    public Material LoadMaterial(string path)
    {
      return Register(new Material(), ResourceFunctions.LoadMaterial(context, path));
    }

    public T LoadMaterial<T>() where T : Material, new()
    {
      // The engine is asked for a material by the type's short name, without its namespace.
      return Register(new T(), ResourceFunctions.CreateMaterial(context, typeof(T).Name));
    }

    public MaterialInstance LoadMaterialInstance(MaterialHandle material)
    {
      return LoadMaterialInstance<MaterialInstance>(material);
    }

    public T LoadMaterialInstance<T>(MaterialHandle material = null) where T : MaterialInstance, new()
    {
      // When no material is given, NoResourceId is passed instead of an id.
      return Register(new T(), ResourceFunctions.LoadMaterialInstance(context, material?.ResourceId ?? FieldSetter.NoResourceId));
    }

    public Mesh LoadMesh()
    {
      return Register(new Mesh(), ResourceFunctions.LoadMesh(context));
    }

    public void RegisterResource(string key, string value)
    {
      ResourceFunctions.RegisterResource(context, key, value);
    }
  }
}
