/*
 * Pairs a physics body with its collision geometry. The constructor only stores both through the
 * properties; it neither links them to each other nor checks for null.
 */
using PocketEngine.Maths;
using PocketEngine.Cameras;
using PocketEngine.Images;
using FarseerGames.FarseerPhysics.Collisions;

namespace PocketEngine.Physics
{
    // Physics Entity - that is, a combination of a body and geom
    public class pEntity
    {
        pBody mBody;
        pGeom mGeom;

        #region Properties

        public pBody Body
        {
            get { return mBody; }
            set { mBody = value; }
        }
        public pGeom Geom
        {
            get { return mGeom; }
            set { mGeom = value; }
        }

        #endregion
        #region Methods and Functions

        public pEntity(pBody body, pGeom geom)
        {
            Body = body;
            Geom = geom;
        }
    }

    #endregion
}
