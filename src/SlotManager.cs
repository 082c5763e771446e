/*
 * Keeps a registry of web-view screens keyed by string, creating each screen at most once and
 * routing later calls to it by key. Each Create method checks the dictionary first and returns any
 * screen already stored under the key. Otherwise it builds a WebViewScreen, subscribes a
 * completion handler, calls one of the screen's open methods with the url, insets and toggle, and
 * then stores it. Every completion handler removes the entry for the key it receives, which frees
 * that key for a new Create call. The action methods and the boolean queries all look the key up
 * in the same dictionary, so a screen is reachable here only between its creation and its
 * completion.
 */
using System.Collections.Generic;
using SlotView;
using UnityEngine;

/// <summary>
/// A plain class with no base type, so it has no Unity lifecycle of its own. Its only state is the
/// dictionary below, and every member reads or changes it.
/// </summary>
public class SlotManager
{
    /// <summary>
    /// Maps each key to the single screen created for it. Entries are added only by the Create
    /// methods and removed only by the completion handlers; nothing here clears the whole
    /// dictionary. Keys use the default ordinal string comparer, so keys that differ only in case
    /// get separate entries. A null key makes ContainsKey throw ArgumentNullException in every
    /// method.
    /// </summary>
    Dictionary<string, WebViewScreen> screens = new Dictionary<string, WebViewScreen>();

    /// <summary>
    /// Subscribed only by CreatePanelSlot. When the key is already gone the dictionary is left
    /// unchanged, so a second completion for the same key has no effect.
    /// </summary>
    private void OnPanelSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// Subscribed by CreateOverlaySlot and CreateHelpSlot. Every completion handler in this class
    /// performs the same guarded removal, so which handler a Create method subscribes does not
    /// change what happens on completion.
    /// </summary>
    private void OnOverlaySlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// True from the moment a Create call stores the screen until a completion handler removes it.
    /// IsSlotActive, IsSlotLoaded, IsSlotVisible and every other Is query below return this same
    /// membership test, so none of them reports anything about the screen beyond whether it is
    /// registered.
    /// </summary>
    public bool HasSlot(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// A missing key is reported through Debug.LogError, with the key appended to a fixed prefix,
    /// and the call returns without throwing. Otherwise the stored screen is asked to CloseToLobby.
    /// The entry is not removed here; it stays until the screen raises its completion callback, so
    /// HasSlot keeps returning true in the meantime.
    /// </summary>
    public void ShowSlot(string key)
    {
        if (!screens.ContainsKey(key)) { 
            Debug.LogError("create user" + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    /// <summary>
    /// Uses the same missing-key guard as ShowSlot but forwards to CloseWithError. PlaySlot,
    /// ShowPopupSlot, OpenSlot, InstallSlot and UnloadSlot make the same call.
    /// </summary>
    public void HideSlot(string key)
    {
        if (!screens.ContainsKey(key))
        {
            Debug.LogError(" items." + key);
            return;
        }
        screens[key].CloseWithError();
    }

    /// <summary>
    /// Returns the screen already registered under key if there is one. In that case url, both
    /// insets and toggle are ignored and the open call is not repeated. For example,
    /// CreateGameSlot("a", u1) followed by CreateGameSlot("a", u2) returns the same object, which
    /// was opened once with u1. Insets default to null and toggle defaults to false, and all of
    /// them are passed through unchanged to the open method.
    /// </summary>
    public WebViewScreen CreateGameSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        // The handler is attached before the open call, so it is already in place while the open
        // method runs. Its removal of this key is what later lets a Create call with the same key
        // build a new screen.
        screen.CompleteCallback += OnGameSlotCompleted;
        screen.OpenGameOrBox(url, insets, secondInsets, toggle);
        // The check at the top of the method guards this Add against the duplicate-key exception
        // that Dictionary.Add raises.
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Subscribed by CreateReviewSlot and CreateTutorialSlot.
    /// </summary>
    private void OnReviewSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// Subscribed by CreateHeaderSlot and CreateSettingsSlot.
    /// </summary>
    private void OnHeaderSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// Forwards to CloseWithNoInternet, as StopSlot, ExpandSlot and IgnoreSlot also do. The screen
    /// stays registered after the call.
    /// </summary>
    public void PauseSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("\\r" + key);
            return;
        }
        screens[key].CloseWithNoInternet();
    }

    /// <summary>
    /// Uses the same create-once pattern as CreateGameSlot but opens through OpenGameOrDayNotice.
    /// Its handler, OnMenuSlotCompleted, is also subscribed by CreatePromptSlot and
    /// CreateCreditsSlot.
    /// </summary>
    public WebViewScreen CreateMenuSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnMenuSlotCompleted;
        screen.OpenGameOrDayNotice(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Forwards to CloseToGame. ResumeSlot, ResetSlot, CloseSlot and ClearSlot do the same after
    /// the same missing-key guard.
    /// </summary>
    public void SpinSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("," + key);
            return;
        }
        screens[key].CloseToGame();
    }

    /// <summary>
    /// Opens through OpenGameOrDayNotice, as CreateMenuSlot and CreateSidebarSlot do.
    /// OnDialogSlotCompleted is also attached by CreateToastSlot.
    /// </summary>
    public WebViewScreen CreateDialogSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnDialogSlotCompleted;
        screen.OpenGameOrDayNotice(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Same membership test as HasSlot.
    /// </summary>
    public bool IsSlotActive(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Opens through OpenGameOrBox and attaches OnBannerSlotCompleted, which no other Create method
    /// uses.
    /// </summary>
    public WebViewScreen CreateBannerSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnBannerSlotCompleted;
        screen.OpenGameOrBox(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Subscribed by CreateTooltipSlot, CreateSidebarSlot and CreateInboxSlot.
    /// </summary>
    private void OnTooltipSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    public bool IsSlotLoaded(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Opens through OpenGameOrRoot. CreateAlertSlot, CreateFooterSlot and CreateHelpSlot use the
    /// same open method.
    /// </summary>
    public WebViewScreen CreateOverlaySlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnOverlaySlotCompleted;
        screen.OpenGameOrRoot(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    public bool IsSlotVisible(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Forwards to CloseToLobby, the same call ShowSlot makes. The key is read twice, once by the
    /// guard and once by the indexer, and nothing between those reads changes the dictionary.
    /// </summary>
    public void DismissSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError(")" + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    public void ResumeSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("state" + key);
            return;
        }
        screens[key].CloseToGame();
    }

    /// <summary>
    /// Same path as HideSlot: log and return on a missing key, otherwise CloseWithError.
    /// </summary>
    public void PlaySlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("%" + key);
            return;
        }
        screens[key].CloseWithError();
    }

    public bool IsSlotPaused(string key)
    {
        return screens.ContainsKey(key);
    }

    public void ShowPopupSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("message" + key);
            return;
        }
        screens[key].CloseWithError();
    }

    public void OpenSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("NUnit.Core.TemplateTestCase" + key);
            return;
        }
        screens[key].CloseWithError();
    }

