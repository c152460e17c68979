using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Lormemex.Cogs.Runtime;

namespace Lormemex.Cogs.Animation
{
    /// <summary>
    /// Plays animations: once a frame, before the runtime renders, each playing animation is updated with
    /// its time normalised to [0,1] over its <see cref="Animation.Duration"/> (in seconds) from its
    /// <see cref="Animation.StartTime"/>, in one batch of camera changes; after the frame has rendered, the next
    /// one is requested while any animation plays. The runtime hands one out through its <see cref="GenericRuntime.Services"/>.
    /// </summary>
    public class AnimationManager : IDisposable
    {
        private readonly GenericRuntime runtime;
        /// <summary>
        /// Monotonic clock. StartTime values are seconds since the manager was created.
        /// </summary>
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly List<Animation> playing = new List<Animation>();

        public AnimationManager(GenericRuntime runtime)
        {
            this.runtime = runtime;
            runtime.PreRender += OnPreRender;
            runtime.PostRender += OnPostRender;
        }

        /// <summary>
        /// Occurs when an animation has played to its end or was stopped.
        /// </summary>
        public event EventHandler<AnimationCompletedEventArgs> AnimationCompleted;

        /// <summary>
        /// Starts an animation now, or restarts it if it plays; it is initialized at once and updated from the next frame on.
        /// </summary>
        public void Play(Animation animation)
        {
            // A restart resets StartTime and reruns Init without adding a second list entry.
            animation.StartTime = clock.Elapsed.TotalSeconds;
            animation.Init();
            if (!playing.Contains(animation))
            {
                playing.Add(animation);
            }
            SetAnimating();
            // Requests a frame so that updates begin even when nothing else asks for rendering.
            runtime.TriggerUpdate();
        }

        /// <summary>
        /// Stops a playing animation where it is.
        /// </summary>
        public void Stop(Animation animation)
        {
            // Stopping an animation that is not playing does nothing. A stopped animation gets no
            // final Update(1) and no Completed call.
            if (playing.Remove(animation))
            {
                SetAnimating();
                AnimationCompleted?.Invoke(this, new AnimationCompletedEventArgs(animation, true));
            }
        }

        private void OnPreRender(object sender, EventArgs e)
        {
            double now = clock.Elapsed.TotalSeconds;
            // Every camera change made by the animations this frame falls inside one Begin/End
            // batch.
            runtime.Scene.BeginCameraUpdate();
            // Iterates over a copy because finished animations are removed inside the loop and
            // handlers may call Play or Stop.
            foreach (var animation in playing.ToList())
            {
                // A Duration of zero or less jumps straight to the end. Example: Duration 2,
                // started 0.5 s ago, gives 0.25.
                double time = animation.Duration > 0 ? (now - animation.StartTime) / animation.Duration : 1;
                if (time < 1)
                {
                    animation.Update(System.Math.Max(time, 0));
                    continue;
                }
                // The last update always gets exactly 1, even on a late frame. The animation is
                // removed before the event is raised.
                animation.Update(1);
                animation.Completed();
                playing.Remove(animation);
                AnimationCompleted?.Invoke(this, new AnimationCompletedEventArgs(animation));
            }
            runtime.Scene.EndCameraUpdate();
            SetAnimating();
        }

        private void OnPostRender(object sender, EventArgs e)
        {
            // Frames keep coming only while something plays. Otherwise rendering waits for the
            // next request.
            if (playing.Count > 0)
            {
                runtime.TriggerUpdate();
            }
        }

        private void SetAnimating()
        {
            runtime.Scene.Animating = playing.Count > 0;
        }

        public void Dispose()
        {
            runtime.PreRender -= OnPreRender;
            runtime.PostRender -= OnPostRender;
            // Cleared animations raise no AnimationCompleted.
            playing.Clear();
            SetAnimating();
        }
    }
}
