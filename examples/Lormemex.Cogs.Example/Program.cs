/*
 * Builds a small scene on a runtime whose updates run straight away on the calling thread, then
 * prints what it set or read: entity properties, a child's world position, environment, settings,
 * a keyboard axis, an asset round trip, camera framing with a pick, and a render. The context is
 * created first and destroyed last, with all other calls in between.
 */
using System;
using System.Linq;
using Lormemex.Cogs;
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Interaction;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Runtime;

namespace Lormemex.Cogs.Example
{
    /// <summary>
    /// The framework's part of a runtime: a window toolkit would marshal updates to its UI thread and
    /// schedule renders; this console program does everything at once, on its only thread.
    /// </summary>
    internal sealed class ConsoleRuntime : GenericRuntime
    {
        /// <summary>
        /// False tells callers they need not marshal work to another thread before touching the
        /// runtime.
        /// </summary>
        public override bool InvokeRequired => false;

        public override INavigationMode NavigationMode { get; set; }

        public override void TriggerUpdate() { }

        /// <summary>
        /// Both update paths run the action at once, so every change is visible on the very next
        /// line.
        /// </summary>
        public override void PerformUpdate(Action updateFunction) => updateFunction();

        public override void DeferUpdate(Action updateFunction) => updateFunction();
    }

    internal static class Program
    {
        private static void Main()
        {
            var runtime = new ConsoleRuntime();
            runtime.InitializeContext(IntPtr.Zero, 800, 600);

            var scene = runtime.CreateEntityCollection("Example");
            var cube = scene.CreateEntity<Cube>("Cube");
            cube.TransformComponent.Position = new Vector3(1, 2, 3);
            cube.MaterialComponent.DiffuseColor = new Vector4(1, 0, 0, 1);
            cube.MeshGeneratorComponent.Shape = ShapeType.Cube;

            var text = scene.CreateEntity<Text>("Label");
            text.TextComponent.Texts = new[] { "Hello", "Cogs" };

            var group = scene.CreateEntity<Group>("Group");
            group.TransformComponent.Position = new Vector3(10, 0, 0);
            var child = new Sphere { Name = "Ball" };
            group.SceneComponent.Children.Add(child);
            // M41 to M43 are read as the translation; with the group at (10, 0, 0) and the child
            // at (0, 5, 0), the composed position should print (10, 5, 0).
            child.TransformComponent.Position = new Vector3(0, 5, 0);

            Console.WriteLine($"Cube position: {cube.TransformComponent.Position}, colour: {cube.MaterialComponent.DiffuseColor.X} {cube.MaterialComponent.DiffuseColor.Y} {cube.MaterialComponent.DiffuseColor.Z}");
            Console.WriteLine($"Text: {string.Join(" ", text.TextComponent.Texts)}");
            var world = child.TransformComponent.WorldTransform;
            Console.WriteLine($"Group child '{group.GetChild<Sphere>("Ball")?.Name}' world position: ({world.M41}, {world.M42}, {world.M43})");

            runtime.Environment.HeadlightIntensity = 0.5f;
            runtime.Environment.FogEnabled = true;
            Console.WriteLine($"Head light intensity: {runtime.Environment.HeadlightIntensity}, fog: {runtime.Environment.FogEnabled}");

            runtime.Settings.SetFloatVariable("example.scale", 2.5f);
            Console.WriteLine($"Setting example.scale: {runtime.Settings.GetFloatVariable("example.scale")}");

            runtime.Input.AddAxisMapping("MoveForward", "Keyboard", "W", 2.0f);
            runtime.Input.InputTriggerKeyDown(Key.W, 0);
            // The axis is read between key down and key up, so the 2.0 scale applies while W is
            // held.
            Console.WriteLine($"MoveForward while W is down: {runtime.Input.GetAxisValue("MoveForward")}");
            runtime.Input.InputTriggerKeyUp(Key.W, 1);

            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lormemex-example.asset");
            // The group is written out and loaded into a fresh entity, so the printed children are
            // only those that survived the file.
            runtime.WriteAsset(file, group);
            var copy = scene.CreateEntity<Group>("Copy");
            runtime.LoadAsset(file, copy);
            Console.WriteLine($"Loaded back from {file}: {string.Join(", ", copy.SceneComponent.AllChildren().Select(e => $"{e.Name} ({e.GetType().Name})"))}");

            // The cube is enlarged before ViewAll so that the framing, and the pick at the window
            // centre, take the new size into account.
            cube.MeshGeneratorComponent.Size = new Vector3(12, 12, 2);
            runtime.Scene.ViewAll();
            var picked = runtime.Scene.GetPickedEntity(new Vector2(runtime.Width / 2, runtime.Height / 2));
            Console.WriteLine($"Camera framed at {runtime.Scene.CameraPosition}; picked at the window centre: {picked?.Name ?? "nothing"}");

            runtime.Render();
            Console.WriteLine($"Rendered; the scene holds {scene.Count} entities.");

            runtime.DestroyContext();
        }
    }
}
