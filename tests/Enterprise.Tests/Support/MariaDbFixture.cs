// A private MariaDB server for the tests, shared by the database tests of every part.
//
// How to use it:
//   [Collection("MariaDb")]
//   public class MyTests { public MyTests(MariaDbFixture db) { ... } ... }
// Every test that reaches com.dranelio.data (Query, DbHelper) must sit in this collection.
//
// What it does: `mariadb-install-db` into a new temporary folder, `mariadbd` on 127.0.0.1 at a
// free port with its own socket (--user=root, as the tests run as root here), then loads every
// db/*.sql file of the repository (sorted by name) through the `mariadb` client on that socket.
// Each db/*.sql file creates its own database. At the end the server is shut down and the
// folder removed.
//
// How com.dranelio.data finds it: DbHelper reads the `dranelio.databases` section through
// System.Configuration, once per AppDomain. The test project's App.config declares that section
// (empty). Before any test of the collection runs, this fixture rewrites the section in the test
// assembly's configuration file (AppDomain config file, i.e. Enterprise.Tests.dll.config) with
// one entry per member of com.dranelio.data.Database:
//   <database name="X" type="MySQL5" connection="Server=127.0.0.1;Port=PORT;Database=X;..." />
// and calls ConfigurationManager.RefreshSection (under Mono, which ignores that call, it also drops
// the cached configuration so that the file is read again). So Database.X reads the MariaDB
// database named X: a db/*.sql file for it starts with CREATE DATABASE X; USE X;
// DbHelper keeps the section it first reads for the whole run, so no test may reach DbHelper
// outside this collection.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Enterprise.Tests.Support
{
    [CollectionDefinition("MariaDb")]
    public class MariaDbCollection : ICollectionFixture<MariaDbFixture>
    {
    }

    public sealed class MariaDbFixture : IDisposable
    {
        private const string SECTION = "dranelio.databases";
        private readonly string _root;
        private readonly Process _server;

        public MariaDbFixture()
        {
            _root = Path.Combine(Path.GetTempPath(), "enterprise-mariadb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_root);
            string data = Path.Combine(_root, "data");
            Socket = Path.Combine(_root, "mysqld.sock");
            try
            {
                Run("mariadb-install-db", "--no-defaults --datadir=" + data + " --user=root --auth-root-authentication-method=normal --skip-test-db", null);
                Port = FreePort();
                _server = Process.Start(new ProcessStartInfo("mariadbd",
                    "--no-defaults --datadir=" + data + " --socket=" + Socket + " --port=" + Port +
                    " --bind-address=127.0.0.1 --user=root --skip-log-bin --pid-file=" + Path.Combine(_root, "mysqld.pid") +
                    " --log-error=" + Path.Combine(_root, "error.log"))
                { UseShellExecute = false });
                WaitUntilReady();
                foreach (string file in Directory.GetFiles(Path.Combine(RepositoryRoot(), "db"), "*.sql").OrderBy(f => f, StringComparer.Ordinal))
                {
                    Run("mariadb", "--no-defaults --socket=" + Socket + " -uroot", File.ReadAllText(file));
                }
                WriteDatabasesSection();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>TCP port of the server on 127.0.0.1.</summary>
        public int Port { get; }

        /// <summary>Unix socket of the server.</summary>
        public string Socket { get; }

        /// <summary>MySql.Data connection string to one database of the server.</summary>
        public string ConnectionString(string database)
        {
            return "Server=127.0.0.1;Port=" + Port + ";Database=" + database + ";Uid=root;Pwd=;SslMode=None;Pooling=false;CharSet=utf8mb4";
        }

        public void Dispose()
        {
            if (_server != null && !_server.HasExited)
            {
                try { Run("mariadb-admin", "--no-defaults --socket=" + Socket + " -uroot shutdown", null); }
                catch (Exception) { }
                if (!_server.WaitForExit(20000)) _server.Kill();
                _server.WaitForExit();
            }
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        private void WriteDatabasesSection()
        {
            string path = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            XDocument config = XDocument.Load(path);
            XElement section = config.Root.Element(SECTION);
            if (section == null) throw new InvalidOperationException(path + " has no <" + SECTION + "> section.");
            section.RemoveNodes();
            foreach (string name in Enum.GetNames(typeof(com.dranelio.data.Database)))
            {
                section.Add(new XElement("database",
                    new XAttribute("name", name),
                    new XAttribute("type", "MySQL5"),
                    new XAttribute("connection", ConnectionString(name))));
            }
            config.Save(path);
            ConfigurationManager.RefreshSection(SECTION);
            // Mono's RefreshSection does nothing: drop its cached Configuration so that the next
            // GetSection reads the file again.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
        }

        private void WaitUntilReady()
        {
            DateTime limit = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                if (_server.HasExited) throw new InvalidOperationException("mariadbd stopped: " + ReadLog());
                try
                {
                    Run("mariadb-admin", "--no-defaults --socket=" + Socket + " -uroot ping", null);
                    return;
                }
                catch (InvalidOperationException)
                {
                    if (DateTime.UtcNow > limit) throw new TimeoutException("mariadbd did not start: " + ReadLog());
                    Thread.Sleep(200);
                }
            }
        }

        private string ReadLog()
        {
            string log = Path.Combine(_root, "error.log");
            return File.Exists(log) ? File.ReadAllText(log) : string.Empty;
        }

        private static void Run(string program, string arguments, string input)
        {
            var info = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = input != null,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                if (input != null)
                {
                    process.StandardInput.Write(input);
                    process.StandardInput.Close();
                }
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(program + " " + arguments + " failed (" + process.ExitCode + "): " + error.Result + output.Result);
                }
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string RepositoryRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "db")))
            {
                dir = dir.Parent;
            }
            if (dir == null) throw new DirectoryNotFoundException("No db/ folder above " + AppDomain.CurrentDomain.BaseDirectory);
            return dir.FullName;
        }
    }
}
