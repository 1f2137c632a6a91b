using PocketEngine.Maps;
using PocketEngine.Images;
using FastMath;
using PocketEngine.Engine;
using PocketEngine.Physics;

namespace PocketEngine.Particles
{
    /// <summary>
    /// Contains data about a particle. Note that particles are simulated without rendering.
    /// </summary>
    public class pParticle
    {
        /// <summary>
        /// The image used for drawing.
        /// </summary>
        public pImage Visual;

        /// <summary>
        /// The location of this particle.
        /// </summary>
        public Vector3 Position;

        /// <summary>
        /// The Inertia of this particle.
        /// </summary>
        public Vector3 Inertia;

        /// <summary>
        /// Determines whether or not to cast light.
        /// </summary>
        public bool CastLight;

        /// <summary>
        /// The physics controling this particle.
        /// </summary>
        public pEntity Entity;

        /// <summary>
        /// Overwritten from the body on each update while Simulated is true.
        /// </summary>
        public float Rotation;

        /// <summary>
        /// The size of the particle.
        /// </summary>
        public float Size = 1f;

        /// <summary>
        /// The sizing factor.
        /// </summary>
        public float SizeInc = 1f;

        /// <summary>
        /// The color.
        /// </summary>
        public pColor Color = pColor.White;

        /// <summary>
        /// The drag (set higher to increase the movement of the particle.)
        /// </summary>
        public float Drag = 1f;

        /// <summary>
        /// The alpha.
        /// </summary>
        public float Alpha = 1f;

        /// <summary>
        /// The alpha decline factor.
        /// </summary>
        public float Decline = 0.95f;

        /// <summary>
        /// The amount to scale by. (Used when drawing.)
        /// </summary>
        public float Scale = 1f;

        /// <summary>
        /// Defaults to true, so Update reads Entity unless this is cleared first.
        /// </summary>
        public bool Simulated = true;

        public pParticle(pImage img)
        {
            Visual = img;
        }

        /// <summary>
        /// Leaves Visual null.
        /// </summary>
        public pParticle() { }

        /// <summary>
        /// Simulated particles copy position and rotation from the body, with Z fixed at 8. Others
        /// move by Inertia. Fading and sizing apply in both cases.
        /// </summary>
        public virtual void Update(pMap map)
        {
            if (Simulated)
            {
                Position = new Vector3(Entity.Body.Position.X, Entity.Body.Position.Y, 8);
                Rotation = Entity.Body.Rotation;
            }
            else
            {
                // Moves before damping, so each step uses the inertia left from the previous step.
                Position = Position + Inertia;
                Inertia *= Drag;

                // While above zero and falling faster than 6 per step, the fall is slowed by 0.1
                // each step.
                if (Position.Z > 0 && Inertia.Z < -6)
                    Inertia.Z += 0.1f;
            }

            // Fades geometrically. With Decline 0.95, alpha is about 0.60 after 10 updates and
            // never reaches exactly zero.
            Alpha *= Decline;
            Size *= SizeInc;
        }

        public virtual void Draw() { }

        /// <summary>
        /// A copy of this template, of the same type, with the given colour. A simulated copy gets
        /// its own box body the particle's size in pEngine.Physics. A unit square weighs 256, so
        /// sideways impulses of up to 2048 move a size 1 particle at most 8 units per unit of
        /// simulated time.
        /// </summary>
        public virtual pParticle Clone(pColor col)
        {
            pParticle copy = (pParticle)MemberwiseClone();
            copy.Color = col;
            if (copy.Simulated)
            {
                pBoxBody body = new pBoxBody(Size, Size, Size * Size * 256);
                copy.Entity = new pEntity(body, new pBoxGeom(body));
            }
            return copy;
        }

    }
}
