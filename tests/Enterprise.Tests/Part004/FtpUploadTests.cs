/*
 * Starts an FTP server inside the test over a new temp folder, sends a request file through
 * FtpHelper into that folder's video subfolder, and checks that the file arrived with the same
 * content. The system picks the server's port, and the port is known only after the
 * ListenerStarted event fires, so the upload waits for that signal. The server is stopped before
 * the folder is read and deleted.
 */
using System;
using System.IO;
using System.Threading;
using com.dranelio.toolkit;
using FubarDev.FtpServer;
using FubarDev.FtpServer.AccountManagement.Anonymous;
using FubarDev.FtpServer.FileSystem.DotNet;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// The encoding request of a video goes to the encoders' FTP drop folder through FtpHelper;
    /// here against an FTP server started in the test on 127.0.0.1.
    /// </summary>
    public class FtpUploadTests
    {
        [Fact]
        public void Upload_puts_the_request_file_into_the_ftp_folder()
        {
            var root = Path.Combine(Path.GetTempPath(), "p004ftp" + Guid.NewGuid().ToString("N"));
            // The upload URL ends in /video/, so this folder is created under the server root
            // before the upload.
            Directory.CreateDirectory(Path.Combine(root, "video"));
            var services = new ServiceCollection();
            services.Configure<DotNetFileSystemOptions>(o => o.RootPath = root);
            services.AddFtpServer(b => b.UseDotNetFileSystem().EnableAnonymousAuthentication());
            services.AddSingleton<IAnonymousPasswordValidator>(new NoValidation());
            // Port 0 lets the operating system choose a free port, so runs do not clash over a
            // fixed number. The real port is read back from ListenerStarted.
            services.Configure<FtpServerOptions>(o => { o.ServerAddress = "127.0.0.1"; o.Port = 0; });
            var request = new FileInfo(Path.Combine(root, "42.xml"));
            File.WriteAllText(request.FullName, "<request vid=\"42\" />");
            using (var provider = services.BuildServiceProvider())
            {
                var host = provider.GetRequiredService<IFtpServerHost>();
                int port = 0;
                var listening = new ManualResetEventSlim();
                // The handler is attached before StartAsync, so the event cannot fire before
                // anyone listens. It stores the port before it releases the wait, so the port is
                // set when the upload reads it.
                provider.GetRequiredService<IFtpServer>().ListenerStarted += (s, e) => { port = e.Port; listening.Set(); };
                host.StartAsync(default).Wait();
                try
                {
                    // The wait has a limit: if the listener never starts, the test fails after 30
                    // seconds instead of hanging.
                    Assert.True(listening.Wait(TimeSpan.FromSeconds(30)));
                    new FtpHelper("ftp://127.0.0.1:" + port + "/video/", "anonymous", "encoder").Upload(request);
                }
                finally
                {
                    host.StopAsync(default).Wait();
                }
            }

            // The file is read only after the server has stopped, so the upload is complete on
            // disk.
            Assert.Equal("<request vid=\"42\" />", File.ReadAllText(Path.Combine(root, "video", "42.xml")));
            Directory.Delete(root, true);
        }
    }
}
