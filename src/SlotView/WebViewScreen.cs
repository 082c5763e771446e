/*
 * Wraps a UniWebView component, hosted on a generated GameObject, together with an optional WebUI
 * overlay. Each open method loads the given URL when InternetChecker reports a connection, or a
 * fixed fallback page otherwise. The view is built by Init (from the constructor,
 * OpenGameOrStoppage and OpenGameOrBox) or by Setup (the other open methods). Each builder acts
 * only while webView is null and wires its own set of handlers. Load-begin handlers record
 * currentUrl, which every getter returns, notify listeners, and may close the view on a configured
 * URL match. Each close method fires CompleteCallback once, sets GameCore.GameActive, destroys the
 * host object and nulls webView, so the next open builds the view again.
 */
using UnityEngine;
using System;


namespace SlotView
{
	public class WebViewScreen
	{
		/// <summary>
		/// Passed unchanged to CompleteCallback by every close method.
		/// </summary>
		private string key = string.Empty;
		/// <summary>
		/// Written only by the load-begin handlers, so it stays empty until the first page starts
		/// loading.
		/// </summary>
		private string currentUrl = string.Empty;

		private GameObject webObject;
		private UniWebView webView;
		private WebUI webUI;
		/// <summary>
		/// Set from defaultView on each open call; when true, webUI is neither shown nor hidden.
		/// </summary>
		private bool disableExtraUI;
		
		/// <summary>
		/// Returned to UniWebView by the insets handlers for each orientation. The constructor sets
		/// 5% defaults, and an open method replaces each value only when its argument is non-null.
		/// </summary>
		UniWebViewEdgeInsets portrait;
	    UniWebViewEdgeInsets landscape;

		public System.Action<string> UrlChanged;
		/// <summary>
		/// One-shot: each close method invokes it and then clears it, so it fires at most once per
		/// assignment.
		/// </summary>
		public System.Action<string> CompleteCallback;

		/// <summary>
		/// Requires a live view: webView is null after any close, so calling this a second time
		/// throws at webView.Hide().
		/// </summary>
		public void CloseToLobby()
		{
			if(CompleteCallback != null)
			{
				// Passes the key given at construction, not the page that is currently loaded.
				CompleteCallback.Invoke(key);
				CompleteCallback = null;
			}
			
			GameCore.GameActive = GameCategory.Lobby;

			if(!disableExtraUI)
			{
				webUI.Hide();
			}

			webView.Hide();
			UrlChanged = null;
			
			GameObject.Destroy(webObject);
			
			// Handlers are removed through the field before it is nulled, because the field is the
			// only reference this class keeps to the component.
			webView.OnLoadComplete -= OnLoadComplete;
			webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			webView.OnReceivedMessage -= OnReceiveMessageAlt;
			webView.OnLoadBegin -= OnLoadBeginAlt;
			webView.InsetsForScreenOreitation -= InsetsForScreenOreitationAlt;

			webView = null;
		}
		
		/// <summary>
		/// Sizes the overlay as a bar covering 5% of the screen before returning the stored insets.
		/// On a 1080x1920 portrait screen the bar is 1080 wide and (int)(1920*.05)=96 high; in
		/// landscape it is 5% of the width and the full height.
		/// </summary>
		private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, OrientationKind orientation) 
		{
	        if (orientation == OrientationKind.Portrait) 
			{
                webUI.UpdateRect(new Rect(0, 0, Screen.width, (int)(Screen.height * .05f)), TextAnchor.MiddleLeft);
                return portrait;
			} 
			else 
			{
                webUI.UpdateRect(new Rect(0, 0, (int)(Screen.width * .05f), Screen.height), TextAnchor.MiddleCenter);
                return landscape;
	        }
	    }

		private void OnReceiveMessage(UniWebView webView, WebMessage message){}
		
		/// <summary>
		/// Shows the view only after a successful load; on failure it only logs the message and
		/// leaves visibility unchanged.
		/// </summary>
		private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	    {
	        if (success) 
			{
	            webView.Show();
	        } 
			else 
			{
				Debug.Log("Something wrong in webview loading: " + errorMessage);
	        }
	    }
		
