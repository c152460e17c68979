using System;
namespace Lormemex.Cogs.Animation
{
    /// <summary>
    /// Maps a normalized time through the chosen curve onto the range Start to End and passes the
    /// result to Action.
    /// </summary>
    public class FloatFunctionAnimation : Animation
    {
        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        public FloatFunctionAnimation()
        {
        }

        /// <summary>
        /// Gets or sets the starting value.
        /// </summary>
        public float Start { get; set; }

        /// <summary>
        /// Gets or sets the ending value.
        /// </summary>
        public float End { get; set; }

        /// <summary>
        /// Gets or sets the action called once before the first call to Action.
        /// </summary>
        public Action InitAction { get; set; }

        /// <summary>
        /// Gets or sets the action which receives the animation's current value.
        /// </summary>
        public Action<float> Action { get; set; }

        /// <summary>
        /// Gets or sets the action called once the animation has completed.
        /// </summary>
        public Action CompletedAction { get; set; }

        /// <summary>
        /// Called when the animation was constructed.
        /// This happens before the first call to <see cref="Animation.Update"/>.
        /// </summary>
        public override void Init()
        {
            // The callback is optional; a null InitAction is skipped.
            InitAction?.Invoke();
        }

        /// <summary>
        /// Called after the last call to <see cref="Animation.Update"/>.
        /// </summary>
        public override void Completed()
        {
            // The callback is optional; a null CompletedAction is skipped.
            CompletedAction?.Invoke();
        }

        /// <summary>
        /// Updates the animation added to the animation manager.
        /// This method is called automatically when applicable.
        /// </summary>
        /// <param name="time">A normalized value from 0.0f to 1.0f.</param>
        public override void Update(double time)
        {
            // For any curve type not listed below, scaled stays 0, so Action receives Start.
            double scaled = 0;
            switch (AnimationCurveType)
            {
                case AnimationCurveType.Linear:
                    scaled = AnimationCurveFunctions.Linear(0.0, 1.0, time);
                    break;

                case AnimationCurveType.InOutQuad:
                    scaled = AnimationCurveFunctions.InOutQuad(0.0, 1.0, time);
                    break;

                case AnimationCurveType.InOutCubic:
                    scaled = AnimationCurveFunctions.InOutCubic(0.0, 1.0, time);
                    break;

                case AnimationCurveType.InOutElastic:
                    scaled = AnimationCurveFunctions.InOutElastic(0.0, 1.0, time);
                    break;

                case AnimationCurveType.InOutBack:
                    scaled = AnimationCurveFunctions.InOutBack(0.0, 1.0, time);
                    break;
            }

            // Example: Start 10, End 20, scaled 0.25 gives 12.5. End below Start also works
            // because dif becomes negative. The value is not clamped.
            float dif = End - Start;
            float value = Start + (float)scaled * dif;
            // Action must be set before Update runs, because unlike the other two callbacks it is
            // not null-checked.
            Action.Invoke(value);
        }
    }
}
