/*
 * Loads and registers runtime resources: struct buffers, textures, assets, models, materials,
 * material instances and meshes. It also manages file search paths and raises ResourceLoaded.
 */
using System;
using Lormemex.Cogs.Resources;
using Lormemex.Cogs.Runtime;

namespace Lormemex.Cogs
{
    public interface IResources
    {
        event EventHandler<ResourceLoadedEventArgs> ResourceLoaded;

        GenericRuntime Runtime { get; }

        /// <summary>
        /// A buffer is created from a size or from an array; T must be a value type.
        /// </summary>
        BufferView<T> LoadBuffer<T>(int size) where T : struct;

        BufferView<T> LoadBuffer<T>(T[] data) where T : struct;

        Texture LoadTexture(string fileName, TextureLoadFlags flags = TextureLoadFlags.None);

        /// <summary>
        /// Raw overloads take pixels as a managed Array or an IntPtr, with format, width, height
        /// and a stride that defaults to 0. Forms that start with a Texture, and the void file
        /// form, load into an existing handle.
        /// </summary>
        Texture LoadTexture(Array data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None);

        Texture LoadTexture(Texture texture, Array data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None);

        Texture LoadTexture(IntPtr data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None);

        Texture LoadTexture(Texture texture, IntPtr data, TextureFormat format, int width, int height, int stride = 0, TextureLoadFlags flags = TextureLoadFlags.None);

        void LoadTexture(Texture handle, string fileName, TextureLoadFlags flags = TextureLoadFlags.None);

        Resources.Asset LoadAsset(string fileName, AssetLoadFlags flags = AssetLoadFlags.None);

        Model LoadModel(string fileName, ModelLoadFlags flags = ModelLoadFlags.None);

        void LoadModel(Model handle, string fileName, ModelLoadFlags flags = ModelLoadFlags.None);

        void AddFileSearchPath(string path);

        void PurgeResource(string path);

        void AddSearchPath(string path);

        Material LoadMaterial(string path);

        /// <summary>
        /// The generic loaders need a parameterless constructor; the instance loader's material
        /// defaults to null.
        /// </summary>
        T LoadMaterial<T>() where T : Material, new();

        MaterialInstance LoadMaterialInstance(MaterialHandle material);

        T LoadMaterialInstance<T>(MaterialHandle material = null) where T : MaterialInstance, new();

        Mesh LoadMesh();

        void RegisterResource(string key, string value);
    }
}
