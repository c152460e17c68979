/*
 * Moves the scene camera along a list of timed keyframes, each holding a position, a target and an
 * up vector. Each Update first reshapes the normalized time with a piecewise cubic ease. It then
 * advances the current segment once the time passes the next keyframe, and blends position, target
 * and up with Catmull-Rom splines over the four entries around that segment. Keyframe times are
 * divided by the base class Duration, so they must use the same units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Animation
{
    /// <summary>
    /// TargetEntry class to hold camera target information for CameraTrackAnimation class.
    /// </summary>
    public class TargetEntry
    {
        /// <summary>
        /// Time of animation when at target
        /// </summary>
        public float Time;

        /// <summary>
        /// Position of camera when at target
        /// </summary>
        public Vector3 Position;

        /// <summary>
        /// Target position of camera when at target
        /// </summary>
        public Vector3 Target;

        /// <summary>
        /// Up direction of camera when at target
        /// </summary>
        public Vector3 Up;

        /// <summary>
        /// Constructor for TargetEntry
        /// </summary>
        /// <param name="time"> Position in animation timeline </param>
        /// <param name="position"> Position of camera </param>
        /// <param name="target"> Position of camera target </param>
        public TargetEntry(float time, Vector3 position, Vector3 target) : this(time, position, target, Vector3.UnitZ)
        {
        }

        /// <summary>
        /// Constructor for TargetEntry
        /// </summary>
        /// <param name="time"> Position in animation timeline </param>
        /// <param name="position"> Position of camera </param>
        /// <param name="target"> Position of camera target </param>
        /// <param name="up"> Up direction of camera </param>
        public TargetEntry(float time, Vector3 position, Vector3 target, Vector3 up)
        {
            Time = time;
            Position = position;
            Target = target;
            Up = up;
        }
    }

    public class CameraTrackAnimation : Animation
    {
        private IScene scene;
        /// <summary>
        /// Start of the current segment within Track. It begins at 1 so that index - 1 is a valid
        /// control point, and it moves forward at most one entry per Update.
        /// </summary>
        private int index = 1;

        /// <summary>
        /// Fraction of the timeline at each end that is eased. With easeFactor 2, each end maps
        /// onto 0.05 of the output.
        /// </summary>
        private double easeTime = 0.1;
        private double easeFactor = 2;

        public CameraTrackAnimation(IScene scene, IList<TargetEntry> track)
        {
            // Four entries are the fewest that give one Catmull-Rom segment. This check runs
            // before the null check on scene.
            if (track.Count < 4)
            {
                throw new ArgumentException("Number of elements in track should be four or greater.", "track");
            }

            if (scene == null)
            {
                throw new ArgumentNullException("scene", "Scene interface cannot be null.");
            }

            this.scene = scene;
            Track = track;
        }

        private IList<TargetEntry> Track { get; set; }

        public override void Update(double time)
        {
            time = EaseTime(time);

            if (Track[index + 1].Time / Duration < time)
            {
                index++;
            }

            // Once index reaches Count - 2, no fourth control point is left. The camera is then
            // set to the last entry, with UnitZ as up, and no blending happens.
            if (index + 2 == Track.Count)
            {
                TargetEntry last = Track.Last();
                scene.CameraPosition = last.Position;
                scene.SetCameraTarget(last.Target, Vector3.UnitZ);
                return;
            }

            TargetEntry entry0 = Track[index - 1];
            TargetEntry entry1 = Track[index];
            TargetEntry entry2 = Track[index + 1];
            TargetEntry entry3 = Track[index + 2];

            // TargetEntry declares no equality operator, so this compares references. Returning
            // early keeps the same object used twice from making beginTime equal endTime in the
            // division below.
            if (entry2 == entry1)
            {
                return;
            }

            double beginTime = entry1.Time / Duration;
            double endTime = entry2.Time / Duration;

            // Position inside the segment. Entry times 2 and 4 with a Duration of 10 give bounds
            // 0.2 and 0.4, so an eased time of 0.3 gives 0.5.
            double factor = (time - beginTime) / (endTime - beginTime);

            Vector3 position = CatmullRom(entry0.Position, entry1.Position, entry2.Position, entry3.Position, (float)factor);
            Vector3 target = CatmullRom(entry0.Target, entry1.Target, entry2.Target, entry3.Target, (float)factor);
            Vector3 up = CatmullRom(entry0.Up, entry1.Up, entry2.Up, entry3.Up, (float)factor);

            scene.CameraPosition = position;
            scene.SetCameraTarget(target, up);
        }

        /// <summary>
        /// With the defaults a = 0.05 and rangeAdjust = 1.125, inputs below 0.1 map onto 0 to 0.05,
        /// inputs from 0.1 to 0.9 map onto 0.05 to 0.95, and the rest map onto 0.95 to 1. The three
        /// pieces meet without jumps.
        /// </summary>
        private double EaseTime(double time)
        {
            double a = (0 + easeTime) / easeFactor;
            double length = 1 - (easeTime * 2);
            double rangeAdjust = (1 - (a * 2)) / length;
            if (time < easeTime)
            {
                time = Cubic(a, 0, a, a + (a * rangeAdjust), time / easeTime);
            }
            else if (time >= easeTime && time <= 1 - easeTime)
            {
                time = Cubic(a - (a * rangeAdjust), a, 1 - a, (1 - a) + (a * rangeAdjust), (time - easeTime) / (1 - (easeTime * 2)));
            }
            else if (time > 1 - easeTime)
            {
                time = Cubic(1 - (a + (a * rangeAdjust)), 1 - a, 1, 1 - a, (time - (1 - easeTime)) / easeTime);
            }
            return time;
        }

        /// <summary>
        /// A cubic that returns v1 at amount 0 and v2 at amount 1, with v0 and v3 shaping the curve
        /// between them.
        /// </summary>
        private double Cubic(double v0, double v1, double v2, double v3, double amount)
        {
            double A = (v3 - v2) - v0 + v1;
            double B = v0 - v1 - A;
            double C = v2 - v0;
            double D = v1;

            return A * System.Math.Pow(amount, 3) + B * System.Math.Pow(amount, 2) + C * amount + D;
        }

        /// <summary>
        /// Both overloads use the same Catmull-Rom form, which passes through p1 at t = 0 and p2 at
        /// t = 1 and takes its tangents from p0 and p3.
        /// </summary>
        private double CatmullRom(double p0, double p1, double p2, double p3, double t)
        {
            double t3 = System.Math.Pow(t, 3);
            double t2 = System.Math.Pow(t, 2);

            return 0.5 * (2 * p1 + (-p0 + p2) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t2 + (-p0 + 3 * p1 - 3 * p2 + p3) * t3);
        }

        private Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t3 = (float)System.Math.Pow(t, 3);
            float t2 = (float)System.Math.Pow(t, 2);

            return 0.5f * (2 * p1 + (-p0 + p2) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t2 + (-p0 + 3 * p1 - 3 * p2 + p3) * t3);
        }
    }
}
