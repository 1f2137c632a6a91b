using System.Speech.Recognition;

namespace PocketEngine.Engine
{
    /// <summary>
    /// Receives every recognized phrase once added with pEngine.AddSpeechProcessor.
    /// </summary>
    public abstract class pSpeechProcessor
    {
        /// <param name="thesewords">The words of the grammar that matched.</param>
        /// <param name="thissure">The recognizer's confidence, 0 to 1.</param>
        /// <param name="evt">The recognizer's own event.</param>
        public abstract void UserSaid(string thesewords, float thissure, SpeechRecognizedEventArgs evt);
    }
}
