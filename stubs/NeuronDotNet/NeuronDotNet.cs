// Stand-in for the NeuronDotNet neural network library, which no package registry serves: the
// members that PocketEngine calls, as a small real backpropagation network (layers joined by
// weighted connectors, trained by gradient descent on the squared error).
using System;
using System.Collections.Generic;

namespace NeuronDotNet.Core
{
    public class TrainingSample
    {
        public double[] InputVector;
        public double[] OutputVector;

        public TrainingSample(double[] inputVector, double[] outputVector)
        {
            InputVector = inputVector;
            OutputVector = outputVector;
        }
    }

    public class TrainingSet
    {
        internal int InputVectorLength;
        internal int OutputVectorLength;
        internal List<TrainingSample> TrainingSamples = new List<TrainingSample>();

        public TrainingSet(int inputVectorLength, int outputVectorLength)
        {
            InputVectorLength = inputVectorLength;
            OutputVectorLength = outputVectorLength;
        }

        public void Add(TrainingSample sample)
        {
            TrainingSamples.Add(sample);
        }
    }
}

namespace NeuronDotNet.Core.Backpropagation
{
    /// <summary>
    /// A layer of neurons, each with a bias, whose output is the activation of its weighted input.
    /// </summary>
    public abstract class ActivationLayer
    {
        internal double[] Outputs;
        internal double[] Biases;
        internal double[] Errors;
        internal BackpropagationConnector Source;
        internal BackpropagationConnector Target;

        protected ActivationLayer(int neuronCount)
        {
            Outputs = new double[neuronCount];
            Biases = new double[neuronCount];
            Errors = new double[neuronCount];
        }

        protected abstract double Activate(double input);

        /// <summary>
        /// The derivative of the activation, given the neuron's output.
        /// </summary>
        protected abstract double Derivative(double output);

        internal void Run()
        {
            for (int j = 0; j < Outputs.Length; j++)
            {
                double sum = Biases[j];
                for (int i = 0; i < Source.Weights.GetLength(0); i++)
                    sum += Source.SourceLayer.Outputs[i] * Source.Weights[i, j];
                Outputs[j] = Activate(sum);
            }
        }

        /// <summary>
        /// Turns the error at each output into the error at the neuron's weighted input.
        /// </summary>
        internal void ApplyDerivative()
        {
            for (int j = 0; j < Errors.Length; j++)
                Errors[j] *= Derivative(Outputs[j]);
        }
    }

    public class LinearLayer : ActivationLayer
    {
        public LinearLayer(int neuronCount) : base(neuronCount) { }

        protected override double Activate(double input) { return input; }

        protected override double Derivative(double output) { return 1; }
    }

    public class SigmoidLayer : ActivationLayer
    {
        public SigmoidLayer(int neuronCount) : base(neuronCount) { }

        protected override double Activate(double input) { return 1 / (1 + Math.Exp(-input)); }

        protected override double Derivative(double output) { return output * (1 - output); }
    }

    /// <summary>
    /// The weights from every neuron of one layer to every neuron of the next.
    /// </summary>
    public class BackpropagationConnector
    {
        internal ActivationLayer SourceLayer;
        internal ActivationLayer TargetLayer;
        internal double[,] Weights;

        public BackpropagationConnector(ActivationLayer sourceLayer, ActivationLayer targetLayer)
        {
            SourceLayer = sourceLayer;
            TargetLayer = targetLayer;
            Weights = new double[sourceLayer.Outputs.Length, targetLayer.Outputs.Length];
            sourceLayer.Target = this;
            targetLayer.Source = this;
        }
    }

    public class BackpropagationNetwork
    {
        private readonly List<ActivationLayer> mLayers = new List<ActivationLayer>();
        private double mLearningRate = 0.3;
        private double mMeanSquaredError;

        /// <summary>
        /// The layers from input to output, as the connectors join them.
        /// </summary>
        public BackpropagationNetwork(ActivationLayer inputLayer, ActivationLayer outputLayer)
        {
            for (ActivationLayer layer = inputLayer; ; layer = layer.Target.TargetLayer)
            {
                mLayers.Add(layer);
                if (layer == outputLayer)
                    break;
            }
        }

        /// <summary>
        /// The mean of the squared output errors over the samples of the last learning pass.
        /// </summary>
        public double MeanSquaredError
        {
            get { return mMeanSquaredError; }
        }

        /// <summary>
        /// Sets every weight and bias to a small random value.
        /// </summary>
        public void Initialize()
        {
            Random random = new Random();
            for (int l = 1; l < mLayers.Count; l++)
            {
                ActivationLayer layer = mLayers[l];
                for (int j = 0; j < layer.Biases.Length; j++)
                {
                    layer.Biases[j] = random.NextDouble() - 0.5;
                    for (int i = 0; i < layer.Source.Weights.GetLength(0); i++)
                        layer.Source.Weights[i, j] = random.NextDouble() - 0.5;
                }
            }
        }

        public double[] Run(double[] input)
        {
            Array.Copy(input, mLayers[0].Outputs, mLayers[0].Outputs.Length);
            for (int l = 1; l < mLayers.Count; l++)
                mLayers[l].Run();
            return (double[])mLayers[mLayers.Count - 1].Outputs.Clone();
        }

        /// <summary>
        /// Runs every sample and moves each weight against its error gradient, once per epoch.
        /// </summary>
        public void Learn(TrainingSet trainingSet, int trainingEpochs)
        {
            for (int epoch = 0; epoch < trainingEpochs; epoch++)
            {
                double error = 0;
                foreach (TrainingSample sample in trainingSet.TrainingSamples)
                {
                    double[] output = Run(sample.InputVector);
                    ActivationLayer last = mLayers[mLayers.Count - 1];
                    double sampleError = 0;
                    for (int j = 0; j < output.Length; j++)
                    {
                        last.Errors[j] = sample.OutputVector[j] - output[j];
                        sampleError += last.Errors[j] * last.Errors[j];
                    }
                    error += sampleError / output.Length;

                    for (int l = mLayers.Count - 1; l > 0; l--)
                    {
                        ActivationLayer layer = mLayers[l];
                        layer.ApplyDerivative();
                        ActivationLayer below = layer.Source.SourceLayer;
                        double[,] weights = layer.Source.Weights;
                        for (int i = 0; i < below.Errors.Length; i++)
                        {
                            below.Errors[i] = 0;
                            for (int j = 0; j < layer.Errors.Length; j++)
                            {
                                below.Errors[i] += weights[i, j] * layer.Errors[j];
                                weights[i, j] += mLearningRate * layer.Errors[j] * below.Outputs[i];
                            }
                        }
                        for (int j = 0; j < layer.Errors.Length; j++)
                            layer.Biases[j] += mLearningRate * layer.Errors[j];
                    }
                }
                mMeanSquaredError = error / trainingSet.TrainingSamples.Count;
            }
        }
    }
}
