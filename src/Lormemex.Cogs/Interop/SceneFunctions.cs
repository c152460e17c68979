/*
 * Declares native scene queries: an entity's bounding box, a camera ray through a screen point,
 * ray picking, closest points between two entities and a trajectory depth.
 */
using Lormemex.Cogs.Math;
using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Interop
{
    /// <summary>
    /// Scene queries of the engine: bounds, picking and measurements.
    /// </summary>
    public static class SceneFunctions
    {
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getBoundingBox", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetBoundingBox(IntPtr context, UIntPtr entityId, ref BoundingBox box);

        /// <summary>
        /// out parameters need no initial value; the native side fills origin and direction.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getScreenRay", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetScreenRay(IntPtr context, UIntPtr cameraId, float x, float y, out Vector3 origin, out Vector3 direction);

        /// <summary>
        /// Results come in two parallel arrays, ids and positions, each needing at least capacity
        /// slots; [Out] copies what the native side wrote back into them.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "pickRay", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PickRay(IntPtr context, ref Vector3 origin, ref Vector3 direction, float length, float radius,
            [Out] UIntPtr[] ids, [Out] Vector3[] positions, int capacity);

        /// <summary>
        /// Returns a float and writes a point on each entity into the two ref arguments.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getClosestPoints", CallingConvention = CallingConvention.Cdecl)]
        public static extern float GetClosestPoints(IntPtr context, UIntPtr entityA, UIntPtr entityB, ref Vector3 positionA, ref Vector3 positionB);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getTrajectoryDepth", CallingConvention = CallingConvention.Cdecl)]
        public static extern float GetTrajectoryDepth(IntPtr context, UIntPtr entityId, ref Vector3 position);
    }
}
