// Stand-in for Unity's engine API, written for this project (not Unity's code): time, logging, platform and
// screen facts, coroutine yield objects and WWW, which does real HTTP over HttpClient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Game time: a fixed step of 0.02 s per frame and no wall clock, so runs repeat exactly.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => SceneRunner.Step;
        public static float fixedDeltaTime => SceneRunner.Step;
        /// <summary>Game time at the start of this frame.</summary>
        public static float time => (float)SceneRunner.Now;
    }

    /// <summary>
    /// Writes to SceneRunner.Log when it is set; silent otherwise.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        static void Write(string prefix, object message) => SceneRunner.Log?.WriteLine(prefix + (message ?? "Null"));
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// The host plays the editor's play mode, so the code's editor paths run.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
    }

    public static class Screen
    {
        public static int width => 960;
        public static int height => 640;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "5f0c8e2a9d7b41c3a6e0b8d2f4c6a8e0b2d4f6a8";
    }

    /// <summary>
    /// Yielded from a coroutine: it goes on once that many seconds of game time have passed.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine; yielding it from another coroutine waits until it has finished.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        object m_Wait;
        int m_WaitFrame;
        double m_WaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        // Whether what it last yielded is over (a WWW is: the frame waited for it at its start).
        internal bool Ready()
        {
            if (SceneRunner.s_FrameCount <= m_WaitFrame)
                return false;
            if (m_Wait is WaitForSeconds)
                return SceneRunner.Now >= m_WaitUntil - 1e-6;
            return !(m_Wait is Coroutine other) || other.m_Done;
        }

        internal bool WaitsForWww => !m_Done && m_Wait is WWW;

        // Runs the routine to its next yield; a yielded IEnumerator runs nested, to its own end first.
        internal void Step()
        {
            while (!m_Done)
            {
                IEnumerator routine = m_Stack.Count > 0 ? m_Stack.Peek() : null;
                if (routine == null)
                {
                    m_Done = true;
                    return;
                }
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    m_Done = true;
                    SceneRunner.Report(e);
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                if (routine.Current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = routine.Current;
                m_WaitFrame = SceneRunner.s_FrameCount;
                if (m_Wait is WaitForSeconds seconds)
                    m_WaitUntil = SceneRunner.Now + seconds.m_Seconds;
                return;
            }
        }
    }

    /// <summary>
    /// Fields of a POST request, sent as application/x-www-form-urlencoded.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    /// <summary>
    /// One HTTP request, started at once: GET for WWW(url), POST of the form for WWW(url, form). The next frame
    /// waits for the reply at its start, so a coroutine that yields it goes on in the next frame with the reply.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(5) })
        {
            Timeout = TimeSpan.FromSeconds(30)
        };

        readonly Task m_Task;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, new HttpRequestMessage(HttpMethod.Get, url))
        {
        }

        public WWW(string url, WWWForm form) : this(url, new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.m_Fields) })
        {
        }

        WWW(string url, HttpRequestMessage request)
        {
            this.url = url;
            m_Task = Fetch(request);
            SceneRunner.s_PendingWww.Add(this);
        }

        async Task Fetch(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
        }

        internal void Wait() => m_Task.Wait();

        public string url { get; private set; }
        public bool isDone => m_Task.IsCompleted;

        /// <summary>
        /// Null when the request succeeded; the failure otherwise (transport error or a non-2xx status).
        /// </summary>
        public string error => isDone ? m_Error : null;
        public byte[] bytes => isDone ? m_Bytes : new byte[0];

        /// <summary>
        /// The reply body as UTF-8 text ("" until done).
        /// </summary>
        public string text => Encoding.UTF8.GetString(bytes);
    }
}
