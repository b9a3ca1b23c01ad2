using UnityEngine;
using UnityEngine.UI;

namespace MXFramework.UI
{
    /// <summary>
    /// 界面基类：注册按钮点击，转发 Start、Update、OnDestroy
    /// </summary>
    public abstract class BaseUI : MonoBehaviour
    {
        /// <summary>
        /// 打开界面时传入的参数
        /// </summary>
        public object[] SceneArgs { get; set; }

        public abstract EnumLayerType GetLayerType();

        public abstract EnumUIType GetUIType();

        private void Start()
        {
            Button[] buttons = GetComponentsInChildren<Button>(true);
            for (int i = 0; i < buttons.Length; i++)
            {
                EventTriggerListener.Get(buttons[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnClick);
            }
            OnStart();
        }

        private void Update()
        {
            OnUpdate(Time.deltaTime);
        }

        private void OnDestroy()
        {
            OnRelease();
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnUpdate(float deltaTime)
        {
        }

        protected virtual void OnRelease()
        {
        }

        protected virtual void OnClick(GameObject _listener, object _args, params object[] _params)
        {
        }

        protected void Close()
        {
            Singleton<UIManager>.Instance.CloseUI(GetUIType());
        }
    }
}