		/// <summary>
		/// Places the overlay at fixed pixel offsets and scales its size by large factors of the
		/// screen size, returning the same stored insets as the other variants.
		/// </summary>
		private UniWebViewEdgeInsets InsetsForScreenOreitationNoInternet(UniWebView webView, OrientationKind orientation) 
		{
	        if (orientation == OrientationKind.Portrait) 
			{
                webUI.UpdateRect(new Rect(1474f, 966f, Screen.width, (int)(Screen.height*271f)), TextAnchor.LowerRight);
                return portrait;
			} 
			else 
			{
                webUI.UpdateRect(new Rect(40f, 1024f, (int)(Screen.width*1841f), Screen.height), TextAnchor.LowerCenter);
                return landscape;
	        }
	    }
		
		/// <summary>
		/// Builds the view only when none exists. The overlay's close action is routed to
		/// CloseToGame.
		/// </summary>
		private void Init()
		{
			if(webView == null)
			{
				webObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
				webObject.transform.position = new Vector3(1000f, 1000f, 1000f);

				webView = webObject.AddComponent<UniWebView>();
				webView.OnLoadComplete += OnLoadComplete;
			
				webUI = WebUI.CreateUI();
				webUI.Init(CloseToGame);

				webView.OnWebViewShouldClose += OnWebViewShouldClose;
				webView.OnReceivedMessage += OnReceiveMessage;
				webView.OnReceivedKeyCode += OnReceivedKeyCode;
				webView.OnLoadBegin += OnLoadBegin;
				webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
			}
		}

		/// <summary>
		/// Null insets keep the previous values. When offline, it loads a fixed fallback and sets
		/// GameActive to NoInternet.
		/// </summary>
		public void OpenGameOrAtlas(string readyUrl, UniWebViewEdgeInsets landscapeInsets = null, UniWebViewEdgeInsets portraitInsets = null, bool defaultView = false)
		{
			disableExtraUI = defaultView;

			if(portraitInsets != null)
			{
				portrait = portraitInsets;
			}

			if(landscapeInsets != null)
			{
				landscape = landscapeInsets;
			}

			Setup();
			
			if(InternetChecker.IsInternet())
			{
				LoadPage(readyUrl);
			}
			else
			{
				LoadPage("Icons/gamesAtlas");
				GameCore.GameActive = GameCategory.NoInternet;
			}
	    }
		
		/// <summary>
		/// Default insets are 5% of screen height on top in portrait and 5% of width on the left in
		/// landscape; a 1920-high screen gives a top inset of 96. Because Init runs here, Setup
		/// does nothing until a close method nulls webView.
		/// </summary>
		public WebViewScreen(string key)
		{
			this.key = key;
			portrait = new UniWebViewEdgeInsets((int)(Screen.height*.05f), 0, 0, 0);
       		landscape = new UniWebViewEdgeInsets(0, (int)(Screen.width * .05f), 0, 0);

			Init();
		}
		
		/// <summary>
		/// Closes through CloseToGame only when the event comes from this instance's view, and
		/// returns false in both branches.
		/// </summary>
		private bool OnErrorWebViewShouldClose(UniWebView webView)
		{
			if(webView == this.webView)
			{
				CloseToGame();
				this.webView = null;
				return false;
			}

			return false;
		}
		
		private void OnReceiveMessageAlt(UniWebView webView, WebMessage message)
		{
			
		}

		/// <summary>
		/// Offline fallback sets GameActive to Lobby rather than NoInternet.
		/// </summary>
		public void OpenGameOrRoot(string readyUrl, UniWebViewEdgeInsets landscapeInsets = null, UniWebViewEdgeInsets portraitInsets = null, bool defaultView = false)
		{
			disableExtraUI = defaultView;

			if(portraitInsets != null)
			{
				portrait = portraitInsets;
			}

			if(landscapeInsets != null)
			{
				landscape = landscapeInsets;
			}

			Setup();
			
			if(InternetChecker.IsInternet())
			{
				LoadPage(readyUrl);
			}
			else
			{
				LoadPage("\\\\");
				GameCore.GameActive = GameCategory.Lobby;
			}
		}
		
