using System;

namespace MXFramework.UI
{
    /// <summary>
    /// 用户数据：值变化时通知所有监听者
    /// </summary>
    public class UserModel
    {
        public bool IsFirstTimeOpenARScene = true;

        public string ShareImageUrl;

        public event EventHandler<ValueUpdateEvenArgs> valueUpdateEvent;

        public void UpdateValue(string key, object value)
        {
            if (valueUpdateEvent != null)
            {
                valueUpdateEvent(this, new ValueUpdateEvenArgs(key, value));
            }
        }
    }

    public class ValueUpdateEvenArgs : EventArgs
    {
        public string key;

        public object newValue;

        public ValueUpdateEvenArgs(string key, object newValue)
        {
            this.key = key;
            this.newValue = newValue;
        }
    }
}
