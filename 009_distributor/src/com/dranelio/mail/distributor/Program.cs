using System;
using System.Threading;

namespace com.dranelio.mail.distributor
{
    /// <summary>
    /// Console start of the distributor: runs until Ctrl+C.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };

            Distributor.GetInstance().Start();
            stop.WaitOne();
            Distributor.GetInstance().Stop();
        }
    }
}
