using NeuronDotNet.Core.Backpropagation;
using System.Windows.Forms;
using NeuronDotNet.Core;

namespace PocketEngine.NeuralNetworks
{
    public class pTrainingData
    {
        internal TrainingSet Set;

        /// <summary>
        /// An empty set of samples with that many inputs and outputs each.
        /// </summary>
        public pTrainingData(int inputs, int outputs)
        {
            Set = new TrainingSet(inputs, outputs);
        }

        /// <summary>
        /// Adds the library sample built by Create, so Create must run first.
        /// </summary>
        public void AddSample(pTrainingSample sample)
        {
            Set.Add(sample.Sample);
        }
    }
}
