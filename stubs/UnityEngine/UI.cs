// Stand-in for the Unity engine (Unity is not rebuilt): the UI components and their events.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void RemoveListener(UnityAction call)
        {
            listeners -= call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;

        public TextAnchor alignment { get; set; }
    }

    public class Button : MonoBehaviour
    {
        /// <summary>
        /// Unlike Unity, onClick cannot be replaced, and its listeners run only when onClick.Invoke
        /// is called.
        /// </summary>
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }
}