		/// <summary>
		/// Same bar geometry as InsetsForScreenOreitation, but with different text anchors; Setup
		/// wires this variant.
		/// </summary>
		private UniWebViewEdgeInsets InsetsForScreenOreitationAlt(UniWebView webView, OrientationKind orientation)
		{
	        if (orientation == OrientationKind.Portrait) 
			{
                webUI.UpdateRect(new Rect(0, 0, Screen.width, (int)(Screen.height * .05f)), TextAnchor.MiddleRight);
                return portrait;
			} 
			else 
			{
                webUI.UpdateRect(new Rect(0, 0, (int)(Screen.width*.05f), Screen.height), TextAnchor.LowerLeft);
                return landscape;
	        }
	    }

		/// <summary>
		/// Same teardown order as CloseToLobby, but it leaves GameActive at NoInternet.
		/// </summary>
		public void CloseWithNoInternet()
		{
			if(CompleteCallback != null)
			{
				CompleteCallback.Invoke(key);
				CompleteCallback = null;
			}
			
			GameCore.GameActive = GameCategory.NoInternet;

			if(!disableExtraUI)
			{
				webUI.Hide();
			}

			webView.Hide();
			UrlChanged = null;
			
			GameObject.Destroy(webObject);
			
			webView.OnLoadComplete -= OnLoadCompleteNoInternet;
			webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			webView.OnReceivedMessage -= OnReceiveMessageAlt;
			webView.OnLoadBegin -= OnLoadBeginAlt;
			webView.InsetsForScreenOreitation -= InsetsForScreenOreitationNoInternet;

			webView = null;
		}

		private void OnErrorReceiveMessage(UniWebView webView, WebMessage message)
		{
			
		}

		/// <summary>
		/// Every Get*Url accessor returns the URL from the most recent load-begin event, or an
		/// empty string before any.
		/// </summary>
		public string GetCurrentUrl()
		{
			return currentUrl;
		}
		
		/// <summary>
		/// Differs from LoadPage only in passing false to HideToolBar.
		/// </summary>
		private void LoadPageNo(string url)
		{
			webView.url = url;
			webView.Load();
			webView.HideToolBar(false);
			webView.Show();

			if(!disableExtraUI)
			{
				webUI.Show();
			}
		}

		/// <summary>
		/// Offline fallback goes through LoadPageNo, so the toolbar call receives false.
		/// </summary>
		public void OpenGameOrDot(string readyUrl, UniWebViewEdgeInsets landscapeInsets = null, UniWebViewEdgeInsets portraitInsets = null, bool defaultView = false)
		{
			disableExtraUI = defaultView;

			if(portraitInsets != null)
			{
				portrait = portraitInsets;
			}

			if(landscapeInsets != null)
			{
				landscape = landscapeInsets;
			}

			Setup();
			
			if(InternetChecker.IsInternet())
			{
				LoadPage(readyUrl);
			}
			else
			{
				LoadPageNo(".");
				GameCore.GameActive = GameCategory.Lobby;
			}
		}

		/// <summary>
		/// Also reached from the overlay's close action, OnWebViewShouldClose, and OnLoadBegin's
		/// URL rule match.
		/// </summary>
		public void CloseToGame()
		{
			if(CompleteCallback != null)
			{
				CompleteCallback.Invoke(key);
				CompleteCallback = null;
			}
			
			GameCore.GameActive = GameCategory.Lobby;

			if(!disableExtraUI)
			{
				webUI.Hide();
			}

			webView.Hide();
			UrlChanged = null;
			
			GameObject.Destroy(webObject);
			
			webView.OnLoadComplete -= OnLoadComplete;
			webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			webView.OnReceivedMessage -= OnReceiveMessage;
			webView.OnLoadBegin -= OnLoadBegin;
			webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;

			webView = null;
		}

