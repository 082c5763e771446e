// Stand-in for the UniWebView plug-in (a renderer, not rebuilt). A page loads as in a real web view,
// later than the call: on the view's next Update it raises OnLoadBegin, then OnLoadComplete. It
// fetches nothing; it prints a line for each page it loads and each Show and Hide: the screen a
// player would see.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    private bool loadPending;

    public string url;

    public event Action<UniWebView, string> OnLoadBegin;

    public event Action<UniWebView, bool, string> OnLoadComplete;

    public event Func<UniWebView, bool> OnWebViewShouldClose;

    public event Action<UniWebView, WebMessage> OnReceivedMessage;

    public event Action<UniWebView, int> OnReceivedKeyCode;

    public event Func<UniWebView, OrientationKind, UniWebViewEdgeInsets> InsetsForScreenOreitation;

    public void Load()
    {
        loadPending = true;
    }

    public void Show()
    {
        OrientationKind orientation = Screen.width > Screen.height ? OrientationKind.Landscape : OrientationKind.Portrait;
        UniWebViewEdgeInsets insets = InsetsForScreenOreitation?.Invoke(this, orientation);
        Debug.Log($"[UniWebView] show {url} ({orientation}, insets {insets})");
    }

    public void Hide()
    {
        Debug.Log("[UniWebView] hide " + url);
    }

    public void HideToolBar(bool animate)
    {
    }

    private void Update()
    {
        if (!loadPending)
        {
            return;
        }
        loadPending = false;
        Debug.Log("[UniWebView] load " + url);
        OnLoadBegin?.Invoke(this, url);
        bool success = Uri.IsWellFormedUriString(url, UriKind.Absolute);
        OnLoadComplete?.Invoke(this, success, success ? null : "not an absolute URL: " + url);
    }
}

public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
    {
        this.top = top;
        this.left = left;
        this.bottom = bottom;
        this.right = right;
    }

    public override string ToString() => $"{top},{left},{bottom},{right}";
}

public enum OrientationKind
{
    Portrait,
    Landscape
}

public class WebMessage
{
}
