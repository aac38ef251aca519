/*
 * Runs DbxlServer.exe under mono from the deployer's bin folder on a loopback port and kills it on
 * Dispose, so each test gets its own server at Url.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Norrevik.Tests
{
    /// <summary>
    /// Starts bin/DbxlServer.exe on a free loopback port for the length of one test.
    /// </summary>
    public sealed class Server : IDisposable
    {
        readonly Process _process;
        public readonly string Url;

        public Server(string options = "")
        {
            // Binding to port 0 lets the OS pick a free port; the listener is stopped so that the
            // server can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Url = "http://127.0.0.1:" + port;
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "DbxlServer.exe --port=" + port + " " + options);
            startInfo.WorkingDirectory = Deployer.BinPath;
            startInfo.UseShellExecute = false;
            _process = Process.Start(startInfo);

            // The server counts as ready once a connection succeeds. After 101 failed attempts 100
            // ms apart, about ten seconds, the last SocketException is rethrown.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException)
                {
                    if (tries == 100)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }
}