		/// <summary>
		/// Online, it loads readyUrl through LoadPageNo. Offline, it uses LoadPageAuth, which makes
		/// the same calls.
		/// </summary>
		public void OpenGameOrDayNotice(string readyUrl, UniWebViewEdgeInsets landscapeInsets = null, UniWebViewEdgeInsets portraitInsets = null, bool defaultView = false)
		{
			disableExtraUI = defaultView;

			if(portraitInsets != null)
			{
				portrait = portraitInsets;
			}

			if(landscapeInsets != null)
			{
				landscape = landscapeInsets;
			}

			Setup();
			
			if(InternetChecker.IsInternet())
			{
				LoadPageNo(readyUrl);
			}
			else
			{
				LoadPageAuth("enter_game_this_day");
				GameCore.GameActive = GameCategory.NoInternet;
			}
		}

		private void LoadPageAuth(string url)
		{
			webView.url = url;
			webView.Load();
			webView.HideToolBar(false);
			webView.Show();

			if(!disableExtraUI)
			{
				webUI.Show();
			}
		}
		
		/// <summary>
		/// The URL is assigned before Load so that Load uses it. The overlay is shown unless
		/// disableExtraUI is set.
		/// </summary>
		private void LoadPage(string url)
		{
			webView.url = url;
			webView.Load();
			webView.HideToolBar(true);
			webView.Show();

			if(!disableExtraUI)
			{
				webUI.Show();
			}
		}

		/// <summary>
		/// Builds through Init instead of Setup, so a view rebuilt here gets Init's handler set.
		/// </summary>
		public void OpenGameOrStoppage(string readyUrl, UniWebViewEdgeInsets landscapeInsets = null, UniWebViewEdgeInsets portraitInsets = null, bool defaultView = false)
		{
			disableExtraUI = defaultView;

			if(portraitInsets != null)
			{
				portrait = portraitInsets;
			}

			if(landscapeInsets != null)
			{
				landscape = landscapeInsets;
			}

			Init();
			
			if(InternetChecker.IsInternet())
			{
				LoadPage(readyUrl);
			}
			else
			{
				LoadPage("file:///android_asset/stoppage.html");
				GameCore.GameActive = GameCategory.NoInternet;
			}
		}

		public string GetLoadedUrl()
		{
			return currentUrl;
		}

		private void OnReceivedKeyCode(UniWebView webView, int keyCode){}

		/// <summary>
		/// Builds through Init like OpenGameOrStoppage; the offline fallback uses LoadPageNo and
		/// sets GameActive to Lobby.
		/// </summary>
		public void OpenGameOrBox(string readyUrl, UniWebViewEdgeInsets landscapeInsets = null, UniWebViewEdgeInsets portraitInsets = null, bool defaultView = false)
		{
			disableExtraUI = defaultView;

			if(portraitInsets != null)
			{
				portrait = portraitInsets;
			}

			if(landscapeInsets != null)
			{
				landscape = landscapeInsets;
			}

			Init();
			
			if(InternetChecker.IsInternet())
			{
				LoadPage(readyUrl);
			}
			else
			{
				LoadPageNo("box");
				GameCore.GameActive = GameCategory.Lobby;
			}
		}

		public string GetActiveUrl()
		{
			return currentUrl;
		}

		public string GetPageUrl()
		{
			return currentUrl;
		}

		/// <summary>
		/// Sets GameActive to NoInternet after firing the callback, then tears the view down like
		/// the other close methods.
		/// </summary>
		public void CloseWithError()
		{
			if(CompleteCallback != null)
			{
				CompleteCallback.Invoke(key);
				CompleteCallback = null;
			}
			
			GameCore.GameActive = GameCategory.NoInternet;

			if(!disableExtraUI)
			{
				webUI.Hide();
			}

			webView.Hide();
			UrlChanged = null;
			
			GameObject.Destroy(webObject);
			
			webView.OnLoadComplete -= OnLoadCompleteError;
			webView.OnWebViewShouldClose -= OnErrorWebViewShouldClose;
			webView.OnReceivedMessage -= OnErrorReceiveMessage;
			webView.OnLoadBegin -= OnLoadBeginError;
			webView.InsetsForScreenOreitation -= InsetsForScreenOreitationAlt;

			webView = null;
		}
		
