/*
 * At construction, trains a 6-24-1 network to tell whether a point lies inside an axis-aligned
 * rectangle, using 1000 random examples one at a time and printing the error after each.
 * PointInRect then feeds a query in the same input order and prints the single output rather than
 * returning it.
 */
using System;

namespace PocketEngine.NeuralNetworks
{
    public class pNh_PointInRect
    {
        internal pNeuralNet Net;

        public pNh_PointInRect()
        {
            // px py rx ry rw rh 
            // 6 for inputs
            // 24 for hiddens
            // 1 for result.
            Net = new pNeuralNet(6,24,1);

            // Seeding with the tick count gives different samples, and so a differently trained
            // net, on each run.
            Random rnd = new Random(Environment.TickCount);
            int iterations = 1000;

            //Train it!
            Console.WriteLine("Training begins.");
            while (iterations > 0)
            {
                // Create SetUp.
                double[] inputs = new double[6];
                double[] outputs = new double[1];

                double rx, ry, rw, rh;

                double px = rnd.NextDouble();
                double py = rnd.NextDouble();
                rx = rnd.NextDouble();
                ry = rnd.NextDouble();
                rw = rnd.NextDouble();
                rh = rnd.NextDouble();

                // The order px, rw, ry, py, rh, rx must match PointInRect exactly.
                inputs[0] = px;
                inputs[1] = rw;
                inputs[2] = ry;
                inputs[3] = py;
                inputs[4] = rh;
                inputs[5] = rx;

                // Check
                if( px >= rx && px <= rx+rw && py >= ry && py <= ry+rh)
                {
                    // in
                    outputs[0] = 1;
                }
                else
                {
                    // out
                    outputs[0] = 0;
                }

                // The target is 1 when px lies in [rx, rx+rw] and py lies in [ry, ry+rh]; for
                // example px 0.5 with rx 0.3 and rw 0.4 falls in [0.3, 0.7].
                Net.Train(inputs, outputs, 1);

                Console.WriteLine("Error:" + Net.Error);

                iterations--;
            }
            Console.WriteLine("Training ends.");
        }

        public void PointInRect(float px, float py, float rx, float ry, float rw, float rh)
        {

            double[] inputs = new double[6];
            double[] outputs = new double[1];

            inputs[0] = px;
            inputs[1] = rw;
            inputs[2] = ry;
            inputs[3] = py;
            inputs[4] = rh;
            inputs[5] = rx;

            outputs = Net.Run(inputs);


            Console.WriteLine("PIR:" + outputs[0]);
        }
    }
}
