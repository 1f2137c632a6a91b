using System;
using System.Linq;
using System.Speech.Recognition;
using PocketEngine.Engine;

namespace PocketEngine.Scripting
{
    /// <summary>
    /// The built-in voice hook: the quit phrases that pEngine's setup loads (program, game,
    /// application or engine, then quit, exit, terminate or abort; or exit alone) say goodbye
    /// and end the process.
    /// </summary>
    public class pSP_System : pSpeechProcessor
    {
        private static readonly string[] Subjects = { "program", "game", "application", "engine" };
        private static readonly string[] Verbs = { "quit", "exit", "terminate", "abort" };

        public override void UserSaid(string thesewords, float thissure, SpeechRecognizedEventArgs evt)
        {
            string[] words = thesewords.ToLower().Split(' ');
            bool quit = (words.Length == 1 && words[0] == "exit")
                || (words.Length == 2 && Subjects.Contains(words[0]) && Verbs.Contains(words[1]));
            if (!quit)
                return;

            pEngine.Speech.Say(pEngine.GoodbyeMessage);
            Environment.Exit(0);
        }
    }
}
