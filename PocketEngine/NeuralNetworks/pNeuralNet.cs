/*
 * Wraps a three-layer backpropagation network in which a linear input layer feeds a sigmoid hidden
 * layer, which feeds a sigmoid output layer. The constructor builds and initializes it. Either
 * Train overload runs learning passes, after which Error gives the mean squared error and Run maps
 * an input array to the output layer's values.
 */
using PocketEngine.Engine;
using System.Windows.Forms;
using NeuronDotNet.Core;
using NeuronDotNet.Core.Backpropagation;

namespace PocketEngine.NeuralNetworks
{
    public class pNeuralNet
    {
        ActivationLayer Input;
        ActivationLayer Hidden;
        ActivationLayer Output;

        BackpropagationNetwork Network;

        /// <summary>
        /// Initializes a new Neural Net.
        /// </summary>
        /// <param name="inputs">Number of inputs.</param>
        /// <param name="hiddens">Number of hidden neurons.</param>
        /// <param name="outputs">Number of outputs.</param>
        public pNeuralNet(int inputs, int hiddens, int outputs)
        {
            // Create layers.
            Input = new LinearLayer(inputs);
            Hidden = new SigmoidLayer(hiddens);
            Output = new SigmoidLayer(outputs);

            // Connect the layers.
            BackpropagationConnector inHidden = new BackpropagationConnector(Input, Hidden);
            BackpropagationConnector hiddenOut = new BackpropagationConnector(Hidden, Output);

            // Initialize the networks.
            Network = new BackpropagationNetwork(Input, Output);
            Network.Initialize();
        }

        public void Train(pTrainingData data, int count)
        {
            // Each loop runs one epoch, so a count of 5 gives five passes over data.Set.
            for (int i = 0; i < count; i++)
                Network.Learn(data.Set, 1);
        }

        public void Train(double[] inputs, double[] outputs, int count)
        {
            TrainingSample dataSample = new TrainingSample(inputs, outputs);

            // The set's sizes come from the arrays, so they must match the layer sizes given to
            // the constructor.
            TrainingSet dataSet = new TrainingSet(inputs.Length, outputs.Length);
            dataSet.Add(dataSample);

            for (int i = 0; i < count; i++)
                Network.Learn(dataSet, 1);
        }

        public double Error
        {
            get { return Network.MeanSquaredError; }
        }

        /// <summary>
        /// Runs the Neural Network.
        /// </summary>
        /// <param name="inputs">Network's inputs.</param>
        /// <returns>Network's result.</returns>
        public double[] Run(double[] inputs)
        {
            return Network.Run(inputs);
        }
    }
}
