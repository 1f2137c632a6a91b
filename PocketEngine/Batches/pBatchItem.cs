/*
 * A named unit of work whose Execute throws NotImplementedException unless a subclass overrides
 * it.
 */
using System;

namespace PocketEngine.Batches
{
    public class pBatchItem
    {
        private string mName;

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }
        public virtual bool Execute()
        {
            throw new NotImplementedException();
        }
    }
}
