namespace PocketEngine.Images
{
    /// <summary>
    /// Pixel layout of a pImage: Rgb is 3 bytes a pixel, Rgba 4, Depth 1.
    /// </summary>
    public enum pImageFormat
    {
        Rgb,
        Rgba,
        Depth
    }
}
