using PocketEngine.Maths;
using PocketEngine.Engine;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace PocketEngine.Physics
{
    /// <summary>
    /// Wraps a Farseer body.
    /// </summary>
    public class pBody
    {
        private Body mBody;
        private pGeom mGeom;

        public Body Body
        {
            get { return mBody; }
            set { mBody = value; }
        }
        public pGeom Geom
        {
            get { return mGeom; }
            set { mGeom = value; }
        }

        /// <summary>
        /// A copy of the body's centre; set a new pVec2 to move it.
        /// </summary>
        public pVec2 Position
        {
            get { return new pVec2(mBody.Position.X, mBody.Position.Y); }
            set { mBody.Position = new FarseerGames.FarseerPhysics.Mathematics.Vector2(value.X, value.Y); }
        }
        public float Rotation
        {
            get { return mBody.Rotation; }
            set { mBody.Rotation = value; }
        }

        /// <summary>
        /// A static body never moves, and moving ones are pushed out of it.
        /// </summary>
        public bool IsStatic
        {
            get { return mBody.IsStatic; }
            set { mBody.IsStatic = value; }
        }

        public void Impulse(pVec2 impulse)
        {
            mBody.ApplyImpulse(new FarseerGames.FarseerPhysics.Mathematics.Vector2(impulse.X, impulse.Y));
        }
    }

    public class pBoxBody : pBody
    {
        private float mWidth;
        private float mHeight;

        public float Width
        {
            get { return mWidth; }
        }
        public float Height
        {
            get { return mHeight; }
        }

        /// <summary>
        /// Makes a rectangle body in the engine's physics simulator.
        /// </summary>
        public pBoxBody(float width, float height, float mass)
        {
            mWidth = width;
            mHeight = height;
            Body = BodyFactory.Instance.CreateRectangleBody(pEngine.Physics.Sim, width, height, mass);
        }
    }
}
