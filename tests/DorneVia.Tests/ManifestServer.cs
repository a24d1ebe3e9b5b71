/*
 * Gives each test an HTTP server on a free loopback port. Paths map to byte bodies in a locked
 * dictionary, and AddFile also records a manifest File entry with the content's MD5. ServeManifest
 * builds manifest.xml from fixed server info, a TRE order and the entries recorded so far, so it
 * must be called after the AddFile calls it should list. A background thread answers each request
 * with the body or a 404 until Dispose closes the listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace DorneVia.Tests
{
    // The server's patch host for a test: an HttpListener on 127.0.0.1 serving what the test gives it
    public sealed class ManifestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, byte[]> served = new Dictionary<string, byte[]>();
        private readonly List<string> entries = new List<string>();
        public readonly string Url;

        public ManifestServer()
        {
            // Port 0 asks the system for a free port. The probe is stopped so that HttpListener
            // can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Serve(string path, string content)
        {
            // Locked because Listen reads the dictionary on its own thread. Serving a path again
            // replaces its body.
            lock (served)
                served[path] = Encoding.ASCII.GetBytes(content);
        }

        // Serves the file and lists it in the manifest's <Files>, with its MD5
        public void AddFile(string path, string content, bool update)
        {
            Serve(path, content);
            // Lowercase hex, 32 characters, compared by the launcher with local files.
            string checksum = string.Concat(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(content)).Select(b => b.ToString("x2")));
            entries.Add("<File path=\"" + path + "\" url=\"" + Url + path + "\" checksum=\"" + checksum + "\" update=\"" + (update ? "true" : "false") + "\"/>");
        }

        // Serves manifest.xml: the login server, the TRE order given and the files added
        public void ServeManifest(string treOrder)
        {
            Serve("manifest.xml", "<ManifestFile><ServerInfo><Server ip=\"127.0.0.2\" port=\"44463\"/></ServerInfo>" + treOrder
                + "<Files>" + string.Concat(entries) + "</Files></ManifestFile>");
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, which ends this thread.
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                byte[] body;
                lock (served)
                    served.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out body);
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                    context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
