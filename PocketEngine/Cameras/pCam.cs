/*
 * Holds a 2D camera's view position, rotation and scale. Activate publishes one instance through
 * the static Active field as the current camera. Translate and Turn add deltas to the stored
 * values, while the properties overwrite them.
 */
using PocketEngine.Maths;

namespace PocketEngine.Cameras
{
    public class pCam
    {
        /// <summary>
        /// Null until some camera calls Activate. Each call replaces the previous camera, so the
        /// last one activated is current.
        /// </summary>
        public static pCam Active;

        private float mViewX;
        private float mViewY;
        private float mRot;
        /// <summary>
        /// Starts at 1. This public field and ViewScale read and write the same value.
        /// </summary>
        public  float mViewScale = 1f;

        public void Activate()
        {
            Active = this;
        }

        public float ViewX
        {
            get { return mViewX; }
            set { mViewX = value; }
        }
        public float ViewY
        {
            get { return mViewY; }
            set { mViewY = value; }
        }
        public float ViewRotation
        {
            get { return mRot; }
            set { mRot = value; }
        }
        public float ViewScale
        {
            get { return mViewScale; }
            set { mViewScale = value; }
        }

        public void Translate(pVec2 val)
        {
            mViewX += val.X;
            mViewY += val.Y;
        }
        public void Turn(float val)
        {
            mRot += val;
        }
    }

}
