namespace FastMath
{
    /// <summary>
    /// The type of containment between two objects.
    /// </summary>
    public enum Containment
    {
        /// <summary>
        /// The objects are completely outside of each other.
        /// </summary>
        Outside = 0,
        /// <summary>
        /// The objects are intersecting at borders but not in full.
        /// </summary>
        Intersecting = 1,
        /// <summary>
        /// One object is completely inside of another object.
        /// </summary>
        Inside = 2,
    }
}
