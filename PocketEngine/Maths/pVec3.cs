namespace PocketEngine.Maths
{
    /// <summary>
    /// Mutable reference type, like pVec2.
    /// </summary>
    public class pVec3
    {
        public float X;
        public float Y;
        public float Z;

        public pVec3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
