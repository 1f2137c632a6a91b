namespace FastMath
{
    /// <summary>
    /// Result of a plane intersection test.
    /// </summary>
    public enum PlaneIntersection
    {
        /// <summary>
        /// Plane's front facing.
        /// </summary>
        Front = 0,
        /// <summary>
        /// Plane's back facing.
        /// </summary>
        Back = 1,
        /// <summary>
        /// The plane is intersected.
        /// </summary>
        Intersecting = 2,
    }
}
