using System.Collections.Generic;

namespace PocketEngine.Images
{
    /// <summary>
    /// The frames of an animated image. Images[0] is the one drawn.
    /// </summary>
    public class pAnimImage
    {
        public List<pImage> Images = new List<pImage>();

        public pAnimImage(pImage image)
        {
            Images.Add(image);
        }
    }
}
