// Stand-in for Unity's UI, events, event system and scene manager (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement): the state that the
// scripts read and write, and clicks; nothing is drawn.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : Behaviour, EventSystems.IPointerClickHandler
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();

        /// <summary>
        /// Raises onClick on each call, while Unity's Button first checks that it is active and
        /// interactable.
        /// </summary>
        public void OnPointerClick(EventSystems.PointerEventData eventData) => onClick.Invoke();
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field, so values are not clamped to maxValue, unlike Unity's Slider.
        /// </summary>
        public float value;
        public float maxValue = 1f;
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation
    {
        public bool isDone { get; private set; }

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadScene(sceneName);
    }
}
