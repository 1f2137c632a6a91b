using PocketEngine.Engine;

namespace PocketEngine.Scripting
{
    /// <summary>
    /// The running application, as pEngine.Host.
    /// </summary>
    public class pHost
    {
        public pEngine Engine;
    }
}
