using System;
using System.Diagnostics;
using System.IO;
using com.dranelio.logging;
using Xunit;

namespace Enterprise.Tests
{
    public class LogTests
    {
        [Fact]
        public void FormatsOnlyWhenArgumentsAreGiven()
        {
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            Trace.Listeners.Add(listener);
            try
            {
                Log.Info("{literal braces}");
                Log.Error("value {0}", 42);
                Log.Error("failed", new InvalidOperationException("boom"));
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            string text = writer.ToString();
            Assert.Contains("INFO {literal braces}", text);
            Assert.Contains("ERROR value 42", text);
            Assert.Contains("InvalidOperationException: boom", text);
        }
    }
}
