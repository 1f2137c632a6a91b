/*
 * Replaces standard input with scripted lines, builds a speech pattern of a fixed phrase followed
 * by a choice, and records what a registered processor receives. The second test runs PocketBattle
 * as a child process, types a greeting and a quit phrase into it, then checks its exit code, its
 * output and the prefab file it writes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Speech.Recognition;
using System.Threading;
using System.Threading.Tasks;
using PocketEngine.Engine;
using Xunit;

namespace Tests
{
	public class SpeechTests
	{
		class Recorder : pSpeechProcessor
		{
			public readonly List<string> Heard = new List<string>();

			public override void UserSaid(string thesewords, float thissure, SpeechRecognizedEventArgs evt)
			{
				lock (Heard)
					Heard.Add(thesewords + " " + thissure);
			}
		}

		[Fact]
		public void AGrammarReachesARegisteredProcessorForAMatchingLineOnly()
		{
			// The engine's setup has made the recognizer and loaded the quit phrases.
			GlThread.Run(() => { });
			TextReader microphone = Console.In;
			// Only "Fire the LASER" fits phrase-then-choice: "fire the" lacks the choice and "fire
			// the cannon now" has an extra word, so exactly one entry is expected.
			Console.SetIn(new StringReader("hello\nFire the LASER\nfire the\nfire the cannon now\n"));
			try
			{
				pEngine.Speech.NewSpeechPattern();
				pEngine.Speech.AddPhrase("fire the");
				pEngine.Speech.AddChoice("laser", "cannon");
				pEngine.Speech.FinishSpeechPattern();
				Recorder recorder = new Recorder();
				pEngine.AddSpeechProcessor(recorder);

				pEngine.Speech.StartToListen();
				// The sleep gives listening time to consume the lines before Heard is read under
				// the same lock UserSaid takes.
				Thread.Sleep(500);
				lock (recorder.Heard)
					Assert.Equal(new[] { "fire the laser 1" }, recorder.Heard);
			}
			finally
			{
				// Restoring the saved reader keeps later tests from reading the scripted lines.
				Console.SetIn(microphone);
			}
		}

		[Fact]
		public void PocketBattleSaysGoodbyeAndEndsOnAQuitPhrase()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			Directory.CreateDirectory(Path.Combine(dir, "Content/Prefabs"));
			string prefab = Path.Combine(dir, "Content/Prefabs/Base1.prefab");
			// Deleting the prefab first means the final File.Exists check shows this run wrote it.
			File.Delete(prefab);

			ProcessStartInfo start = new ProcessStartInfo("mono", "PocketBattle.exe");
			start.WorkingDirectory = dir;
			start.UseShellExecute = false;
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			using (Process battle = Process.Start(start))
			{
				battle.StandardInput.WriteLine("hello");
				battle.StandardInput.WriteLine("game exit");
				battle.StandardInput.Close();
				// Reading output asynchronously before waiting keeps the child from blocking on a
				// full output pipe while WaitForExit waits.
				Task<string> output = battle.StandardOutput.ReadToEndAsync();
				bool ended = battle.WaitForExit(60000);
				if (!ended)
					battle.Kill();
				Assert.True(ended, "still running after a minute");

				Assert.Equal(0, battle.ExitCode);
				Assert.Contains(pEngine.WelcomeMessage, output.Result);
				Assert.EndsWith(pEngine.GoodbyeMessage, output.Result.TrimEnd());
				Assert.True(File.Exists(prefab));
			}
		}
	}
}
