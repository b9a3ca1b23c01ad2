using UnityEngine;
using UnityEngine.EventSystems;

namespace MXFramework.UI
{
    /// <summary>
    /// 触摸事件监听：点击时把被点的物体交给处理方法
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        public delegate void TouchEventHandle(GameObject _listener, object _args, params object[] _params);

        private TouchEventHandle onClick;

        public static EventTriggerListener Get(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerListener>();
            }
            return listener;
        }

        public void SetEventHandle(EnumTouchEventType type, TouchEventHandle handle)
        {
            if (type == EnumTouchEventType.OnClick)
            {
                onClick += handle;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
            {
                onClick(gameObject, eventData);
            }
        }
    }
}
