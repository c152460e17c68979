using System;
using System.Collections.Generic;
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Runtime
{
  /// <summary>
  /// The resources of a context: textures, buffers, meshes, models, materials and assets held by the engine.
  /// </summary>
  internal class CogsResources : IResources, IDisposable
  {
    private IntPtr context;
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
      resourcesById.TryGetValue(id, out var resource);
      return resource;
    }

    public void Dispose()
    {
      resourcesById.Clear();
    }

    public BufferView<T> LoadBuffer<T>(int size) where T : struct { throw new NotImplementedException(); }

    public BufferView<T> LoadBuffer<T>(T[] data) where T : struct { throw new NotImplementedException(); }

    public Texture LoadTexture(string fileName, TextureLoadFlags flags = TextureLoadFlags.None) { throw new NotImplementedException(); }

    public Texture LoadTexture(Array data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None) { throw new NotImplementedException(); }

    public Texture LoadTexture(Texture texture, Array data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None) { throw new NotImplementedException(); }

    public Texture LoadTexture(IntPtr data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None) { throw new NotImplementedException(); }

    public Texture LoadTexture(Texture texture, IntPtr data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None) { throw new NotImplementedException(); }

    public void LoadTexture(Texture handle, string fileName, TextureLoadFlags flags = TextureLoadFlags.None) { throw new NotImplementedException(); }

    public Resources.Asset LoadAsset(string fileName, AssetLoadFlags flags = AssetLoadFlags.None) { throw new NotImplementedException(); }

    public Model LoadModel(string fileName, ModelLoadFlags flags = ModelLoadFlags.None) { throw new NotImplementedException(); }

    public void LoadModel(Model handle, string fileName, ModelLoadFlags flags = ModelLoadFlags.None) { throw new NotImplementedException(); }

    public void AddFileSearchPath(string path) { throw new NotImplementedException(); }

    public void PurgeResource(string path) { throw new NotImplementedException(); }

    public void AddSearchPath(string path) { throw new NotImplementedException(); }

    public Material LoadMaterial(string path) { throw new NotImplementedException(); }

    public T LoadMaterial<T>() where T : Material, new() { throw new NotImplementedException(); }

    public MaterialInstance LoadMaterialInstance(MaterialHandle material) { throw new NotImplementedException(); }

    public T LoadMaterialInstance<T>(MaterialHandle material = null) where T : MaterialInstance, new() { throw new NotImplementedException(); }

    public Mesh LoadMesh() { throw new NotImplementedException(); }

    public void RegisterResource(string key, string value) { throw new NotImplementedException(); }
  }
}