		/// <summary>
		/// For this instance's view, it closes through CloseToGame and returns true; events from
		/// any other view return false.
		/// </summary>
		private bool OnWebViewShouldClose(UniWebView webView)
		{
			if(webView == this.webView)
			{
				CloseToGame();
				this.webView = null;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Same construction as Init, except for a sphere host at a different position and the Alt
		/// handlers.
		/// </summary>
		private void Setup()
		{
			if(webView == null)
			{
				webObject = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				webObject.transform.position = new Vector3(816f, 789f, 1455f);

				webView = webObject.AddComponent<UniWebView>();
				webView.OnLoadComplete += OnLoadComplete;
			
				webUI = WebUI.CreateUI();
				webUI.Init(CloseToGame);

				webView.OnWebViewShouldClose += OnWebViewShouldClose;
				webView.OnReceivedMessage += OnReceiveMessageAlt;
				webView.OnReceivedKeyCode += OnReceivedKeyCode;
				webView.OnLoadBegin += OnLoadBeginAlt;
				webView.InsetsForScreenOreitation += InsetsForScreenOreitationAlt;
			}
		}

		/// <summary>
		/// Records and broadcasts the URL before checking rules, so listeners see it even when the
		/// view then closes. When validation is on, any DisableURLs entry found as a substring
		/// closes the view; with a rule "abc", a URL "x/abc/y" matches. The loop breaks after the
		/// first match because webView is null after a close.
		/// </summary>
		private void OnLoadBegin(UniWebView webView, string url)
		{
			currentUrl = url;

			if(UrlChanged != null)
			{
				UrlChanged.Invoke(url);
			}
			
			EventBus.Dispatch(EventBus.UrlChanged, url);

			if(!IdsSetting.Instance.IsValidationURL)
			{
				return;
			}

			foreach(string rule in IdsSetting.Instance.DisableURLs)
			{
				if(url.Contains(rule))
				{
					CloseToGame();
					break;
				}
			}
		}

		/// <summary>
		/// Same flow as OnLoadBegin, but a match closes through CloseToLobby.
		/// </summary>
		private void OnLoadBeginError(UniWebView webView, string url)
		{
			currentUrl = url;

			if(UrlChanged != null)
			{
				UrlChanged.Invoke(url);
			}
			
			EventBus.Dispatch(EventBus.UrlChanged, url);

			if(!IdsSetting.Instance.IsValidationURL)
			{
				return;
			}

			foreach(string rule in IdsSetting.Instance.DisableURLs)
			{
				if(url.Contains(rule))
				{
					CloseToLobby();
					break;
				}
			}
		}

		public string GetUrlSnapshot()
		{
			return currentUrl;
		}

		/// <summary>
		/// Wired by Setup; a rule match closes through CloseToLobby.
		/// </summary>
		private void OnLoadBeginAlt(UniWebView webView, string url)
		{
			currentUrl = url;

			if(UrlChanged != null)
			{
				UrlChanged.Invoke(url);
			}
			
			EventBus.Dispatch(EventBus.UrlChanged, url);

			if(!IdsSetting.Instance.IsValidationURL)
			{
				return;
			}

			foreach(string rule in IdsSetting.Instance.DisableURLs)
			{
				if(url.Contains(rule))
				{
					CloseToLobby();
					break;
				}
			}
		}

		public string GetDisplayedUrl()
		{
			return currentUrl;
		}

		/// <summary>
		/// Shows the view on success; otherwise logs the error text behind a fixed prefix.
		/// </summary>
		private void OnLoadCompleteNoInternet(UniWebView webView, bool success, string errorMessage)
	    {
	        if (success) 
			{
	            webView.Show();
	        } 
			else 
			{
				Debug.Log("stack-trace" + errorMessage);
	        }
	    }
		
		private void OnLoadCompleteError(UniWebView webView, bool success, string errorMessage)
	    {
	        if (success) 
			{
	            webView.Show();
	        } 
			else 
			{
				Debug.Log("success" + errorMessage);
	        }
	    }

		public string GetCachedUrl()
		{
			return currentUrl;
		}
		
		public string GetTrackedUrl()
		{
			return currentUrl;
		}
	}
}
