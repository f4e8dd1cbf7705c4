using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Answers the modal windows that the programs open, so that no test waits on a person.
/// </summary>
static class Ui
{
    /// <summary>
    /// Runs the action while a timer on this thread closes each message box, noting its text, and
    /// hands every other open form to <paramref name="other"/>. Returns the texts, in order.
    /// </summary>
    public static List<string> Messages(Action action, Action<Form> other = null)
    {
        var texts = new List<string>();
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.Close();
                }
                else if (other != null) other(f);
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Dispose(); }
        return texts;
    }

    public static T Find<T>(Control form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true).Single();
    }

    public static void Click(Control form, string button)
    {
        Find<Button>(form, button).PerformClick();
    }

    /// <summary>A new folder of the test's own.</summary>
    public static string TempFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "etoh-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }
}

/// <summary>
/// A listener of the test's own on 127.0.0.1 that refuses every request with the body "false";
/// while it lives, web requests go to it as their proxy.
/// </summary>
sealed class RefusingServer : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly IWebProxy saved = WebRequest.DefaultWebProxy;
    public readonly List<string> Requests = new List<string>();

    public RefusingServer()
    {
        listener.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        try
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string line = reader.ReadLine();
                    lock (Requests) Requests.Add(line);
                    while (!string.IsNullOrEmpty(line)) line = reader.ReadLine();
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 5\r\nConnection: close\r\n\r\nfalse");
                    stream.Write(answer, 0, answer.Length);
                }
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    public void Dispose()
    {
        WebRequest.DefaultWebProxy = saved;
        listener.Stop();
    }
}
