// Stand-in for the UniWebView plug-in: there is no native view, only whether it is shown. A load
// fetches the URL over HTTP in the background and raises the page events on later frames; the
// loads make the history behind CanGoBack and GoBack.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public enum UniWebViewTransitionEdge
{
    None,
    Top,
    Left,
    Bottom,
    Right
}

public class UniWebView : MonoBehaviour
{
    public delegate void PageStartedDelegate(UniWebView webView, string url);

    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);

    public delegate void PageErrorReceivedDelegate(UniWebView webView, int errorCode, string errorMessage);

    static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

    public string urlOnStart;

    readonly List<string> history = new List<string>();

    string loading;

    bool pageStarted;

    float loadTime;

    Task<int> fetch;

    public event PageStartedDelegate OnPageStarted;

    public event PageFinishedDelegate OnPageFinished;

    public event PageErrorReceivedDelegate OnPageErrorReceived;

    public bool shown { get; private set; }

    public bool CanGoBack => history.Count > 1;

    private void Start()
    {
        if (!string.IsNullOrEmpty(urlOnStart)) Load(urlOnStart);
    }

    public void Load(string url)
    {
        history.Add(url);
        Begin(url);
    }

    public void GoBack()
    {
        if (!CanGoBack) return;
        history.RemoveAt(history.Count - 1);
        Begin(history[history.Count - 1]);
    }

    void Begin(string url)
    {
        loading = url;
        loadTime = Time.time;
        pageStarted = false;
        fetch = Fetch(url);
    }

    static async Task<int> Fetch(string url)
    {
        using (var response = await client.GetAsync(url)) return (int)response.StatusCode;
    }

    private void Update()
    {
        if (loading == null || loadTime == Time.time) return;
        if (!pageStarted)
        {
            pageStarted = true;
            OnPageStarted?.Invoke(this, loading);
            return;
        }
        // While the page loads, each frame waits up to a second for it: frames run faster than
        // real time, and a page on this machine should not take more than a few of them.
        if (!((IAsyncResult)fetch).AsyncWaitHandle.WaitOne(1000)) return;
        string url = loading;
        loading = null;
        if (fetch.Status == TaskStatus.RanToCompletion) OnPageFinished?.Invoke(this, fetch.Result, url);
        else OnPageErrorReceived?.Invoke(this, -1, fetch.Exception?.InnerException?.Message ?? "canceled");
    }

    public void Show(bool fade, UniWebViewTransitionEdge edge, float duration, Action completionHandler) => shown = true;

    public void Hide(bool fade, UniWebViewTransitionEdge edge, float duration, Action completionHandler) => shown = false;

    public void SetToolbarDoneButtonText(string text)
    {
    }
}
