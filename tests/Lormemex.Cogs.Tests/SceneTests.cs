/*
 * Checks the scene's camera state, ViewAll framing, picking, bounding boxes, distance and
 * trajectory measurements, and camera, float and property animations against a native context.
 * Each test opens its own TestRuntime with a using declaration, so its context is destroyed when
 * the test ends. AddCube builds geometry with known extents, AssertNear compares vectors within a
 * tolerance, and PlayToEnd drives an animation by rendering frame by frame while watching the
 * runtime's frame-request counter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Lormemex.Cogs.Animation;
using Lormemex.Cogs.Math;
using Xunit;

namespace Lormemex.Cogs.Tests
{
    public class SceneTests
    {
        /// <summary>
        /// The size is a full edge length, so the default 2 gives a cube reaching one unit either
        /// side of its position on each axis.
        /// </summary>
        private static Cube AddCube(EntityCollection scene, string name, Vector3 position, float size = 2)
        {
            var cube = scene.CreateEntity<Cube>(name);
            cube.TransformComponent.Position = position;
            cube.MeshGeneratorComponent.Size = new Vector3(size, size, size);
            return cube;
        }

        /// <summary>
        /// Each component is compared as a double within an absolute tolerance, 0.001 by default,
        /// so small float rounding from native code does not fail a test.
        /// </summary>
        private static void AssertNear(Vector3 expected, Vector3 actual, double precision = 1e-3)
        {
            Assert.Equal(expected.X, actual.X, precision);
            Assert.Equal(expected.Y, actual.Y, precision);
            Assert.Equal(expected.Z, actual.Z, precision);
        }

        [Fact]
        public void CameraPropertiesRoundTripAndRaiseCameraChangedOncePerBatch()
        {
            using var runtime = TestRuntime.Start();
            var scene = runtime.Scene;
            var changes = new List<CameraChangedEventArgs>();
            scene.CameraChanged += (sender, e) => changes.Add(e);

            scene.CameraFieldOfView = 1.0f;
            scene.BeginCameraUpdate();
            scene.CameraPosition = new Vector3(1, 2, 3);
            scene.CameraFocalDistance = 7;
            scene.CameraViewportHeight = 4;
            scene.CameraNearDistance = 0.5f;
            scene.CameraFarDistance = 500;
            scene.CameraNearPlaneLimit = 0.01f;
            scene.ProjectionMode = ProjectionMode.Orthographic;
            scene.EnableAutomaticClippingPlaneAdjustment = true;
            scene.EndCameraUpdate();

            // The field-of-view set before BeginCameraUpdate raises one event, and the eight sets
            // inside the batch raise only one more, so the batched values show up together in the
            // second event.
            Assert.Equal(2, changes.Count);
            Assert.Equal(new Vector3(1, 2, 3), changes[1].Position);
            Assert.Equal(7, changes[1].FocalDistance);
            Assert.Equal(1.0f, scene.CameraFieldOfView);
            Assert.Equal(4, scene.CameraViewportHeight);
            Assert.Equal(0.5f, scene.CameraNearDistance);
            Assert.Equal(500, scene.CameraFarDistance);
            Assert.Equal(0.01f, scene.CameraNearPlaneLimit);
            Assert.Equal(ProjectionMode.Orthographic, scene.ProjectionMode);
            Assert.True(scene.EnableAutomaticClippingPlaneAdjustment);
            Assert.Equal(new Vector3(1, 2, 3), scene.Camera.TransformComponent.Position);
        }

        [Fact]
        public void CameraTargetIsWhereTheCameraLooks()
        {
            using var runtime = TestRuntime.Start();
            var scene = runtime.Scene;
            scene.CameraPosition = new Vector3(10, -20, 30);

            scene.SetCameraTarget(new Vector3(1, 2, 3), Vector3.UnitZ);

            var state = CameraState.FromCurrentCamera(scene);
            AssertNear(new Vector3(1, 2, 3), state.Target);
            // Rotating the local Y axis by the camera orientation gives the view's up direction,
            // which must lean toward the requested world up, +Z.
            var up = Vector3.Transform(new Vector3(0, 1, 0), scene.CameraOrientation);
            Assert.True(up.Z > 0);
            // The local X axis must stay level, with zero Z to five decimal places, so the camera
            // has no roll.
            Assert.Equal(0, Vector3.Transform(new Vector3(1, 0, 0), scene.CameraOrientation).Z, 5);
        }

        [Fact]
        public void ViewAllPutsEveryEntityInFrontOfTheCamera()
        {
            using var runtime = TestRuntime.Start();
            var entities = runtime.CreateEntityCollection("Boxes");
            var cubes = new[]
            {
                AddCube(entities, "A", new Vector3(-50, 0, 0)),
                AddCube(entities, "B", new Vector3(40, 30, -10)),
                AddCube(entities, "C", new Vector3(0, -25, 60)),
            };

            runtime.Scene.ViewAll();
            AssertInView(false);

            runtime.Scene.ProjectionMode = ProjectionMode.Orthographic;
            // A viewport height of 1 cannot hold cubes tens of units apart, so the orthographic
            // check below passes only if ViewAll enlarges it.
            runtime.Scene.CameraViewportHeight = 1;
            runtime.Scene.ViewAll();
            AssertInView(true);

            // The products below treat the native view matrix as acting on row vectors, with
            // translation in the fourth row, and the camera looks along -Z in view space, so a
            // point in front has negative z.
            void AssertInView(bool orthographic)
            {
                var view = new Matrix4();
                Interop.ComponentFunctions.GetViewMatrix(runtime.Context, runtime.Scene.Camera.InternalId, ref view);
                float tan = (float)System.Math.Tan(runtime.Scene.CameraFieldOfView / 2);
                foreach (var cube in cubes)
                {
                    var p = cube.TransformComponent.Position;
                    float x = view.M11 * p.X + view.M21 * p.Y + view.M31 * p.Z + view.M41;
                    float y = view.M12 * p.X + view.M22 * p.Y + view.M32 * p.Z + view.M42;
                    float z = view.M13 * p.X + view.M23 * p.Y + view.M33 * p.Z + view.M43;
                    // In perspective the visible half-height grows with depth as -z times tan(fov
                    // / 2); in orthographic mode it is fixed at half the viewport height, and the
                    // horizontal limit scales it by Width / Height.
                    float halfHeight = orthographic ? runtime.Scene.CameraViewportHeight / 2 : -z * tan;
                    Assert.True(z < 0, $"{cube.Name} is behind the camera");
                    Assert.True(System.Math.Abs(y) <= halfHeight, $"{cube.Name} is above or below the view");
                    Assert.True(System.Math.Abs(x) <= halfHeight * runtime.Width / runtime.Height, $"{cube.Name} is beside the view");
                }
            }
        }

        [Fact]
        public void PickingHitsTheEntityUnderThePointer()
        {
            using var runtime = TestRuntime.Start();
            var entities = runtime.CreateEntityCollection("Boxes");
            var sphere = entities.CreateEntity<Sphere>("Ball");
            sphere.MeshGeneratorComponent.Size = new Vector3(2, 2, 2);
            var cube = AddCube(entities, "Box", new Vector3(0, 0, 5));
            // The sphere sits at the origin with radius 1 and the cube spans z 4 to 6, so a ray
            // down from z = 20 through the centre pixel meets the cube's top face at z = 6 first
            // and the sphere's top at z = 1 next.
            runtime.Scene.CameraPosition = new Vector3(0, 0, 20);
            var centre = new Vector2(runtime.Width / 2, runtime.Height / 2);

            var hit = runtime.Scene.GetPickInfo(centre, PickingFlags.None);
            Assert.Same(cube, hit.Entity);
            AssertNear(new Vector3(0, 0, 6), hit.Position);
            // Hits from GetPickInfoAll come ordered nearest first.
            Assert.Equal(new Entity[] { cube, sphere }, runtime.Scene.GetPickInfoAll(centre, PickingFlags.None).Select(pick => pick.Entity));
            // Pixel (5, 5) lies near a corner of the view, where the ray misses both shapes.
            Assert.Null(runtime.Scene.GetPickInfo(new Vector2(5, 5), PickingFlags.None));
            Assert.Null(runtime.Scene.GetPickedEntity(new Vector2(5, 5)));

            var coordinates = Vector3.Zero;
            // A type filter skips the nearer cube and returns the sphere, with its hit at z = 1
            // written to coordinates.
            Assert.Same(sphere, runtime.Scene.GetPickedEntity(centre, typeof(Sphere)));
            Assert.Same(sphere, runtime.Scene.GetPickedEntity<Sphere>(centre, ref coordinates));
            AssertNear(new Vector3(0, 0, 1), coordinates);

            // Once the cube is not pickable, an unfiltered pick falls through to the sphere.
            cube.SceneComponent.Pickable = false;
            Assert.Same(sphere, runtime.Scene.GetPickedEntity(centre));
            // The rotation turns -Z onto +Z, so this ray rises from z = -10; the sphere's
            // underside at z = -1 lies 9 units away, inside a length of 100 but beyond a length of
            // 5, which yields null.
            var fromRay = runtime.Scene.GetPickInfoFromRay(new Vector3(0, 0, -10), Quaternion.FromVectorRotation(-Vector3.UnitZ, Vector3.UnitZ), 100, 0, PickingFlags.None);
            Assert.Same(sphere, fromRay.Entity);
            Assert.Null(runtime.Scene.GetPickInfoFromRay(new Vector3(0, 0, -10), Quaternion.FromVectorRotation(-Vector3.UnitZ, Vector3.UnitZ), 5, 0, PickingFlags.None));
        }

        [Fact]
        public void BoundsAndMeasurementsFollowTheEntities()
        {
            using var runtime = TestRuntime.Start();
            var entities = runtime.CreateEntityCollection("Boxes");
            var a = AddCube(entities, "A", new Vector3(0, 0, 0));
            var b = AddCube(entities, "B", new Vector3(10, 4, 0), 4);

            // Cube a spans -1 to 1 on each axis and b spans (8, 2, -2) to (12, 6, 2); their union,
            // (-1, -1, -2) to (12, 6, 2), widened by the margin of 1 on every side, gives the
            // expected box.
            var box = runtime.Scene.CalculateBoundingBox(new Entity[] { a, b }, new Vector3(1, 1, 1));
            AssertNear(new Vector3(-2, -2, -3), box.Min);
            AssertNear(new Vector3(13, 7, 3), box.Max);
            // The adjusted box widens each axis by the factor times the union's size: x spans 13
            // units, so its minimum moves from -1 by 0.5 × 13 to -7.5, while y and z stay as they
            // are.
            var adjusted = runtime.Scene.CalculateAdjustedBoundingBox(new Entity[] { a, b }, new Vector3(0.5f, 0, 0));
            AssertNear(new Vector3(-7.5f, -1, -2), adjusted.Min);
            // A cube not created through a scene has an empty bounding box.
            Assert.True(runtime.Scene.CalculateBoundingBox(new Cube()).IsEmpty());

            Vector3 pa = Vector3.Zero, pb = Vector3.Zero;
            // The boxes are 7 apart on x and 1 apart on y and overlap on z, so the closest points
            // are (1, 1, 0) and (8, 2, 0) at distance sqrt(49 + 1).
            Assert.Equal(System.Math.Sqrt(50), runtime.Scene.GetClosestPoints(a, b, ref pa, ref pb), 4);
            AssertNear(new Vector3(1, 1, 0), pa);
            AssertNear(new Vector3(8, 2, 0), pb);

            runtime.Scene.CameraPosition = new Vector3(0, 0, 20);
            // The centre pixel's ray runs straight down from z = 20 and meets the plane with
            // normal +Z through (0, 0, 2) at that point.
            Assert.True(runtime.Scene.GetProjectedCoordinates(Vector3.UnitZ, new Vector3(0, 0, 2), new Vector2(runtime.Width / 2, runtime.Height / 2), out var onPlane));
            AssertNear(new Vector3(0, 0, 2), onPlane);
            // The same ray lies in the plane x = 0, parallel to it, so there is no single
            // intersection and the call returns false.
            Assert.False(runtime.Scene.GetProjectedCoordinates(new Vector3(1, 0, 0), Vector3.Zero, new Vector2(runtime.Width / 2, runtime.Height / 2), out _));

            var well = entities.CreateEntity<Trajectory>("Well");
            well.TransformComponent.Position = new Vector3(100, 0, 0);
            // Trajectory positions are relative to the entity's position, and these indexes equal
            // the path length along the polyline: 100 down, then 50 across.
            well.TrajectoryComponent.Positions = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, -100), new Vector3(50, 0, -100) };
            well.TrajectoryComponent.Indexes = new[] { 0f, 100f, 150f };
            // (103, 0, -40) is nearest (100, 0, -40), 40 along the first segment; (120, 0, -98) is
            // 2 from (120, 0, -100) on the second segment but 20 from the first, so its depth is
            // 100 + 20.
            Assert.Equal(40, runtime.Scene.GetTrajectoryDepthAtPosition(well, new Vector3(103, 0, -40)), 3);
            Assert.Equal(120, runtime.Scene.GetTrajectoryDepthAtPosition(well, new Vector3(120, 0, -98)), 3);
        }

        /// <summary>
        /// Renders until the animation has ended, checking that each frame rendered while it plays asks for the next;
        /// returns the number of frames.
        /// </summary>
        private static int PlayToEnd(TestRuntime runtime, AnimationManager manager, Animation.Animation animation)
        {
            manager.Play(animation);
            Assert.True(runtime.Scene.Animating);
            var watch = Stopwatch.StartNew();
            int frames = 0;
            while (runtime.Scene.Animating && watch.Elapsed < TimeSpan.FromSeconds(5))
            {
                int requests = runtime.FrameRequests;
                runtime.Render();
                frames++;
                // A frame after which the scene still animates must have requested another, as
                // counted by TestRuntime.TriggerUpdate.
                Assert.True(!runtime.Scene.Animating || runtime.FrameRequests > requests, "No frame was requested while animating.");
            }
            return frames;
        }

        [Fact]
        public void CameraAnimationsEndAtTheirEndState()
        {
            using var runtime = TestRuntime.Start();
            var manager = runtime.Services.Get<AnimationManager>();
            var completed = new List<AnimationCompletedEventArgs>();
            manager.AnimationCompleted += (sender, e) => completed.Add(e);
            var scene = runtime.Scene;

            var move = new CameraAnimation(scene) { Duration = 0.05 };
            move.End = new CameraState(new Vector3(0, -30, 10), Vector3.Zero);
            int changes = 0;
            scene.CameraChanged += (sender, e) => changes++;
            // Each rendered frame moves the camera once, so the returned frame count must equal
            // the number of CameraChanged events.
            Assert.Equal(PlayToEnd(runtime, manager, move), changes);
            AssertNear(new Vector3(0, -30, 10), scene.CameraPosition);
            AssertNear(Vector3.Zero, CameraState.FromCurrentCamera(scene).Target);

            // The final entry, at time 0.05 equal to the Duration, carries the position and target
            // the camera must hold when the track ends.
            var track = new CameraTrackAnimation(scene, new List<TargetEntry>
            {
                new TargetEntry(0, new Vector3(0, -30, 10), Vector3.Zero),
                new TargetEntry(0, new Vector3(0, -30, 10), Vector3.Zero),
                new TargetEntry(0.025f, new Vector3(20, -20, 10), Vector3.Zero),
                new TargetEntry(0.05f, new Vector3(30, 0, 10), new Vector3(0, 0, 5)),
            }) { Duration = 0.05 };
            PlayToEnd(runtime, manager, track);
            AssertNear(new Vector3(30, 0, 10), scene.CameraPosition);
            AssertNear(new Vector3(0, 0, 5), CameraState.FromCurrentCamera(scene).Target);

            // Both animations must complete in play order, neither flagged ManualStop.
            Assert.Equal(new Animation.Animation[] { move, track }, completed.Select(e => e.Animation));
            Assert.DoesNotContain(completed, e => e.ManualStop);

            // Stopping a 60-second animation right after Play still raises AnimationCompleted,
            // flagged ManualStop, and clears Animating.
            var stopped = new CameraAnimation(scene) { Duration = 60 };
            manager.Play(stopped);
            manager.Stop(stopped);
            Assert.True(completed.Last().ManualStop);
            Assert.False(scene.Animating);
        }

        [Fact]
        public void FloatAndPropertyAnimationsReachTheirEndWithEveryCurve()
        {
            using var runtime = TestRuntime.Start();
            var manager = runtime.Services.Get<AnimationManager>();
            // Whatever the curve's shape, each animation must call InitAction and CompletedAction
            // and report a last value through Action equal to End.
            foreach (AnimationCurveType curve in Enum.GetValues(typeof(AnimationCurveType)))
            {
                var values = new List<float>();
                bool initialized = false, done = false;
                var animation = new FloatFunctionAnimation
                {
                    Start = 2, End = 10, Duration = 0.02, AnimationCurveType = curve,
                    Action = values.Add, InitAction = () => initialized = true, CompletedAction = () => done = true,
                };
                PlayToEnd(runtime, manager, animation);
                Assert.True(initialized && done, curve.ToString());
                Assert.Equal(10, values.Last(), 4);
            }

            var lamp = runtime.CreateEntityCollection("Lamps").CreateEntity<Light>();
            var dim = new PropertyAnimation<float>(lamp.LightComponent, "Intensity") { Start = 1, End = 0.2f, Duration = 0.02 };
            // Update(0.5), called outside the manager, writes 1 + 0.5 × (0.2 − 1) = 0.6 to the
            // property named by the string.
            dim.Update(0.5);
            Assert.Equal(0.6f, lamp.LightComponent.Intensity, 5);
            PlayToEnd(runtime, manager, dim);
            Assert.Equal(0.2f, lamp.LightComponent.Intensity);
        }
    }
}
