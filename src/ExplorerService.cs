/*
 * Serves folder listings over HTTP on a local port. Start starts the listener and runs Serve on a
 * new thread, which answers requests one at a time and ends when the listener throws
 * HttpListenerException. Each request path names a folder under the process working directory.
 */
using System.IO;
using System.Net;

namespace BelvoVio.Tools.Manager.Service
{
    // Lists the working folder and its sub-folders over HTTP, one name a line.
    static class ExplorerService
    {
        static HttpListener Listener = new HttpListener();

        public static bool IsStarted
        {
            get { return Listener.IsListening; }
        }

        public static void Start()
        {
            Listener.Prefixes.Add("http://localhost:8090/");
            // If the listener fails to start, the exception is swallowed and no serving thread is
            // started.
            try
            {
                Listener.Start();
                new System.Threading.Thread(Serve).Start();
            }
            catch (HttpListenerException)
            {
            }
        }

        public static void Stop()
        {
            Listener.Stop();
        }

        static void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext Context = Listener.GetContext();
                    // For example, a request for /logs/ reads the folder ./logs/.
                    string Folder = "." + Context.Request.Url.LocalPath;
                    StreamWriter Writer = new StreamWriter(Context.Response.OutputStream);
                    if (Directory.Exists(Folder))
                    {
                        foreach (string Entry in Directory.GetFileSystemEntries(Folder))
                        {
                            // A sub-folder gets a trailing slash, as in "bin/".
                            Writer.WriteLine(Path.GetFileName(Entry) + (Directory.Exists(Entry) ? "/" : ""));
                        }
                    }
                    else
                    {
                        Context.Response.StatusCode = 404;
                    }
                    // Closing the writer also closes the response stream, which sends the
                    // response.
                    Writer.Close();
                }
            }
            catch (HttpListenerException)
            {
            }
        }
    }
}
