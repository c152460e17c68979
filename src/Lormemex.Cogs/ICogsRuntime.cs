/*
 * Top-level runtime contract. It hands out the scene, environment, resources, debug, settings and
 * input objects, holds a set of entity collections, and loads or writes scenes, assets and models
 * by file name.
 */
using System.Collections.Generic;
using Lormemex.Cogs.Interaction;

namespace Lormemex.Cogs
{
    public interface ICogsRuntime
    {
        event System.EventHandler<System.EventArgs> PreRender;
        event System.EventHandler<System.EventArgs> PostRender;

        IEnumerable<IEntityCollection> EntityCollections { get; }

        IScene Scene { get; }

        IEnvironment Environment { get; }

        int Width { get; }

        int Height { get; }

        IResources Resources { get; }

        IDebug Debug { get; }

        INavigationMode NavigationMode { get; set; }

        ISettings Settings { get; }

        IInput Input { get; }

        bool DisableNavigation { get; set; }

        bool EnableTouchManipulation { get; set; }

        bool EnableTouch { get; set; }

        bool DisableRepaint { get; set; }

        string LicenseText { get; }

        bool ContinuousUpdate { get; set; }

        /// <summary>
        /// Collections can be created with or without a name; adding and removing are separate
        /// calls that take the IEntityCollection interface.
        /// </summary>
        EntityCollection CreateEntityCollection(string name);

        EntityCollection CreateEntityCollection();

        void AddEntityCollection(IEntityCollection collection);

        void RemoveEntityCollection(IEntityCollection collection);

        /// <summary>
        /// The load and write methods return a bool. The asset forms take an optional parent or
        /// root Entity, null by default, and flag sets that default to None.
        /// </summary>
        bool LoadPermutations(string fileName);

        bool LoadScene(string fileName, AssetLoadFlags flags = AssetLoadFlags.None);

        bool LoadAsset(string fileName, Entity root = null, AssetLoadFlags flags = AssetLoadFlags.None);

        bool LoadAssetFromString(string contents, Entity parent = null, AssetLoadFlags flags = AssetLoadFlags.None);

        bool WriteAsset(string fileName, Entity root = null, AssetWriteFlags flags = AssetWriteFlags.None);

        bool WriteModel(string fileName, Entity root);

        void Reset();

        void TriggerUpdate();
    }
}
