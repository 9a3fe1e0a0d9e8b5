/*
 * Runs Example.dll as a child process for tests, feeding it commands on standard input and
 * capturing its output while a U8Server listens on a free loopback port. The constructor copies
 * sdkconfig.txt into a fresh temporary streaming folder with the port filled in, then starts the
 * server unless serve is false. Run passes that folder and a persistent-data folder to the child
 * through environment variables, and Lines picks out chosen callbacks from the output. Dispose
 * stops the server and deletes both folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

// Runs the example as the README does (commands on its input), against a stand-in server that the
// test hosts, with the shipped sdkconfig.txt pointed at that server.
public sealed class Host : IDisposable
{
    public readonly U8Server Server;
    public readonly int Port;
    public readonly string Streaming = NewFolder();
    public readonly string Persistent = NewFolder();

    public string Log { get; private set; }

    public Host(bool serve = true)
    {
        // Binding to port 0 makes the OS choose a free port, and the probe is stopped at once so
        // U8Server can bind that port itself.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string config = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "sdkconfig.txt"));
        // Every "18090" in the config text becomes the chosen port, which points the child at this
        // server.
        File.WriteAllText(Path.Combine(Streaming, "sdkconfig.txt"), config.Replace("18090", Port.ToString()));
        Server = new U8Server(Port, "YOUR_BASE_APP_KEY");
        if (serve) Server.Start();
    }

    public static string NewFolder()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    }

    /// <summary>One start of the example on these commands (one a line); returns its standard output.</summary>
    public string Run(string commands, string persistent = null)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8,
            StandardErrorEncoding = Encoding.UTF8,
        };
        // A caller-given folder replaces Persistent, and Dispose does not delete it.
        info.Environment["PERSISTENT_DATA_PATH"] = persistent ?? Persistent;
        info.Environment["STREAMING_ASSETS_PATH"] = Streaming;
        using (Process process = Process.Start(info))
        {
            // Both streams are drained asynchronously before any input is written, so a child that
            // fills one pipe cannot stall. Closing input then marks the end of the commands.
            var output = process.StandardOutput.ReadToEndAsync();
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(commands);
            process.StandardInput.Close();
            if (!process.WaitForExit(60000)) process.Kill();
            Log = error.Result;
            return output.Result;
        }
    }

    /// <summary>The printed callbacks of these members, in order.</summary>
    public static string[] Lines(string output, params string[] members)
    {
        // A line matches when it equals a member name or starts with that name plus a space, so
        // "Login" does not match "LoginResult ok".
        return output.Split('\n').Where(l => members.Any(m => l.StartsWith(m + " ") || l == m)).ToArray();
    }

    public void Dispose()
    {
        Server.Stop();
        Directory.Delete(Streaming, true);
        Directory.Delete(Persistent, true);
    }
}
