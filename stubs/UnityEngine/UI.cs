// Stand-in for Unity's UI, events, scene loading and web requests (UnityEngine.UI, .Events,
// .EventSystems, .SceneManagement, .Networking). Nothing is drawn; web requests go to HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        bool on;
        public bool interactable { get; set; } = true;
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return new SceneLoad(sceneName); }
    }

    /// <summary>Progress rises to 0.9 over a few frames and holds there until allowSceneActivation.</summary>
    class SceneLoad : AsyncOperation
    {
        readonly string scene;
        internal SceneLoad(string scene) { this.scene = scene; Engine.AddLoad(this); }
        internal void Advance()
        {
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.15f);
            else if (allowSceneActivation)
            {
                Engine.EndLoad(this);
                Engine.LoadScene(scene);
                progress = 1;
                isDone = true;
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>
        /// The readable flag is ignored.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get { return new Texture2D(data); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone { get { return task.IsCompleted; } }
    }

    /// <summary>Handed on to HttpClient; the result is read on the main thread once the task completes.</summary>
    public class UnityWebRequest
    {
        /// <summary>
        /// Every request times out after ten seconds and then counts as a network error, where
        /// Unity's default timeout of zero means none.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url, method, body;
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        UnityWebRequest(string url, string method, string body) { this.url = url; this.method = method; this.body = body; }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", null); }
        public static UnityWebRequest Post(string uri, string postData) { return new UnityWebRequest(uri, "POST", postData); }
        /// <summary>
        /// Does nothing here, whereas Unity's Dispose frees the request's native resources.
        /// </summary>
        public void Dispose() { }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation { task = Send() };
        }
        async Task Send()
        {
            try
            {
                HttpResponseMessage res = method == "GET" ? await client.GetAsync(url)
                    : await client.PostAsync(url, new StringContent(body ?? "", System.Text.Encoding.UTF8, "application/x-www-form-urlencoded"));
                isHttpError = (int)res.StatusCode >= 400;
                downloadHandler.data = await res.Content.ReadAsByteArrayAsync();
            }
            catch (Exception) { isNetworkError = true; }
        }
    }
}
