/*
 * Exercises the hooks a client uses beyond plain entities: component classes written in C# that
 * the engine drives through its lifecycle, fields of the cell-set, clipping, switch and
 * bounded-size components, reference frames nested under a parent frame, and a spherical Mercator
 * projection chosen by SRID. The two lifecycle tests start through StartWithCountingComponent,
 * which registers the code-defined types before any of them is created, and then count the
 * engine's calls into each hook. Every runtime a test starts is disposed by its using declaration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Projection;
using Lormemex.Cogs.Tests.Dynamic;
using Xunit;

namespace Lormemex.Cogs.Tests.Dynamic
{
    /// <summary>
    /// A component defined in code, as a client of the library writes one.
    /// </summary>
    public class CountingComponent : DynamicComponent
    {
        /// <summary>
        /// Each hook adds one to its counter, so a test can tell how often the engine ran
        /// Initialize, Update, PostUpdate and Cleanup on this one instance.
        /// </summary>
        public int Initialized, Updated, PostUpdated, CleanedUp;
        /// <summary>
        /// Ids the engine reports through EntityCreated and EntityDestroyed, kept in arrival order.
        /// The lifecycle test expects these lists to include entities other than the one the
        /// component sits on.
        /// </summary>
        public readonly List<UIntPtr> Created = new List<UIntPtr>();
        public readonly List<UIntPtr> Destroyed = new List<UIntPtr>();

        public override void Initialize() => Initialized++;
        public override void Update() => Updated++;
        public override void PostUpdate() => PostUpdated++;
        public override void Cleanup() => CleanedUp++;
        public override void EntityCreated(UIntPtr id) => Created.Add(id);
        public override void EntityDestroyed(UIntPtr id) => Destroyed.Add(id);
    }

    /// <summary>
    /// A second code-defined component type.
    /// </summary>
    public class OtherCountingComponent : CountingComponent
    {
    }
}

namespace Lormemex.Cogs.Tests
{
    public class ExtensionTests
    {
        /// <summary>
        /// Starts a runtime and asks it to auto-register the component types of the Dynamic
        /// namespace, passing CountingComponent and empty dictionaries of string arrays and type
        /// arrays. This lets Create&lt;CountingComponent&gt; and
        /// Create&lt;OtherCountingComponent&gt; be used afterwards. The caller owns the returned
        /// runtime and disposes it.
        /// </summary>
        private static TestRuntime StartWithCountingComponent()
        {
            var runtime = TestRuntime.Start();
            runtime.AutoRegisterComponentTypesInNamespace("Lormemex.Cogs.Tests.Dynamic", typeof(CountingComponent),
                new Dictionary<Type, string[]>(), new Dictionary<Type, Type[]>());
            return runtime;
        }

        [Fact]
        public void DynamicComponentRunsThroughTheEngineLifecycle()
        {
            using var runtime = StartWithCountingComponent();
            var scene = runtime.CreateEntityCollection("Scene");
            var group = scene.CreateEntity<Group>();
            var counter = group.Components.Create<CountingComponent>();

            // Two frames. The assertions below expect one Initialize in total and one Update and
            // PostUpdate per frame, giving the counts 1, 2 and 2.
            runtime.Render();
            runtime.Render();
            // An entity created and removed elsewhere in the scene must still reach the counter
            // through EntityCreated and EntityDestroyed. Its id is read before removal because a
            // removed entity's InternalId is reset.
            var other = scene.CreateEntity<Cube>();
            var otherId = other.InternalId;
            scene.Remove(other);

            Assert.Equal(1, counter.Initialized);
            Assert.Equal(2, counter.Updated);
            Assert.Equal(2, counter.PostUpdated);
            Assert.Contains(otherId, counter.Created);
            Assert.Contains(otherId, counter.Destroyed);

            // Removing the entity that carries the component runs Cleanup exactly once.
            scene.Remove(group);
            Assert.Equal(1, counter.CleanedUp);

            // Added again, the entity attaches a later component once; the engine asks for the frame that initialises it.
            scene.Add(group);
            // FrameRequests is sampled just before the Create, so the check isolates the single
            // request that attaching to a live entity makes.
            int requests = runtime.FrameRequests;
            var later = group.Components.Create<OtherCountingComponent>();
            Assert.Equal(requests + 1, runtime.FrameRequests);
            // This one frame initialises and updates the new component once. It also initialises
            // the re-added group's first component again, taking its count from 1 to 2.
            runtime.Render();
            Assert.Equal(1, later.Initialized);
            Assert.Equal(1, later.Updated);
            Assert.Equal(2, counter.Initialized);
        }

        [Fact]
        public void RemovingADynamicComponentOrResettingCleansItUpAndSendMessageReachesIt()
        {
            using var runtime = StartWithCountingComponent();
            var group = runtime.CreateEntityCollection("Scene").CreateEntity<Group>();
            // The test constructs the component itself and adds it, rather than having the
            // collection create it.
            var counter = new CountingComponent();
            group.Components.Add(counter);

            // SendMessage calls the hook named by the string, so Update bumps the counter to 1
            // without any frame being rendered.
            counter.SendMessage("Update");
            Assert.Equal(1, counter.Updated);

            // Detaching runs Cleanup. The following Render must leave Updated at 1, which shows
            // that a removed component gets no more frame calls.
            group.Components.Remove(counter);
            Assert.Equal(1, counter.CleanedUp);
            runtime.Render();
            Assert.Equal(1, counter.Updated);

            // Reset must clean up components still attached to live entities, so this component
            // sees one Cleanup without ever being removed.
            var other = group.Components.Create<OtherCountingComponent>();
            runtime.Reset();
            Assert.Equal(1, other.CleanedUp);
        }

        [Fact]
        public void CellSetAndClippingFieldsReachTheirOwnComponents()
        {
            using var runtime = TestRuntime.Start();
            var scene = runtime.CreateEntityCollection("Scene");
            var cells = scene.CreateEntity<CellSet>();
            var cube = scene.CreateEntity<Cube>();
            var clipping = cube.Components.Create<ClippingComponent>();
            var switcher = cube.Components.Create<SwitchComponent>();
            var bounded = cube.Components.Create<Lormemex.Cogs.Components.BoundedSizeComponent>();

            // Each value assigned here is read back unchanged below, so every setter must reach
            // its own component. The plane (0,0,1,-5) must keep its W as -5.
            cells.CellSetComponent.Cells = new[] { new Vector3(1, 2, 3) };
            clipping.ClippingPlane = new Vector4(0, 0, 1, -5);
            clipping.ClippingPlaneIndex = 2;
            switcher.WhichChild = 1;
            bounded.MinSize = 4;

            Assert.Equal(new[] { new Vector3(1, 2, 3) }, cells.CellSetComponent.Cells);
            Assert.Equal(-5, clipping.ClippingPlane.W);
            Assert.Equal(2, clipping.ClippingPlaneIndex);
            Assert.Equal(1, switcher.WhichChild);
            Assert.Equal(4, bounded.MinSize);
        }

        [Fact]
        public void ChildFrameFollowsItsMovedAndRotatedParent()
        {
            using var runtime = TestRuntime.Start();
            var cube = runtime.CreateEntityCollection("Scene").CreateEntity<Cube>();
            // The platform frame hangs under the system's origin, and the crane frame, which
            // drives the cube, hangs under the platform.
            var system = new PositionReferenceSystem();
            var platform = system.AddReferenceFrame(system.Origin);
            var crane = system.AddReferenceFrame(cube, platform);

            // Worked through: the platform's rotation turns the X axis onto Y, so the crane's
            // local (10,0,0) becomes (0,10,0). Adding the platform offset (100,200,0) gives
            // (100,210,0), which is checked to four decimals.
            crane.Position = new Vector3d(10, 0, 0);
            // The platform's position and orientation change between BeginUpdate and EndUpdate,
            // and the cube is read only after EndUpdate.
            platform.BeginUpdate();
            platform.Position = new Vector3d(100, 200, 0);
            platform.Orientation = Quaternion.FromVectorRotation(new Vector3(1, 0, 0), new Vector3(0, 1, 0));
            platform.EndUpdate();

            var coordinates = cube.TransformComponent.Coordinates;
            Assert.Equal(100, coordinates.X, 4);
            Assert.Equal(210, coordinates.Y, 4);
            // No orientation is set on the crane, so the cube's rotation is expected to equal the
            // platform's.
            Assert.Equal(platform.Orientation, cube.TransformComponent.Rotation);
        }

        [Fact]
        public void GoogleSphericalMercatorProjectsLikeEpsg3857()
        {
            // SRID 900913 must report EPSG:3857. In that projection the easting is the longitude
            // in radians times 6378137, so -0.1 degrees gives about -11131.949 metres.
            var projection = new ProjectionSystem(900913);

            var projected = projection.Project(new Vector2d(-0.1, 51.5));

            Assert.Equal("EPSG:3857", projection.SpatialReferenceSystem);
            Assert.Equal(-11131.949, projected.X, 0.01);
            Assert.Equal(6710219.083, projected.Y, 0.01);
        }
    }
}
