using System;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Animation
{
    /// <summary>
    /// Writes a property found by name through reflection. T must be float, double, Vector3 or
    /// Quaternion, or Update throws NotSupportedException.
    /// </summary>
    public class PropertyAnimation<T> : Animation
    {
        private object target;
        private string propertyName;

        public PropertyAnimation(object target, string propertyName)
        {
            this.target = target;
            this.propertyName = propertyName;
            // Until set, both ends are default(T), so number types animate from 0 to 0.
            Start = default(T);
            End = default(T);
        }


        public T Start { get; set; }

        public T End { get; set; }

        /// <summary>
        /// Sets the target's property to the value between <see cref="Start"/> and <see cref="End"/> at the time,
        /// shaped by the <see cref="Animation.AnimationCurveType"/> as <see cref="FloatFunctionAnimation"/> shapes it.
        /// </summary>
        /// <param name="time">A normalized value from 0.0f to 1.0f.</param>
        public override void Update(double time)
        {
            float t = 0;
            // FloatFunctionAnimation is used only to turn time into the eased 0..1 factor for this
            // curve type.
            new FloatFunctionAnimation { AnimationCurveType = AnimationCurveType, End = 1, Action = value => t = value }.Update(time);
            object start = Start, end = End, current;
            switch (start)
            {
                case float a: current = MathHelper.Lerp(a, (float)end, t); break;
                case double a: current = a + ((double)end - a) * t; break;
                case Vector3 a: current = Vector3.Lerp(a, (Vector3)end, t); break;
                case Quaternion a: current = Quaternion.Slerp(a, (Quaternion)end, t); break;
                default: throw new NotSupportedException("Cannot interpolate values of type " + typeof(T).Name + ".");
            }
            // From time 1 on, End itself is written, so the final value is exact.
            target.GetType().GetProperty(propertyName).SetValue(target, time < 1 ? current : end);
        }
    }
}
