using System;
using System.Collections.Generic;

namespace MXFramework.UI
{
    /// <summary>
    /// 数据模型管理：每种模型一个
    /// </summary>
    public class ModelMgr : Singleton<ModelMgr>
    {
        private Dictionary<Type, object> models = new Dictionary<Type, object>();

        public T GetModel<T>() where T : new()
        {
            object model;
            if (!models.TryGetValue(typeof(T), out model))
            {
                model = new T();
                models[typeof(T)] = model;
            }
            return (T)model;
        }
    }
}
