// Stand-in for System.Speech, which Mono does not have: a device stand-in. The "default audio
// device" is standard input, each line typed being what the user said; the synthesizer's
// speaker is the console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer
    {
        /// <summary>
        /// "Speaks" by writing the words to the console.
        /// </summary>
        public void SpeakAsync(string textToSpeak)
        {
            Console.WriteLine(textToSpeak);
        }
    }
}

namespace System.Speech.Recognition
{
    public enum RecognizeMode
    {
        Single,
        Multiple
    }

    /// <summary>
    /// Words to say in turn. Each element is a list of alternatives, one of which must be said.
    /// </summary>
    public class Choices
    {
        internal string[] Alternatives;

        public Choices(params string[] alternatives)
        {
            Alternatives = alternatives;
        }
    }

    public class GrammarBuilder
    {
        internal List<string[]> Elements = new List<string[]>();

        /// <summary>
        /// Each word of the phrase must be said, in order.
        /// </summary>
        public void Append(string phrase)
        {
            foreach (string word in phrase.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                Elements.Add(new[] { word });
        }

        public void Append(Choices alternateChoices)
        {
            Elements.Add(alternateChoices.Alternatives);
        }
    }

    public class Grammar
    {
        internal List<string[]> Elements;
        public bool Enabled = true;

        public Grammar(GrammarBuilder builder)
        {
            Elements = new List<string[]>(builder.Elements);
        }

        /// <summary>
        /// The grammar's own words when the said words match it element by element, ignoring case;
        /// otherwise null.
        /// </summary>
        internal string Match(string[] said)
        {
            if (said.Length != Elements.Count)
                return null;
            string[] words = new string[said.Length];
            for (int i = 0; i < said.Length; i++)
            {
                words[i] = Elements[i].FirstOrDefault(w => string.Equals(w, said[i], StringComparison.OrdinalIgnoreCase));
                if (words[i] == null)
                    return null;
            }
            return string.Join(" ", words);
        }
    }

    public class RecognitionResult
    {
        public string Text;
        public float Confidence;
    }

    public class SpeechRecognizedEventArgs : EventArgs
    {
        public RecognitionResult Result;
    }

    public class SpeechRecognitionEngine
    {
        private readonly List<Grammar> mGrammars = new List<Grammar>();

        public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;

        public void UnloadAllGrammars()
        {
            lock (mGrammars)
                mGrammars.Clear();
        }

        public void LoadGrammar(Grammar grammar)
        {
            lock (mGrammars)
                mGrammars.Add(grammar);
        }

        /// <summary>
        /// Standard input is the microphone; it is read when listening starts.
        /// </summary>
        public void SetInputToDefaultAudioDevice()
        {
        }

        /// <summary>
        /// Listens on a background thread: each line that matches an enabled grammar raises
        /// SpeechRecognized with confidence 1. Multiple goes on until input ends; Single stops
        /// after the first recognition.
        /// </summary>
        public void RecognizeAsync(RecognizeMode mode)
        {
            IO.TextReader input = Console.In;
            Thread listener = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    string[] said = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    string text;
                    lock (mGrammars)
                        text = mGrammars.Where(g => g.Enabled).Select(g => g.Match(said)).FirstOrDefault(t => t != null);
                    if (text == null)
                        continue;
                    EventHandler<SpeechRecognizedEventArgs> handler = SpeechRecognized;
                    if (handler != null)
                        handler(this, new SpeechRecognizedEventArgs { Result = new RecognitionResult { Text = text, Confidence = 1 } });
                    if (mode == RecognizeMode.Single)
                        break;
                }
            });
            listener.IsBackground = true;
            listener.Start();
        }
    }
}
