using com.dranelio.mail.shared;

namespace com.dranelio.mail.distributor
{
    /// <summary>
    /// Concrete implementation of DistributorManager
    /// </summary>
    public class DistributorManagerImpl : DistributorManager
    {
        #region Instanciation

        /// <summary>
        /// Constructor
        /// </summary>
        private DistributorManagerImpl()
        {
        }

        #endregion

        #region IDistributorManager Members

        /// <summary>
        /// Add a job to the process queue.
        /// </summary>
        /// <param name="Message">Message to process</param>
        /// <param name="Options">Processing options</param>
        public override void AddJob(AbstractMailMessage Message, SendOption[] Options)
        {
            // Every job goes through the shared Distributor instance, so all callers feed one
            // queue and this class holds no state of its own.
            Distributor.GetInstance().AddJob(Message, Options);
        }

        #endregion
    }
}
