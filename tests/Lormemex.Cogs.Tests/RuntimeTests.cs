/*
 * Checks the runtime's bridge to the engine. It covers field read-back across many component
 * kinds, hierarchies kept in step with the engine, and entities destroyed and recreated as they
 * leave and rejoin collections. It also covers environment lights and fog, typed settings, input
 * mappings, world transforms, Reset, the components type converter, and misuse that must throw.
 * Most tests start with TestRuntime.Start and dispose through a using declaration; one builds the
 * runtime itself so it can hook Initialized before InitializeContext. Engine state is queried
 * through Interop.Bridge by entity name, where NoInternalId marks an entity the engine no longer
 * holds.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Runtime;
using Xunit;

namespace Lormemex.Cogs.Tests
{
    public class RuntimeTests
    {
        [Fact]
        public void FieldsOfEachKindReadBackFromTheEngine()
        {
            using var runtime = TestRuntime.Start();
            var scene = runtime.CreateEntityCollection("Scene");
            var cube = scene.CreateEntity<Cube>("Cube");
            var trajectory = scene.CreateEntity<Trajectory>("Well");
            var bit = scene.CreateEntity<DrillBit>("Bit");
            var label = scene.CreateEntity<Annotation>("Label");
            var light = scene.CreateEntity<Light>("Lamp");

            var rotation = Quaternion.FromVectorRotation(new Vector3(1, 0, 0), new Vector3(0, 1, 0));
            // Only M42 differs from identity, so reading back 7 in that one entry shows the whole
            // matrix assignment took effect.
            var matrix = Matrix4.Identity;
            matrix.M42 = 7;
            cube.TransformComponent.Position = new Vector3(1, 2, 3);
            cube.TransformComponent.Rotation = rotation;
            cube.TransformComponent.Transform = matrix;
            // Coordinates take a Vector3d and are compared for exact equality on read-back.
            cube.TransformComponent.Coordinates = new Vector3d(1e7, 2e7, 3);
            cube.MeshGeneratorComponent.Shape = ShapeType.Sphere;
            cube.MaterialComponent.DiffuseColor = new Vector4(1, 0.5f, 0.25f, 1);
            light.LightComponent.Intensity = 0.75f;
            light.LightComponent.Cameras = new Entity[] { runtime.Scene.Camera };
            label.FontSelectorComponent.FontName = "Consolas";
            label.TextComponent.Texts = new[] { "a", "b" };
            trajectory.TrajectoryComponent.Positions = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, -100) };
            // Indexes pair with Positions: index 0 sits at depth 0 and index 100 at -100.
            // GetPositionAt(50) below is therefore expected halfway, at (0,0,-50).
            trajectory.TrajectoryComponent.Indexes = new[] { 0f, 100f };
            bit.TrajectoryAlignedComponent.Trajectory = trajectory;

            // The entity is looked up by its engine id and cast to Cube, so the lookup must return
            // a Cube wrapper.
            var readBack = (Cube)runtime.GetEntityFromId(cube.InternalId);
            Assert.Equal(3, readBack.TransformComponent.Position.Z);
            Assert.Equal(rotation, readBack.TransformComponent.Rotation);
            Assert.Equal(7, readBack.TransformComponent.Transform.M42);
            Assert.Equal(new Vector3d(1e7, 2e7, 3), readBack.TransformComponent.Coordinates);
            // Scale and Visible were never set, so these lines check their defaults of (1,1,1) and
            // true.
            Assert.Equal(new Vector3(1, 1, 1), readBack.TransformComponent.Scale);
            Assert.True(readBack.SceneComponent.Visible);
            Assert.Equal(ShapeType.Sphere, readBack.MeshGeneratorComponent.Shape);
            Assert.Equal(0.5f, readBack.MaterialComponent.DiffuseColor.Y);
            Assert.Equal(0.75f, light.LightComponent.Intensity);
            Assert.Same(runtime.Scene.Camera, light.LightComponent.Cameras.Single());
            Assert.Equal("Consolas", label.FontSelectorComponent.FontName);
            Assert.Equal(new[] { "a", "b" }, label.TextComponent.Texts);
            Assert.Equal(-100, trajectory.TrajectoryComponent.Positions[1].Z);
            Assert.Equal(new Vector3(0, 0, -50), trajectory.TrajectoryComponent.GetPositionAt(50));
            Assert.Same(trajectory, bit.TrajectoryAlignedComponent.Trajectory);
        }

        [Fact]
        public void ChildrenAreParentedInTheEngineAndFoundByName()
        {
            using var runtime = TestRuntime.Start();
            var scene = runtime.CreateEntityCollection("Scene");
            var group = scene.CreateEntity<Group>("Group");
            var sphere = new Sphere { Name = "Ball" };
            var cube = new Cube { Name = "Box" };
            group.SceneComponent.Children.Add(sphere);
            sphere.SceneComponent.Children.Add(cube);

            // GetChild and Find reach the grandchild. FindAll lists descendants parent first,
            // sphere then cube, and a new entity with no children finds nothing.
            Assert.Same(sphere, group.GetChild<Sphere>("Ball"));
            Assert.Same(cube, group.GetChild<Cube>("Box"));
            Assert.Same(cube, group.Find<Cube>());
            Assert.Equal(new Entity[] { sphere, cube }, group.FindAll<Entity>());
            Assert.Empty(new Entity().FindAll<Entity>());
            Assert.Same(group, cube.Parent.Parent);

            // A second wrapper by name is a proxy of the same engine entity.
            var proxies = runtime.CreateEntityCollection("Proxies");
            // Asking another collection by name for Box returns the existing wrapper itself. The
            // engine's own HeadLight comes back typed as Light.
            var wrapped = proxies.GetEntityWrapper<Entity>("Box");
            Assert.Same(cube, wrapped);
            var light = proxies.GetEntityWrapper<Entity>("HeadLight");
            Assert.IsType<Light>(light);

            // Removing the sphere takes its subtree out of the engine: the cube's id resets, and
            // the engine no longer knows Box.
            group.SceneComponent.Children.Remove(sphere);
            Assert.Null(group.GetChild<Sphere>("Ball"));
            Assert.Equal(Entity.NoInternalId, cube.InternalId);
            Assert.Equal(Entity.NoInternalId, Interop.Bridge.GetEntityId(runtime.Context, "Box"));

            // A child that the engine made is destroyed by its removal too.
            Assert.True(runtime.LoadAssetFromString("{\"entities\":[{\"template\":\"Cube\",\"name\":\"Made\",\"components\":[],\"fields\":{},\"children\":[]}]}", group));
            group.SceneComponent.Children.Remove(group.GetChild<Cube>("Made"));
            Assert.Equal(Entity.NoInternalId, Interop.Bridge.GetEntityId(runtime.Context, "Made"));

            // A scene component taken off its entity no longer reaches the engine.
            var groupChildren = group.SceneComponent.Children;
            // The collection is kept from before the removal, so the Add below goes to a detached
            // collection, and Loose then has no engine id.
            group.Components.Remove(group.SceneComponent);
            groupChildren.Add(new Cube { Name = "Loose" });
            Assert.Equal(Entity.NoInternalId, Interop.Bridge.GetEntityId(runtime.Context, "Loose"));
        }

        [Fact]
        public void RemovingAnEntityDestroysItInTheEngine()
        {
            using var runtime = TestRuntime.Start();
            var scene = runtime.CreateEntityCollection("Scene");
            var cube = scene.CreateEntity<Cube>("Doomed");
            // The id is kept here because the wrapper's own InternalId resets on removal.
            var id = cube.InternalId;
            Assert.Equal(id, Interop.Bridge.GetEntityId(runtime.Context, "Doomed"));

            scene.Remove(cube);

            Assert.Equal(Entity.NoInternalId, Interop.Bridge.GetEntityId(runtime.Context, "Doomed"));
            Assert.Null(runtime.GetEntityFromId(id));
            Assert.Equal(Entity.NoInternalId, cube.InternalId);
            // A position set on the removed wrapper still reads back unchanged.
            cube.TransformComponent.Position = new Vector3(1, 2, 3);
            Assert.Equal(new Vector3(1, 2, 3), cube.TransformComponent.Position);

            // Added again, it is created anew and parents new children.
            scene.Add(cube);
            var child = new Sphere();
            cube.SceneComponent.Children.Add(child);
            // The child's engine parent must be the cube's new id, not the one read before
            // removal.
            Assert.Equal(cube.InternalId, Interop.Bridge.GetEntityParent(runtime.Context, child.InternalId));

            // A parent added again, and a child put back, get their children in the engine again.
            var twig = new Cube { Name = "Twig" };
            child.SceneComponent.Children.Add(twig);
            // Parenting after each re-add is checked by asking the bridge for parent ids, first
            // for the child and then for Twig found by name.
            scene.Remove(cube);
            scene.Add(cube);
            Assert.Equal(cube.InternalId, Interop.Bridge.GetEntityParent(runtime.Context, child.InternalId));
            cube.SceneComponent.Children.Remove(child);
            cube.SceneComponent.Children.Add(child);
            Assert.Equal(child.InternalId, Interop.Bridge.GetEntityParent(runtime.Context, Interop.Bridge.GetEntityId(runtime.Context, "Twig")));
        }

        [Fact]
        public void StartedRuntimeResizesAndItsEnvironmentControlsTheEnginesLightsAndFog()
        {
            // A caller's handler on Initialized finds the scene and the environment ready.
            using var runtime = new TestRuntime();
            Camera camera = null;
            // The handler's headlight intensity of 0.25 is later read off the engine's HeadLight
            // entity through a proxy.
            runtime.Initialized += (sender, e) =>
            {
                camera = runtime.Scene.Camera;
                runtime.Environment.HeadlightIntensity = 0.25f;
            };
            // The context is created at 800 by 600, and the Initialized handler must have run by
            // the time this call returns.
            runtime.InitializeContext(IntPtr.Zero, 800, 600);
            Assert.NotNull(camera);
            var environment = runtime.Environment;

            ResizeEventArgs resized = null;
            runtime.Resized += (sender, e) => resized = e;
            // Resize raises Resized with the new size and updates Height.
            runtime.Resize(1024, 768);
            Assert.Equal(1024, resized.Width);
            Assert.Equal(768, runtime.Height);

            // The directional light starts disabled.
            Assert.False(environment.DirectionalLightEnabled);
            environment.FillLightColor = new Vector4(0, 1, 0, 1);
            environment.DirectionalLightDirection = new Vector3(0, 0, -1);
            environment.FillLightDirection = new Vector3(1, 0, 0);
            environment.FogEnabled = true;
            environment.FogDistance = 500;
            environment.AmbientLightColor = new Vector4(1, 0, 0, 1);

            var proxies = runtime.CreateEntityCollection("Proxies");
            var headLight = proxies.GetEntityWrapper<Light>("HeadLight");
            Assert.Equal(0.25f, headLight.LightComponent.Intensity);
            Assert.Equal(1, environment.FillLightColor.Y);
            // Directions are compared to five decimals rather than exactly.
            var fill = environment.FillLightDirection;
            Assert.Equal(1, fill.X, 5);
            Assert.Equal(0, fill.Z, 5);
            Assert.Equal(-1, environment.DirectionalLightDirection.Z, 5);
            Assert.True(environment.FogEnabled);
            Assert.Equal(500, environment.FogDistance);
            // The ambient color reaches the renderer.ambientLightColor settings variable as three
            // components, so the alpha of 1 does not appear in the string.
            Assert.Equal("{1, 0, 0}", runtime.Settings.GetStringVariable("renderer.ambientLightColor"));
        }

        [Fact]
        public void SettingsVariablesOfEachTypeRoundTrip()
        {
            using var runtime = TestRuntime.Start();
            var settings = runtime.Settings;
            settings.SetStringVariable("test.string", "value");
            settings.SetBoolVariable("test.bool", true);
            settings.SetIntVariable("test.int", -42);
            settings.SetFloatVariable("test.float", 1.5f);
            settings.SetDoubleVariable("test.double", 1e-9);
            // The typed properties read back the same way as the named variables.
            settings.ShadowsEnabled = true;
            settings.OrderIndependentTransparencyMode = OrderIndependentTransparencyMode.HighQuality;

            Assert.Equal("value", settings.GetStringVariable("test.string"));
            Assert.True(settings.GetBoolVariable("test.bool"));
            Assert.Equal(-42, settings.GetIntVariable("test.int"));
            Assert.Equal(1.5f, settings.GetFloatVariable("test.float"));
            Assert.Equal(1e-9, settings.GetDoubleVariable("test.double"));
            Assert.True(settings.ShadowsEnabled);
            Assert.Equal(OrderIndependentTransparencyMode.HighQuality, settings.OrderIndependentTransparencyMode);
            // A name that was never set reads as false rather than throwing.
            Assert.False(settings.GetBoolVariable("test.unset"));
        }

        [Fact]
        public void MappedAxisFollowsTheKey()
        {
            using var runtime = TestRuntime.Start();
            var input = runtime.Input;
            // Forward sums the scales of the pressed keys: W alone gives 2, W with S gives 2 +
            // (-1) = 1, and no keys give 0.
            input.AddAxisMapping("Forward", "Keyboard", "W", 2.0f);
            input.AddAxisMapping("Forward", "Keyboard", "S", -1.0f);
            input.AddActionMapping("Select", "Mouse", "LeftButton");

            Assert.Equal(0, input.GetAxisValue("Forward"));
            input.InputTriggerKeyDown(Key.W, 0);
            Assert.Equal(2, input.GetAxisValue("Forward"));
            input.InputTriggerKeyDown(Key.S, 1);
            Assert.Equal(1, input.GetAxisValue("Forward"));
            input.InputTriggerKeyUp(Key.W, 2);
            input.InputTriggerKeyUp(Key.S, 3);
            Assert.Equal(0, input.GetAxisValue("Forward"));

#pragma warning disable CS0618
            // A left mouse press sets the Select action, and the release clears it.
            input.InputTriggerPointerPress(PointerType.Mouse, UIntPtr.Zero, MouseButton.Left, 10, 10, 4);
            Assert.True(input.GetAction("Select"));
            input.InputTriggerPointerRelease(PointerType.Mouse, UIntPtr.Zero, MouseButton.Left, 10, 10, 5);
            Assert.False(input.GetAction("Select"));
#pragma warning restore CS0618
        }

        [Fact]
        public void WorldTransformOfAChildFollowsItsParent()
        {
            using var runtime = TestRuntime.Start();
            var scene = runtime.CreateEntityCollection("Scene");
            var parent = scene.CreateEntity<Group>("Parent");
            var child = new Cube();
            parent.SceneComponent.Children.Add(child);
            // Worked: the parent's scale of 2 turns the child's (1,0,0) into (2,0,0), its rotation
            // turns X onto Y to give (0,2,0), and its move by (0,0,10) gives (0,2,10). That
            // translation is read from M41 to M43, while LocalTransform keeps the child's own 1 in
            // M41.
            child.TransformComponent.Position = new Vector3(1, 0, 0);

            parent.TransformComponent.Position = new Vector3(0, 0, 10);
            parent.TransformComponent.Rotation = Quaternion.FromVectorRotation(new Vector3(1, 0, 0), new Vector3(0, 1, 0));
            parent.TransformComponent.Scale = new Vector3(2, 2, 2);

            var world = child.TransformComponent.WorldTransform;
            Assert.Equal(0, world.M41, 5);
            Assert.Equal(2, world.M42, 5);
            Assert.Equal(10, world.M43, 5);
            Assert.Equal(1, child.TransformComponent.LocalTransform.M41);
        }

        [Fact]
        public void ResetEmptiesTheSceneAndRecreatesTheEnvironment()
        {
            using var runtime = TestRuntime.Start();
            var boxes = runtime.CreateEntityCollection("Boxes");
            boxes.CreateEntity<Cube>("Box");
            runtime.Environment.HeadlightIntensity = 0.1f;

            // Reset must drop the collection and destroy Box in the engine. It must also put
            // HeadlightIntensity back to 1, turn the directional light off, and leave a camera.
            runtime.Reset();

            Assert.DoesNotContain(boxes, runtime.EntityCollections);
            Assert.Equal(Entity.NoInternalId, Interop.Bridge.GetEntityId(runtime.Context, "Box"));
            Assert.Equal(1, runtime.Environment.HeadlightIntensity);
            Assert.False(runtime.Environment.DirectionalLightEnabled);
            Assert.NotNull(runtime.Scene.Camera);
        }

        [Fact]
        public void ComponentsConverterListsOnePropertyPerComponent()
        {
            var cube = new Cube();
            // The Components property's type converter gives one property descriptor per component
            // and converts the collection to the text (Collection). Each descriptor's value is the
            // component at the same index.
            var property = TypeDescriptor.GetProperties(cube)["Components"];

            var properties = property.Converter.GetProperties(null, cube.Components, null);

            Assert.Equal(cube.Components.Count, properties.Count);
            Assert.Equal("(Collection)", property.Converter.ConvertTo(cube.Components, typeof(string)));
            Assert.Same(cube.MaterialComponent, properties[cube.Components.IndexOf(cube.MaterialComponent)].GetValue(cube.Components));
        }

        [Fact]
        public void MisuseIsRejected()
        {
            // A runtime with no context throws InvalidOperationException on the first entity
            // creation.
            var noContext = new TestRuntime();
            Assert.Throws<InvalidOperationException>(() => noContext.CreateEntityCollection("Scene").CreateEntity<Cube>());

            using var runtime = TestRuntime.Start();
            // WriteModel given a freshly built Cube throws ArgumentException.
            Assert.Throws<ArgumentException>(() => runtime.WriteModel("model.glb", new Cube()));

            var scene = runtime.CreateEntityCollection("Scene");
            var cube = scene.CreateEntity<Cube>();
            // A collection that still holds an entity can't be removed. After Clear it can, and a
            // second removal throws.
            Assert.Throws<ArgumentException>(() => runtime.RemoveEntityCollection(scene));
            scene.Clear();
            runtime.RemoveEntityCollection(scene);
            // A cleared entity is free to join another collection.
            runtime.CreateEntityCollection("Other").Add(cube);
            // The cube holds an engine id again after joining the new collection.
            Assert.NotEqual(Entity.NoInternalId, cube.InternalId);
            Assert.Throws<ArgumentException>(() => runtime.RemoveEntityCollection(scene));
        }
    }
}
