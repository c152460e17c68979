/*
 * Checks resource loading end to end. It covers textures from files and raw pixels, buffers read
 * through typed views, and models, meshes, materials and instances handed to components. It also
 * covers failure and logging for missing files, and assets written, read back and parsed from
 * text. Each test instance gets its own temporary folder, created by the field initializer and
 * deleted recursively in Dispose, so files written by one test stay apart from another's. The
 * missing-file check routes the shared LogManager facade into RecordingFacade and restores it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Logging;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Resources;
using Xunit;

namespace Lormemex.Cogs.Tests
{
    public class ResourceTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("cogs").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void TexturesFromFileAndPixelsReachTheMaterial()
        {
            using var runtime = TestRuntime.Start();
            // The file is later loaded by its bare name, which works once the folder is added as a
            // search path below.
            File.WriteAllBytes(Path.Combine(folder, "bricks.png"), new byte[] { 0x89, 0x50, 0x4e, 0x47 });
            runtime.Resources.AddSearchPath(folder);
            var loaded = new List<ResourceHandle>();
            // Records each handle that ResourceLoaded reports, in order, so the checks can see
            // that the failed load is absent.
            runtime.Resources.ResourceLoaded += (sender, e) => loaded.Add(e.Resource);

            var fromFile = runtime.Resources.LoadTexture("bricks.png");
            // 2×2 pixels of R8G8B8A8 need 2*2*4 = 16 bytes. The next call offers only 3, and its
            // handle must come back unloaded.
            var fromPixels = runtime.Resources.LoadTexture(new byte[2 * 2 * 4], TextureFormat.R8G8B8A8, 2, 2);
            var tooSmall = runtime.Resources.LoadTexture(new byte[3], TextureFormat.R8G8B8A8, 2, 2);

            Assert.True(fromFile.Loaded);
            Assert.True(fromPixels.Loaded);
            Assert.False(tooSmall.Loaded);
            // Separate loads get distinct ids, and the file handle points back to the manager that
            // made it.
            Assert.NotEqual(fromFile.ResourceId, fromPixels.ResourceId);
            Assert.Same(runtime.Resources, fromFile.Resources);
            // Only the two successful loads raised ResourceLoaded, in load order. This is checked
            // before the Color load so that load is not counted.
            Assert.Equal(new ResourceHandle[] { fromFile, fromPixels }, loaded);
            // Four Color values fill a 2×2 float texture.
            Assert.True(runtime.Resources.LoadTexture(new Color[2 * 2], TextureFormat.R32G32B32A32Float, 2, 2).Loaded);

            var cube = runtime.CreateEntityCollection("Scene").CreateEntity<Cube>();
            cube.MaterialComponent.DiffuseMap = fromFile;
            cube.MaterialComponent.NormalMap = fromPixels;
            // A wrapper fetched by id through another collection must return the very same handle
            // objects.
            var proxy = runtime.CreateEntityCollection("Proxies").GetEntityWrapper<Entity>(cube.InternalId);
            Assert.Same(fromFile, cube.MaterialComponent.DiffuseMap);
            Assert.Same(fromPixels, proxy.GetComponent<MaterialComponent>().NormalMap);
            // Setting null clears the map, and it reads back as null.
            cube.MaterialComponent.DiffuseMap = null;
            Assert.Null(cube.MaterialComponent.DiffuseMap);
        }

        [Fact]
        public void BufferDataReadsBackThroughItsView()
        {
            using var runtime = TestRuntime.Start();
            var data = new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) };

            var view = runtime.Resources.LoadBuffer(data);
            // A write through the view's indexer must be visible through a second view of the same
            // buffer, while the untouched element keeps its value.
            view[0] = new Vector3(7, 8, 9);
            var again = view.AsView<Vector3>();

            Assert.True(view.Loaded);
            Assert.Equal(2, again.Count);
            Assert.Equal(new Vector3(7, 8, 9), again[0]);
            Assert.Equal(new Vector3(4, 5, 6), again[1]);
            // Index 2 lies past the two elements and throws IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => again[2]);
        }

        [Fact]
        public void ModelsMeshesAndMaterialInstancesReachTheirComponents()
        {
            using var runtime = TestRuntime.Start();
            // The model file is passed by full path, not found through a search path.
            File.WriteAllText(Path.Combine(folder, "rig.glb"), "glTF");
            var resources = runtime.Resources;
            var model = resources.LoadModel(Path.Combine(folder, "rig.glb"));
            var mesh = resources.LoadMesh();
            var material = resources.LoadMaterial<Material>();
            // Instances come from the same material through both the plain and the generic
            // overload.
            var red = resources.LoadMaterialInstance(material);
            var blue = resources.LoadMaterialInstance<MaterialInstance>(material);

            var scene = runtime.CreateEntityCollection("Scene");
            var rig = scene.CreateEntity<ModelEntity>();
            rig.ModelComponent.Model = model;
            rig.ModelComponent.MaterialInstance = red;
            var part = scene.CreateEntity<MeshPart>();
            part.MeshComponent.MeshHandle = mesh;
            part.MeshRenderComponent.Material = blue;
            // The sub-mesh component holds an array of instances, which reads back in the same
            // order.
            var subMeshes = part.Components.Create<SubMeshRenderComponent>();
            subMeshes.Materials = new[] { red, blue };

            Assert.True(model.Loaded && mesh.Loaded && material.Loaded && red.Loaded);
            Assert.Same(model, rig.ModelComponent.Model);
            Assert.Same(red, rig.ModelComponent.MaterialInstance);
            Assert.Same(mesh, part.MeshComponent.MeshHandle);
            Assert.Same(blue, part.MeshRenderComponent.Material);
            Assert.Equal(new[] { red, blue }, subMeshes.Materials);
        }

        [Fact]
        public void MissingFilesAreNotLoadedAndLogged()
        {
            var facade = new RecordingFacade();
            var previous = LogManager.LoggerFacade;
            // LogManager's facade is shared, so it is swapped here and always restored in finally.
            LogManager.LoggerFacade = facade;
            try
            {
                // The runtime is declared inside the try block, so it is disposed before the
                // facade is put back.
                using var runtime = TestRuntime.Start();
                var texture = runtime.Resources.LoadTexture(Path.Combine(folder, "missing.png"));
                // The asset and scene loads only need to report failure. The log check covers only
                // the texture's path, with the Error category.
                var asset = runtime.Resources.LoadAsset("missing.asset");

                Assert.False(texture.Loaded);
                Assert.False(asset.Loaded);
                Assert.False(runtime.LoadScene("missing.scene"));
                Assert.Contains(facade.Entries, entry => entry.Category == Category.Error && entry.Message.Contains("missing.png"));
            }
            finally
            {
                LogManager.LoggerFacade = previous;
            }
        }

        [Fact]
        public void WrittenAssetLoadsBackUnderAGroup()
        {
            using var runtime = TestRuntime.Start();
            var scene = runtime.CreateEntityCollection("Scene");
            var original = scene.CreateEntity<Group>("Rig");
            var box = new Cube { Name = "Box" };
            original.SceneComponent.Children.Add(box);
            box.TransformComponent.Position = new Vector3(1, 2, 3);
            box.MeshGeneratorComponent.Shape = ShapeType.Cone;
            var label = new Annotation { Name = "Label" };
            original.SceneComponent.Children.Add(label);
            label.FontSelectorComponent.FontName = "Arial";
            string file = Path.Combine(folder, "rig.asset");

            // The Rig group, with its Cube and Annotation children, is written to disk and then
            // loaded under a fresh group named Copy.
            Assert.True(runtime.WriteAsset(file, original));
            var copy = scene.CreateEntity<Group>("Copy");
            Assert.True(runtime.LoadAsset(file, copy));

            // The loaded Rig arrives as Copy's only direct child, yet GetChild still finds Box and
            // Label beneath it. Box is a new object that carries the saved position and shape, and
            // Label keeps its font.
            var loadedRig = copy.SceneComponent.Children.Single();
            Assert.IsType<Group>(loadedRig);
            Assert.Equal("Rig", loadedRig.Name);
            var loadedBox = copy.GetChild<Cube>("Box");
            Assert.NotSame(box, loadedBox);
            Assert.Equal(new Vector3(1, 2, 3), loadedBox.TransformComponent.Position);
            Assert.Equal(ShapeType.Cone, loadedBox.MeshGeneratorComponent.Shape);
            Assert.Equal("Arial", copy.GetChild<Annotation>("Label").FontSelectorComponent.FontName);

            // An asset resource set on an AssetComponent is instantiated under its entity.
            var asset = runtime.Resources.LoadAsset(file);
            var holder = scene.CreateEntity<Asset>("Holder");
            holder.AssetComponent.Asset = asset;
            Assert.Same(asset, holder.AssetComponent.Asset);
            Assert.NotNull(holder.GetChild<Cube>("Box"));
            // Setting the same asset again must not instantiate a second copy. Setting null
            // removes the instantiated entities.
            holder.AssetComponent.Asset = asset;
            Assert.Single(holder.FindAll<Cube>());
            holder.AssetComponent.Asset = null;
            Assert.Empty(holder.FindAll<Cube>());
        }

        [Fact]
        public void MalformedAssetTextIsRejected()
        {
            using var runtime = TestRuntime.Start();
            var group = runtime.CreateEntityCollection("Scene").CreateEntity<Group>();

            // Cut-off JSON and an entity with no template both fail. A full entry naming the Cube
            // template succeeds, and the entity found by its name is a Cube.
            Assert.False(runtime.LoadAssetFromString("{\"entities\":[{\"template\":", group));
            Assert.False(runtime.LoadAssetFromString("{\"entities\":[{\"name\":\"NoTemplate\"}]}", group));
            Assert.True(runtime.LoadAssetFromString("{\"entities\":[{\"template\":\"Cube\",\"name\":\"A\",\"components\":[],\"fields\":{},\"children\":[]}]}", group));
            Assert.IsType<Cube>(group.GetChild<Entity>("A"));
        }
    }
}
