/*
 * Trains small networks and checks that their error falls and their outputs land near the targets.
 * The tests cover samples built from plain vectors and from an image, plus the console output of
 * the point-in-rectangle helper, which is captured and restored.
 */
using System;
using System.IO;
using NeuronDotNet.Core;
using PocketEngine.Images;
using PocketEngine.NeuralNetworks;
using Xunit;

namespace Tests
{
	public class NeuralNetTests
	{
		[Fact]
		public void ANetLearnsOrFromTrainingData()
		{
			double[][] inputs = { new double[] { 0, 0 }, new double[] { 0, 1 }, new double[] { 1, 0 }, new double[] { 1, 1 } };
			// The OR truth table, one target for each input pair.
			double[] targets = { 0, 1, 1, 1 };
			pTrainingData data = new pTrainingData(2, 1);
			for (int i = 0; i < 4; i++)
				data.AddSample(new pTrainingSample { Sample = new TrainingSample(inputs[i], new[] { targets[i] }) });

			pNeuralNet net = new pNeuralNet(2, 4, 1);
			// One pass sets a baseline error, which 2000 more passes must cut to under a tenth.
			net.Train(data, 1);
			double first = net.Error;
			net.Train(data, 2000);
			Assert.True(net.Error < first / 10, first + " then " + net.Error);
			for (int i = 0; i < 4; i++)
				Assert.InRange(net.Run(inputs[i])[0], targets[i] - 0.2, targets[i] + 0.2);
		}

		[Fact]
		public void AnImageGivesOneSampleThatANetLearns()
		{
			GlThread.Run(() =>
			{
				// 2x2 RGBA: a bright pixel, then three dark ones.
				byte[] pixels = { 200, 100, 50, 255, 10, 20, 30, 255, 0, 0, 0, 255, 40, 30, 20, 255 };
				pTS_pImage shape = new pTS_pImage { Image = new pImage(pixels, 2, 2, pImageFormat.Rgba) };
				shape.Create();
				// Shape only gives one input per pixel: 1 for the bright pixel and 0 for each dark
				// one.
				Assert.Equal(new[] { 1.0, 0, 0, 0 }, shape.Sample.InputVector);
				Assert.Equal(new[] { 1.0 }, shape.Sample.OutputVector);

				pTS_pImage colour = new pTS_pImage { Image = shape.Image, ShapeOnly = false };
				colour.Create();
				// With colour, each of the four pixels gives three inputs and alpha is left out;
				// the first is 200 / 255.
				Assert.Equal(12, colour.Sample.InputVector.Length);
				Assert.Equal(200 / 255.0, colour.Sample.InputVector[0], 5);

				pTrainingData data = new pTrainingData(4, 1);
				data.AddSample(shape);
				pNeuralNet net = new pNeuralNet(4, 3, 1);
				net.Train(data, 500);
				Assert.True(net.Run(shape.Sample.InputVector)[0] > 0.9);
			});
		}

		[Fact]
		public void PointInRectTrainsAsItIsMadeAndAnswersBetweenZeroAndOne()
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				new pNh_PointInRect().PointInRect(0.5f, 0.5f, 0.2f, 0.2f, 0.6f, 0.6f);
			}
			finally
			{
				Console.SetOut(console);
			}
			string[] lines = output.ToString().Trim().Split('\n');
			// Captured output lines: the checks expect an error line at index 1 and the answer on
			// the last line, which must lie between 0 and 1.
			Assert.Equal(1003, lines.Length);
			Assert.StartsWith("Error:", lines[1]);
			Assert.StartsWith("PIR:", lines[1002]);
			Assert.InRange(double.Parse(lines[1002].Substring(4)), 0, 1);
		}
	}
}
