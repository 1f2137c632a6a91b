// Stand-in for the Farseer physics library, which no package registry serves: the members that
// PocketEngine calls, doing the real work in a small way. Gravity and impulses move the bodies
// that are not static; a moving body's rectangle is pushed out of the static rectangles it
// enters and stops on that axis. Moving bodies do not hit each other, and nothing turns.
using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Mathematics
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        public Vector2 Position;
        internal Vector2 LinearVelocity;

        /// <summary>
        /// Where the body was before the last step.
        /// </summary>
        internal Vector2 OldPosition;
        public float Rotation;
        internal float Mass = 1;
        public bool IsStatic;

        /// <summary>
        /// Changes the velocity by impulse / Mass.
        /// </summary>
        public void ApplyImpulse(Vector2 impulse)
        {
            LinearVelocity.X += impulse.X / Mass;
            LinearVelocity.Y += impulse.Y / Mass;
        }
    }
}

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>
    /// A rectangle centred on its body's position.
    /// </summary>
    public class Geom
    {
        internal Body Body;
        internal float Width;
        internal float Height;
    }
}

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        public static readonly BodyFactory Instance = new BodyFactory();

        /// <summary>
        /// Makes a body and adds it to the simulator.
        /// </summary>
        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
        {
            Body body = new Body();
            body.Mass = mass;
            physicsSimulator.Add(body);
            return body;
        }
    }

    public class GeomFactory
    {
        public static readonly GeomFactory Instance = new GeomFactory();

        /// <summary>
        /// Makes a rectangle on the body and adds it to the simulator.
        /// </summary>
        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height)
        {
            Geom geom = new Geom();
            geom.Body = body;
            geom.Width = width;
            geom.Height = height;
            physicsSimulator.Add(geom);
            return geom;
        }
    }
}

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        private readonly Vector2 Gravity;
        private readonly List<Body> mBodies = new List<Body>();
        private readonly List<Geom> mGeoms = new List<Geom>();

        public PhysicsSimulator(Vector2 gravity)
        {
            Gravity = gravity;
        }

        public void Add(Body body)
        {
            mBodies.Add(body);
        }

        public void Add(Geom geom)
        {
            mGeoms.Add(geom);
        }

        /// <summary>
        /// Steps every moving body by dt, then pushes its rectangles out of the static ones.
        /// </summary>
        public void Update(float dt)
        {
            List<Geom> still = mGeoms.FindAll(g => g.Body.IsStatic);
            foreach (Body body in mBodies)
            {
                if (body.IsStatic)
                    continue;
                body.OldPosition = body.Position;
                body.LinearVelocity.X += Gravity.X * dt;
                body.LinearVelocity.Y += Gravity.Y * dt;
                body.Position.X += body.LinearVelocity.X * dt;
                body.Position.Y += body.LinearVelocity.Y * dt;
            }
            foreach (Geom geom in mGeoms)
            {
                if (geom.Body.IsStatic)
                    continue;
                foreach (Geom wall in still)
                    PushOut(geom, wall);
            }
        }

        private static void PushOut(Geom geom, Geom wall)
        {
            Body body = geom.Body;
            float reachX = (geom.Width + wall.Width) / 2;
            float reachY = (geom.Height + wall.Height) / 2;
            float dx = body.Position.X - wall.Body.Position.X;
            float dy = body.Position.Y - wall.Body.Position.Y;
            if (Math.Abs(dx) >= reachX || Math.Abs(dy) >= reachY)
                return;
            // Back out across the side the body came in by: the axis on which it was clear of the
            // wall before the step, else the shallower one.
            float oldDx = body.OldPosition.X - wall.Body.Position.X;
            float oldDy = body.OldPosition.Y - wall.Body.Position.Y;
            bool alongY = Math.Abs(oldDy) >= reachY || (Math.Abs(oldDx) < reachX && reachY - Math.Abs(dy) <= reachX - Math.Abs(dx));
            if (alongY)
            {
                body.Position.Y = wall.Body.Position.Y + (oldDy < 0 ? -reachY : reachY);
                body.LinearVelocity.Y = 0;
            }
            else
            {
                body.Position.X = wall.Body.Position.X + (oldDx < 0 ? -reachX : reachX);
                body.LinearVelocity.X = 0;
            }
        }
    }
}
