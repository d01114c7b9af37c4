/*
 * Shared tools for the tests: temporary folders and data paths, a timer that closes modal dialogs,
 * a listener that collects asynchronous downloads, and a local HTTP server that records requests.
 * Parallel test runs are turned off for the whole assembly, so tests that touch process-wide state
 * such as open forms, trace listeners and stored settings run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A new empty folder under the temporary folder.
    /// </summary>
    public static class Temp
    {
        public static string Folder()
        {
            // The GUID in N format is 32 hex digits without hyphens, so each call gets a new
            // folder; nothing here deletes it.
            string folder = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A file of tests/data.
        /// </summary>
        public static string Data(string name)
        {
            // The path goes one level up from the test assembly's folder and then into tests/data.
            return Path.Combine(Path.GetDirectoryName(typeof(Temp).Assembly.Location), "..", "tests", "data", name);
        }
    }

    /// <summary>
    /// Closes the dialogs that a call opens on this thread, giving each the result asked for,
    /// and records their texts.
    /// </summary>
    public class DialogCloser : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the thread that created it, through that thread's message
        /// loop, so it still fires while the thread sits in a modal ShowDialog.
        /// </summary>
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
        public readonly List<string> Seen = new List<string>();

        /// <summary>
        /// which picks the forms to close, or every modal form when it is null, and fill can set
        /// their controls before they close with result.
        /// </summary>
        public DialogCloser(DialogResult result, Func<Form, bool> which = null, Action<Form> fill = null)
            : this(form =>
            {
                if (which != null && !which(form))
                    return null;
                if (fill != null)
                    fill(form);
                return result;
            })
        {
        }

        /// <summary>
        /// decide gives the result a dialog closes with, or null to leave it open for now.
        /// </summary>
        public DialogCloser(Func<Form, DialogResult?> decide)
        {
            m_timer.Interval = 300;
            m_timer.Tick += delegate
            {
                // The open forms are copied first, because closing one changes
                // Application.OpenForms during the loop.
                foreach (Form form in new List<Form>(OpenForms()))
                {
                    // Modeless forms are never passed to decide and stay open.
                    DialogResult? result = form.Modal ? decide(form) : null;
                    if (result != null)
                    {
                        // The title and control texts are recorded before Close, while the
                        // controls still exist.
                        Seen.Add(form.Text + "|" + AllText(form));
                        form.DialogResult = result.Value;
                        form.Close();
                    }
                }
            };
            m_timer.Start();
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in All(child))
                    yield return grandchild;
            }
        }

        /// <summary>
        /// Each child's text is followed by a bar and then by its own children's texts, depth
        /// first; a label A and a panel with no text holding a button OK give A||OK|.
        /// </summary>
        public static string AllText(Control control)
        {
            StringBuilder text = new StringBuilder();
            foreach (Control child in control.Controls)
                text.Append(child.Text).Append('|').Append(AllText(child));
            return text.ToString();
        }

        public void Dispose()
        {
            // Stopping the timer ends the closing, so dialogs opened afterwards stay up.
            m_timer.Stop();
            m_timer.Dispose();
        }
    }

    /// <summary>
    /// Gathers what an asynchronous request hands its listener, or fails on the data with Failure.
    /// </summary>
    public class AsyncListener : ManagedUtils.WebOperations.AsyncOperationListener, ZallaRel.WebOperations.AsyncOperationListener
    {
        public readonly MemoryStream Data = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public Exception Error;
        public Exception Failure;

        public void RequestTerminated(Exception error, bool downloadCancelled)
        {
            // Error is stored before Done is set, so a test that waits on Done can read it
            // afterwards.
            Error = error;
            Done.Set();
        }

        public bool RequestProgress(byte[] data, long bytesTotal)
        {
            // A test sets Failure to make the listener throw on the next data it receives;
            // otherwise the bytes are appended and true is returned.
            if (Failure != null)
                throw Failure;
            Data.Write(data, 0, data.Length);
            return true;
        }
    }

    /// <summary>
    /// A web server on 127.0.0.1 for the HTTP tests: it records each request and answers with
    /// what the test's handler writes.
    /// </summary>
    public class TestServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        public readonly List<string> Requests = new List<string>();
        public readonly string Url;

        public TestServer(Action<HttpListenerContext> handler)
        {
            int port = FreePort();
            Url = "http://127.0.0.1:" + port + "/";
            m_listener.Prefixes.Add(Url);
            m_listener.Start();
            // A background thread serves requests one at a time and doesn't keep the test process
            // alive; Stop in Dispose makes GetContext throw, which ends the loop.
            new Thread(() =>
            {
                while (m_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = m_listener.GetContext(); }
                    catch (Exception) { return; }
                    // Each entry is the method, raw URL, body, Authorization header and Range
                    // header joined by spaces, and an absent header gives empty text; the lock is
                    // needed because tests read Requests from their own thread.
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    lock (Requests)
                        Requests.Add(context.Request.HttpMethod + " " + context.Request.RawUrl + " " + body + " "
                            + context.Request.Headers["Authorization"] + " " + context.Request.Headers["Range"]);
                    // A handler that throws gives a 500 status, and the response is closed either
                    // way, so the client isn't left waiting.
                    try { handler(context); }
                    catch (Exception) { context.Response.StatusCode = 500; }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            // Binding port 0 lets the system choose a free port, which is read and then released
            // for the listener to use.
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static void Write(HttpListenerContext context, byte[] data)
        {
            // The length is set before the body is written, because the header has to go out
            // first.
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        public void Dispose()
        {
            m_listener.Stop();
        }
    }
}
