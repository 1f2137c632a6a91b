/*
 * Builds neural-network training samples: a subclass's Create fills Sample, which pTrainingData
 * then adds to a set. pTS_pImage reads an image's byte stream pixel by pixel and turns it into
 * inputs, with one output fixed at 1.0. ShapeOnly chooses between one thresholded value per pixel
 * and three scaled colour values. Image must be assigned before Create runs.
 */
using PocketEngine.Images;
using NeuronDotNet.Core;
using System.Drawing;
using System.Windows.Forms;
using NeuronDotNet.Core.Backpropagation;

namespace PocketEngine.NeuralNetworks
{
    public class pTrainingSample
    {
        public TrainingSample Sample;

        public virtual void Create()
        {
        }
    }

    public class pTS_pImage : pTrainingSample
    {
        public pImage Image;
        public bool ShapeOnly = true;

        public override void Create()
        {
            System.IO.MemoryStream str = Image.ToStream();

            // The input length depends only on width, height and ShapeOnly, not on the stream's
            // actual length.
            int count = 0;
            if (ShapeOnly)
            {
                count = Image.Width * Image.Height;
            }
            else
            {
                count = Image.Width * Image.Height * 3;
            }

            double[] pixels = new double[count];
            double[] output = new double[1];
            int i = 0;

            // Each pass consumes one pixel: three colour bytes, plus a fourth when BytesPerPixel
            // is 4.
            while (str.Position < str.Length)
            {
                int r = str.ReadByte();
                int g = str.ReadByte();
                int b = str.ReadByte();

                // 4 bytes/pixel? This accounts for the alpha byte.
                if (Image.BytesPerPixel == 4)
                {
                    str.ReadByte();
                }

                if (ShapeOnly)
                {
                    // This is an integer average. For example, 40, 30 and 30 give 100 / 3 = 33,
                    // which is above 32, so the pixel becomes 1.0; an average of 32 or less gives
                    // 0.0.
                    if ((r + g + b) / 3 > 32)
                    {
                        pixels[i] = 1.0;
                    }
                    else
                    {
                        pixels[i] = 0.0;
                    }
                    i++;
                }
                else
                {
                    // Dividing by 255 maps each byte into 0..1, so 128 becomes about 0.502.
                    pixels[i] = (float)r / 0xFF;
                    pixels[i + 1] = (float)g / 0xFF;
                    pixels[i + 2] = (float)b / 0xFF;
                    i += 3;
                }
            }

            // Every sample built here is labelled with the same single target of 1.0.
            output[0] = 1.0;
            Sample = new TrainingSample(pixels, output);
        }
    }
}
