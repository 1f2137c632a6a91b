using System;
using System.Linq;

namespace PocketEngine.Maths
{
    /// <summary>
    /// Mutable reference type: copies share state unless made with the copy constructor.
    /// </summary>
    public class pVec2
    {
        public float X;
        public float Y;

        /// <summary>
        /// Initialises a new pVec2 from the specified values.
        /// </summary>
        public pVec2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public pVec2()
        {
            X = Y = 0;
        }

        /// <summary>
        /// Initialises a new pVec2 which matches the values in another.
        /// </summary>
        public pVec2(pVec2 from)
        {
            X = from.X;
            Y = from.Y;
        }

        /// <summary>
        /// Normalise this vector so that it has a length of 1, while retaining its overall direction.
        /// </summary>
        public void Normalize()
        {
            float length = (float)Math.Sqrt((X * X) + (Y * Y));
            // Near-zero lengths are treated as 1 so a zero vector is left unchanged instead of
            // being divided into NaN or Infinity. For example, (0.00003, 0.00004) has length
            // 0.00005 and stays as it is.
            if (length < 0.0001)
                length = 1;
            X /= length;
            Y /= length;
        }

        /// <summary>
        /// Get the length of this vector.
        /// </summary>
        public float Length()
        {
            return (float)Math.Sqrt((X * X) + (Y * Y));
        }
    }
}
