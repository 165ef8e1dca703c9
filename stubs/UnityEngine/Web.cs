// Stand-in for UnityEngine (engine): WWW, a real fetch on a background task (file:// and plain
// paths from disk, http:// and https:// through HttpClient), usable as `yield return www` and by
// polling isDone; and Social with UnityEngine.SocialPlatforms.ISocialPlatform (ReportScore only), whose
// default platform records the reports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The download starts in the constructor and runs in the background; isDone turns true when it
    /// ends. error is null on success, else a message (an HTTP error reads "404 Not Found"). Reading
    /// text, bytes or texture before the end waits for a file, and for the network logs an error and
    /// gives empty data, as Unity does.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private readonly Task task;
        private readonly bool isFile;
        private volatile bool done;
        private byte[] data = new byte[0];
        private string errorField;
        private bool disposed;

        public WWW(string url)
        {
            string path = null;
            if (string.IsNullOrEmpty(url))
            {
                Finish(null, "URL is empty");
                return;
            }
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                try { path = new Uri(url).LocalPath; }
                catch (UriFormatException) { Finish(null, "Malformed URL"); return; }
            }
            else if (Path.IsPathRooted(url) && !url.Contains("://")) path = url;

            if (path != null)
            {
                isFile = true;
                task = Task.Run(() => ReadFile(path));
            }
            else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                task = Task.Run(() => Fetch(url, cancel.Token));
            }
            else Finish(null, "Unsupported URL");
        }

        private void Finish(byte[] bytes, string error)
        {
            lock (cancel)
            {
                if (done) return;
                data = bytes ?? new byte[0];
                errorField = error;
                done = true;
            }
        }

        private void ReadFile(string path)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(path);
                Finish(bytes, null);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                Finish(null, "Cannot connect to destination host: " + e.Message);
            }
        }

        private async Task Fetch(string url, CancellationToken token)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false))
                {
                    MemoryStream buffer = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync(token).ConfigureAwait(false))
                    {
                        byte[] chunk = new byte[16384];
                        int n;
                        while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, token).ConfigureAwait(false)) > 0)
                        {
                            buffer.Write(chunk, 0, n);
                        }
                    }
                    int code = (int)response.StatusCode;
                    string error = code >= 400 ? code + " " + response.ReasonPhrase : null;
                    Finish(buffer.ToArray(), error);
                }
            }
            catch (OperationCanceledException) { Finish(null, "Aborted"); }
            catch (HttpRequestException e) { Finish(null, "Cannot connect to destination host: " + e.Message); }
            catch (Exception e) { Finish(null, e.Message); }
        }

        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }

        public string error { get { return done ? errorField : null; } }

        private bool WaitUntilDoneIfPossible()
        {
            if (done) return true;
            if (isFile && task != null)
            {
                task.Wait();
                return true;
            }
            Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
            return false;
        }

        public byte[] bytes { get { return WaitUntilDoneIfPossible() ? data : new byte[0]; } }

        /// <summary>The data as UTF-8 (a leading byte order mark is dropped).</summary>
        public string text
        {
            get
            {
                if (!WaitUntilDoneIfPossible()) return "";
                byte[] b = data;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        /// <summary>A new texture decoded from the data (PNG) on each read; null before the end.</summary>
        public Texture2D texture
        {
            get
            {
                if (!WaitUntilDoneIfPossible()) return null;
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(data);
                return t;
            }
        }

        /// <summary>Aborts a download still running.</summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (!done) cancel.Cancel();
        }
    }

    public static class Social
    {
        private static SocialPlatforms.ISocialPlatform active;

        /// <summary>The platform in use; the default is a local one that records the reports.</summary>
        public static SocialPlatforms.ISocialPlatform Active
        {
            get { return active ?? (active = new SocialPlatforms.Local()); }
            set { active = value; }
        }

        internal static void ResetState() { active = null; }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        void ReportScore(long score, string board, Action<bool> callback);
    }

    /// <summary>The platform Unity uses when no other is active. Reports are kept in order (host record).</summary>
    public class Local : ISocialPlatform
    {
        public readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            reportedScores.Add(new KeyValuePair<string, long>(board, score));
            if (callback != null) callback(true);
        }
    }
}
