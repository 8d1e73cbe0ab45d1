// A replacement of the ZoomEngine.Animation tweening library, written from the game's calls.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZoomEngine.Animation
{
    /// <summary>
    /// Advances every started animation by the elapsed game time; Game1 calls Update itself.
    /// </summary>
    public class ClockManager
    {
        internal List<Func<double, bool>> running = new List<Func<double, bool>>();

        public ClockManager(Game game) { }

        public void Update(GameTime gameTime)
        {
            double seconds = gameTime.ElapsedGameTime.TotalSeconds;

            for (int i = running.Count - 1; i >= 0; i--)
            {
                if (!running[i](seconds))
                    running.RemoveAt(i);
            }
        }
    }

    public static class ProgressTransforms
    {
        /// <summary>Eases out: fast at first, slow to settle.</summary>
        public static Func<float, float> Decelerate(float power)
        {
            return p => 1 - (float)Math.Pow(1 - p, power);
        }

        /// <summary>Eases in: slow at first, fast at the end.</summary>
        public static Func<float, float> Accelerate(float power)
        {
            return p => (float)Math.Pow(p, power);
        }
    }

    /// <summary>
    /// Waits BeginOffset seconds, then for Duration seconds hands Apply the value between From
    /// and To, ending on To exactly.
    /// </summary>
    public abstract class FromToAnimation<T>
    {
        ClockManager clock;
        double time;

        public T From { get; set; }
        public T To { get; set; }
        public double Duration { get; set; }
        public double BeginOffset { get; set; }
        public Func<float, float> ProgressTransform { get; set; }
        public Action<T> Apply { get; set; }

        protected FromToAnimation(ClockManager clock)
        {
            this.clock = clock;
        }

        public void Start()
        {
            time = 0;
            clock.running.Add(Advance);
        }

        protected abstract T Lerp(T from, T to, float amount);

        /// <summary>Answers false once the animation has ended.</summary>
        bool Advance(double seconds)
        {
            time += seconds;
            if (time < BeginOffset)
                return true;

            float p = (float)((time - BeginOffset) / Duration);
            if (p >= 1)
            {
                Apply(To);
                return false;
            }

            if (ProgressTransform != null)
                p = ProgressTransform(p);
            Apply(Lerp(From, To, p));
            return true;
        }
    }

    public class Vector2FromToAnimation : FromToAnimation<Vector2>
    {
        public Vector2FromToAnimation(ClockManager clock) : base(clock) { }

        protected override Vector2 Lerp(Vector2 from, Vector2 to, float amount)
        {
            return Vector2.Lerp(from, to, amount);
        }
    }

    public class FloatFromToAnimation : FromToAnimation<float>
    {
        public FloatFromToAnimation(ClockManager clock) : base(clock) { }

        protected override float Lerp(float from, float to, float amount)
        {
            return MathHelper.Lerp(from, to, amount);
        }
    }
}