    /// <summary>
    /// Forwards to CloseToGame. Nothing is reset in the dictionary, and the entry remains until
    /// completion.
    /// </summary>
    public void ResetSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("[WebViewManager] Manager not contain key :" + key);
            return;
        }
        screens[key].CloseToGame();
    }

    public bool IsSlotSpinning(string key)
    {
        return screens.ContainsKey(key);
    }

    public bool IsSlotReady(string key)
    {
        return screens.ContainsKey(key);
    }

    public bool IsSlotEnabled(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Installs nothing here. It only forwards to CloseWithError once the key is found.
    /// </summary>
    public void InstallSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("install" + key);
            return;
        }
        screens[key].CloseWithError();
    }

    public void StopSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("Spinning" + key);
            return;
        }
        screens[key].CloseWithNoInternet();
    }

    /// <summary>
    /// Does not reload or recreate the screen. It forwards to CloseToLobby, so the url cannot be
    /// changed without a fresh Create after completion.
    /// </summary>
    public void RefreshSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("\n" + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    /// <summary>
    /// Opens through OpenGameOrBox and attaches OnDialogSlotCompleted. The removal is identical
    /// either way, so the toast screen's entry is still dropped on completion.
    /// </summary>
    public WebViewScreen CreateToastSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnDialogSlotCompleted;
        screen.OpenGameOrBox(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Opens through OpenGameOrAtlas, as CreateHeaderSlot, CreateSplashSlot and CreateInboxSlot
    /// also do.
    /// </summary>
    public WebViewScreen CreateTooltipSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnTooltipSlotCompleted;
        screen.OpenGameOrAtlas(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Opens through OpenGameOrRoot and attaches OnAlertSlotCompleted, which only this method uses.
    /// </summary>
    public WebViewScreen CreateAlertSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnAlertSlotCompleted;
        screen.OpenGameOrRoot(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    public void CloseSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("Hide Pays" + key);
            return;
        }
        screens[key].CloseToGame();
    }

    /// <summary>
    /// Opens through OpenGameOrBox, the open method also used by the Game, Banner, Toast, Prompt,
    /// Settings and Store variants.
    /// </summary>
    public WebViewScreen CreatePanelSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnPanelSlotCompleted;
        screen.OpenGameOrBox(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Attaches OnMenuSlotCompleted but opens through OpenGameOrBox rather than
    /// OpenGameOrDayNotice, which CreateMenuSlot uses.
    /// </summary>
    public WebViewScreen CreatePromptSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnMenuSlotCompleted;
        screen.OpenGameOrBox(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    public bool IsSlotFocused(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Subscribed only by CreateLobbySlot.
    /// </summary>
    private void OnLobbySlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    private void OnMenuSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// Forwards to CloseToLobby. Nothing here tracks focus, so IsSlotFocused still reports only
    /// registration.
    /// </summary>
    public void FocusSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError(" is not a " + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    public void ActivateSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("Popup" + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    public bool IsSlotOpen(string key)
    {
        return screens.ContainsKey(key);
    }

    private void OnBannerSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// Opens through OpenGameOrDayNotice and shares OnTooltipSlotCompleted with the Tooltip and
    /// Inbox variants.
    /// </summary>
    public WebViewScreen CreateSidebarSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnTooltipSlotCompleted;
        screen.OpenGameOrDayNotice(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Opens through OpenGameOrRoot and attaches OnFooterSlotCompleted, which only this method
    /// uses.
    /// </summary>
    public WebViewScreen CreateFooterSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnFooterSlotCompleted;
        screen.OpenGameOrRoot(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    public bool IsSlotClosed(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Forwards to CloseToLobby. No screen is created or opened here; that happens only in the
    /// Create methods.
    /// </summary>
    public void LoadSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError(" (" + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    /// <summary>
    /// Opens through OpenGameOrAtlas and attaches OnHeaderSlotCompleted, which CreateSettingsSlot
    /// also attaches.
    /// </summary>
    public WebViewScreen CreateHeaderSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnHeaderSlotCompleted;
        screen.OpenGameOrAtlas(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Opens through OpenGameOrDot, which is also used by CreateTutorialSlot.
    /// </summary>
    public WebViewScreen CreateLobbySlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnLobbySlotCompleted;
        screen.OpenGameOrDot(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Shares OnHeaderSlotCompleted with CreateHeaderSlot but opens through OpenGameOrBox.
    /// </summary>
    public WebViewScreen CreateSettingsSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnHeaderSlotCompleted;
        screen.OpenGameOrBox(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Forwards to CloseWithNoInternet after the usual guard.
    /// </summary>
    public void ExpandSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("Bet Per Line: " + key);
            return;
        }
        screens[key].CloseWithNoInternet();
    }

    /// <summary>
    /// Subscribed only by CreateGameSlot. The handler removes whatever key it receives. If a screen
    /// reported a key other than the one it was stored under, that other entry would be removed and
    /// this screen's entry would remain, so the key given to the WebViewScreen constructor and the
    /// dictionary key must match.
    /// </summary>
    private void OnGameSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// Forwards to CloseWithNoInternet. The entry stays registered until completion.
    /// </summary>
    public void IgnoreSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError(" Ignored: " + key);
            return;
        }
        screens[key].CloseWithNoInternet();
    }

    /// <summary>
    /// Opens through OpenGameOrStoppage, which CreateReviewSlot and CreateCreditsSlot also use.
    /// </summary>
    public WebViewScreen CreateWelcomeSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnWelcomeSlotCompleted;
        screen.OpenGameOrStoppage(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    public bool IsSlotBusy(string key)
    {
        return screens.ContainsKey(key);
    }

    public void NudgeSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("label" + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    public bool IsSlotHidden(string key)
    {
        return screens.ContainsKey(key);
    }

    public bool IsSlotPending(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Opens through OpenGameOrStoppage and attaches OnReviewSlotCompleted, which
    /// CreateTutorialSlot also uses.
    /// </summary>
    public WebViewScreen CreateReviewSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnReviewSlotCompleted;
        screen.OpenGameOrStoppage(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// The entry is not removed here. It forwards to CloseWithError, and the key leaves the
    /// dictionary only when a completion handler runs.
    /// </summary>
    public void UnloadSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("app" + key);
            return;
        }
        screens[key].CloseWithError();
    }

    public bool IsSlotCached(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Subscribed only by CreateFooterSlot.
    /// </summary>
    private void OnFooterSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    public bool IsSlotShown(string key)
    {
        return screens.ContainsKey(key);
    }

    public bool IsSlotSelected(string key)
    {
        return screens.ContainsKey(key);
    }

    public bool IsSlotDirty(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Opens through OpenGameOrDot, like CreateLobbySlot, but attaches OnReviewSlotCompleted.
    /// </summary>
    public WebViewScreen CreateTutorialSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnReviewSlotCompleted;
        screen.OpenGameOrDot(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Opens through OpenGameOrAtlas and attaches OnSplashSlotCompleted, which only this method
    /// uses.
    /// </summary>
    public WebViewScreen CreateSplashSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnSplashSlotCompleted;
        screen.OpenGameOrAtlas(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Opens through OpenGameOrStoppage and attaches OnMenuSlotCompleted.
    /// </summary>
    public WebViewScreen CreateCreditsSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnMenuSlotCompleted;
        screen.OpenGameOrStoppage(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    public void SelectSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("<" + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    /// <summary>
    /// Opens through OpenGameOrBox and attaches OnStoreSlotCompleted, which only this method uses.
    /// </summary>
    public WebViewScreen CreateStoreSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnStoreSlotCompleted;
        screen.OpenGameOrBox(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    public bool IsSlotQueued(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// Subscribed by CreateDialogSlot and CreateToastSlot.
    /// </summary>
    private void OnDialogSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    public void EnableSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("," + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    /// <summary>
    /// Forwards to CloseToGame. Clearing does not remove the entry from the dictionary.
    /// </summary>
    public void ClearSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError(" is not a " + key);
            return;
        }
        screens[key].CloseToGame();
    }

    public bool IsSlotAttached(string key)
    {
        return screens.ContainsKey(key);
    }

    public bool IsSlotRegistered(string key)
    {
        return screens.ContainsKey(key);
    }

    /// <summary>
    /// No new screen is built here. It forwards to CloseToLobby, so starting again with a different
    /// url requires waiting for completion and then calling a Create method.
    /// </summary>
    public void RestartSlot(string key)
    {
        if (!screens.ContainsKey(key)) {
            Debug.LogError("Spinning" + key);
            return;
        }
        screens[key].CloseToLobby();
    }

    /// <summary>
    /// Opens through OpenGameOrAtlas and shares OnTooltipSlotCompleted with the Tooltip and Sidebar
    /// variants.
    /// </summary>
    public WebViewScreen CreateInboxSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnTooltipSlotCompleted;
        screen.OpenGameOrAtlas(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Subscribed only by CreateWelcomeSlot.
    /// </summary>
    private void OnWelcomeSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// Subscribed only by CreateSplashSlot.
    /// </summary>
    private void OnSplashSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// Subscribed only by CreateStoreSlot.
    /// </summary>
    private void OnStoreSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }

    /// <summary>
    /// Uses the same open method and completion handler as CreateOverlaySlot, so the two calls
    /// behave the same apart from their names.
    /// </summary>
    public WebViewScreen CreateHelpSlot(string key, string url, UniWebViewEdgeInsets insets = null, UniWebViewEdgeInsets secondInsets = null, bool toggle = false)
    {
        if (screens.ContainsKey(key))
        {
            return screens[key];
        }
        WebViewScreen screen = new WebViewScreen(key);
        screen.CompleteCallback += OnOverlaySlotCompleted;
        screen.OpenGameOrRoot(url, insets, secondInsets, toggle);
        screens.Add(key, screen);
        return screen;
    }

    /// <summary>
    /// Subscribed only by CreateAlertSlot. Like every handler here, it does nothing for a key that
    /// is not stored.
    /// </summary>
    private void OnAlertSlotCompleted(string key)
    {
        if (screens.ContainsKey(key))
        {
            screens.Remove(key);
        }
    }
}
