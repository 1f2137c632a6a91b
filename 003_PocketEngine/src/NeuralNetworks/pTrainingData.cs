using NeuronDotNet.Core.Backpropagation;
using System.Windows.Forms;
using NeuronDotNet.Core;

namespace PocketEngine.NeuralNetworks
{
    public class pTrainingData
    {
        internal TrainingSet Set;

        /// <summary>
        /// Adds the library sample built by Create, so Create must run first.
        /// </summary>
        private void AddSample(pTrainingSample sample)
        {
            Set.Add(sample.Sample);
        }
    }
}
