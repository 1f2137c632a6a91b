namespace FastMath
{
    /// <summary>
    /// Internal, so only code in this assembly can compare against this tolerance.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Epsilon. Equal to 1E-05
        /// </summary>
        public const float Epsilon = 1E-05f;
    }
}
