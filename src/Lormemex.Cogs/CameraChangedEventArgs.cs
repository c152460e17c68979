/*
 * Carries a snapshot of camera state to event handlers: position, orientation, origin, focal
 * distance, field of view and viewport height. All values are set once in the constructor, and the
 * private setters keep them fixed afterwards.
 */
using System;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
    public class CameraChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the first four arguments are required. Callers that leave out field of view or
        /// viewport height get the fixed defaults shown here.
        /// </summary>
        public CameraChangedEventArgs(Vector3 position, Quaternion orientation, float focalDistance,
                                      Vector3d origin, float fieldOfView = 0.7853982f,
                                      float viewportHeight = 2.0f)
        {
            Position = position;
            Orientation = orientation;
            Origin = origin;
            FocalDistance = focalDistance;
            FieldOfView = fieldOfView;
            ViewportHeight = viewportHeight;
        }

        public Vector3 Position { get; private set; }
        public Quaternion Orientation { get; private set; }
        public Vector3d Origin { get; private set; }
        public float FocalDistance { get; private set; }
        public float ViewportHeight { get; private set; }
        public float FieldOfView { get; private set; }
    }
}
