using System;

namespace FastMath
{
    public static class Angle
    {
        /// <summary>
        /// The division is done in double and only then cast to float, so each factor is a single
        /// rounding of the exact value, about 57.29578 and 0.01745329.
        /// </summary>
        public const float DegreesPerRadian  = (float)(180.0 / Math.PI);
        public const float RadiansPerDegree = (float)(Math.PI / 180.0);

        /*
         * We also need to provide constants for accurate calculations
         * in other multiple-of-15-degree angles in range from 0 to 360 degrees.
         * Possible SNAPPING usage: 0, 45, 90, 135, 180, 225, 270, 315, 360.
         * Possible MULTIPLE-BASED SNAPPING usage in between: 0, 30, 60, 90, 120, 150, 180, 210, 240, 270, 300, 330, 360.
         * Possible MULTIPLE-BASED SNAPPING usage in between: 0, 15, 30, 45, 60, 75, 90, 105, 120, 135, 150, 165, 180, 195, 210, 225, 240, 255, 270, 285, 300, 315, 330, 345, 360.
         * In radians per multiple-of-15: from 0 to 2*PI (in other words multiply each number above by radian of 15 degrees).
         * Radian of 15 degrees = 0.2617993877991494 (which is 360/24 in radians)
         */

        public const float Degrees015 = 0.2617994f;
        /// <summary>
        /// Each value is a multiple of Degrees015 rounded to float, for example 2 * 0.2617994 =
        /// 0.5235988. Keep them equal to ToRadians of the matching degree count within float
        /// precision.
        /// </summary>
        public const float Degrees030 = 0.5235988f;
        public const float Degrees045 = 0.7853982f;
        public const float Degrees060 = 1.0471976f;
        public const float Degrees075 = 1.3089969f;
        public const float Degrees090 = 1.5707964f;
        public const float Degrees105 = 1.8325957f;
        public const float Degrees120 = 2.0943952f;
        public const float Degrees135 = 2.3561945f;
        public const float Degrees150 = 2.6179938f;
        public const float Degrees165 = 2.8797932f;
        public const float Degrees180 = 3.1415927f;
        public const float Degrees195 = 3.403392f;
        public const float Degrees210 = 3.6651914f;
        public const float Degrees225 = 3.9269907f;
        public const float Degrees240 = 4.1887903f;
        public const float Degrees255 = 4.4505897f;
        public const float Degrees270 = 4.712389f;
        public const float Degrees285 = 4.9741883f;
        public const float Degrees300 = 5.2359877f;
        public const float Degrees315 = 5.497787f;
        public const float Degrees330 = 5.7595863f;
        public const float Degrees345 = 6.021386f;
        public const float Degrees360 = 6.2831855f;

        /*
         * We use float type angle because we speedup performance here;
         * There is no need for super accurate math for angle calculations.
         * This will totally be enough.
         */

        /// <summary>
        /// Convert angle from radians to degrees.
        /// </summary>
        /// <param name="angleInRadians">Angle in radians.</param>
        /// <returns>Angle in degrees.</returns>
        public static float ToDegrees(float angleInRadians)
        {
            return angleInRadians * DegreesPerRadian;
        }

        /// <summary>
        /// Convert angle from degrees to radians.
        /// </summary>
        /// <param name="angleInDegrees">Angle in degrees.</param>
        /// <returns>Angle in radians.</returns>
        public static float ToRadians(float angleInDegrees)
        {
            return angleInDegrees * RadiansPerDegree;
        }

        /// <summary>
        /// Normalize angle in radians to be a value between -PI and +PI radians.
        /// </summary>
        /// <param name="angleInRadians">Angle in radians.</param>
        /// <returns>Angle in radians between -PI and + PI.</returns>
        public static float NormalizeRadians(float angleInRadians)
        {
            // IEEERemainder rounds the quotient to the nearest integer, so the result lands in
            // about [-PI, PI] rather than [0, 2*PI) as the % operator would give. Example: 4.0
            // becomes 4.0 - 6.2831855 = -2.2831855. It works in double and casts back, and
            // Degrees360 is the float value of 2*PI, so results can be slightly off near the
            // bounds.
            return (float)Math.IEEERemainder(angleInRadians, Degrees360);
        }

        /// <summary>
        /// Normalize angle in degrees to be a value between -180 and +180 degrees.
        /// </summary>
        /// <param name="angleInDegrees">Angle in degrees.</param>
        /// <returns>Angle in degrees between -180 and + 180.</returns>
        public static float NormalizeDegrees(float angleInDegrees)
        {
            // Same rounding rule in degrees: 270 becomes -90 and -190 becomes 170. An exact half
            // turn such as 180 or 540 goes to the even quotient, so either +180 or -180 can come
            // back.
            return (float)Math.IEEERemainder(angleInDegrees, 360.0);
        }
    }
}
