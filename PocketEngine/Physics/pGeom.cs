/*
 * Wraps a Farseer Geom together with the pBody it belongs to. pBoxGeom creates a rectangle
 * geometry in the engine's shared simulation from a box body's size and links the body and geom
 * both ways.
 */
using PocketEngine.Maths;
using PocketEngine.Engine;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;

namespace PocketEngine.Physics
{
    public class pGeom
    {
        private pBody mBody;
        private FarseerGames.FarseerPhysics.Collisions.Geom mGeom;

        public pBody Body
        {
            get { return mBody; }
            set { mBody = value; }
        }
        public FarseerGames.FarseerPhysics.Collisions.Geom Geom
        {
            get { return mGeom; }
            set { mGeom = value; }
        }
    }

    public class pBoxGeom : pGeom
    {
        public pBoxGeom(pBoxBody body)
        {
            // pEngine.Physics.Sim and body.Body must already exist. The rectangle takes its width
            // and height from the pBoxBody.
            Geom = GeomFactory.Instance.CreateRectangleGeom(  pEngine.Physics.Sim, 
                                                                    body.Body, 
                                                                    body.Width, 
                                                                    body.Height);

            Body = body;
            // This back-reference lets the body reach its geom, and it replaces any geom the body
            // held before.
            body.Geom = this;
        }
    }
}
