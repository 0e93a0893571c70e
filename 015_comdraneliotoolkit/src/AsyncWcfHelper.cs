using System;
using System.ServiceModel;
using com.dranelio.asynchronous;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Wrap a AsyncTaskResult (created by an AsyncTaskManager) into a 2-step AsyncWcfResult
    /// and manage exceptions.
    /// </summary>
    public class AsyncWcfHelper
    {

		/// <summary>
		/// Returns the Return result for a Async_End_Call< TOutput >(IAsyncResult ar)
		/// </summary>
		/// <param name="ar"> as passed to the TMy_End_Call method</param>
		/// <returns>AsyncWcfResult< TOutput></returns>
		public static AsyncWcfResult<TOutput> EndAsyncTask<TOutput>(IAsyncResult ar)
        {
            AsyncWcfResult<TOutput> output = null;

            try
            {
                // A value that is not an AsyncTaskResult<TOutput> reaches the constructor as null.
                // Any exception the constructor throws leaves as FaultException<ExceptionFault>,
                // so the WCF caller gets a typed fault.
                output = new AsyncWcfResult<TOutput>(ar as AsyncTaskResult<TOutput>);
            }
            catch(Exception e)
            {
                throw new FaultException<ExceptionFault>(new ExceptionFault(e));
            }
            return output;
        }


		/// <summary>
		/// Returns the Return result for a Async_End_Call< TOutput >(IAsyncResult ar)
		/// with customized ExceptionFault default TDefaultException
		/// </summary>
		/// <param name="ar"> as passed to the TMy_End_Call method</param>
		/// <returns>AsyncWcfResult< TOutput></returns>
		public static AsyncWcfResult<TOutput, TException> EndAsyncTask<TOutput, TException>(IAsyncResult ar) where TException : ExceptionFault, new()
        {
            AsyncWcfResult<TOutput, TException> output = null;

            try
            {
                output = new AsyncWcfResult<TOutput, TException>(ar as AsyncTaskResult<TOutput>);
            }
            catch (Exception e)
            {
                // The fault raised here is always FaultException<ExceptionFault>. TException is
                // not used for it.
                throw new FaultException<ExceptionFault>(new ExceptionFault(e));
            }
            return output;
        }

        /// <summary>
        /// Only valid inside a WCF operation, because OperationContext.Current is null elsewhere.
        /// When both identities are present, the Windows identity is logged in preference to the
        /// primary identity.
        /// </summary>
        public static void LogCaller()
        {
            ServiceSecurityContext securityContext = OperationContext.Current.ServiceSecurityContext;
            if (securityContext != null && securityContext.WindowsIdentity != null)
            {
                Log.Debug("Caller WindowsIdentity: {0}", securityContext.WindowsIdentity.Name);
            }
            else if (securityContext != null && securityContext.PrimaryIdentity != null)
            {
                Log.Debug("Caller PrimaryIdentity: {0}", securityContext.PrimaryIdentity.Name);
            }
            else
            {
                Log.Debug("Caller didn't send it's identity !!");
            }
        }
    }
}
