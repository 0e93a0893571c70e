/*
 * Remotable base that takes a message and its send options as a job.
 */
using System;

namespace com.dranelio.mail.shared
{
    public abstract class  DistributorManager : MarshalByRefObject
    {
        public abstract void AddJob(AbstractMailMessage Message, SendOption[] Options);
    }
}
