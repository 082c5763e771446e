using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The bar over a web page, with the button that closes the page.
/// </summary>
[RequireComponent(typeof(RectTransform), typeof(Button), typeof(Text))]
public class WebUI : MonoBehaviour
{
    public static WebUI CreateUI()
    {
        return new GameObject("WebUI").AddComponent<WebUI>();
    }

    public void Init(UnityAction close)
    {
        GetComponent<Button>().onClick.AddListener(close);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Lays the bar over the rect and aligns its label.
    /// </summary>
    public void UpdateRect(Rect rect, TextAnchor anchor)
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.anchoredPosition = rect.position;
        rectTransform.sizeDelta = rect.size;
        GetComponent<Text>().alignment = anchor;
    }
}
