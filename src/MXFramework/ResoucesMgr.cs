using System.Collections.Generic;
using UnityEngine;

namespace MXFramework.UI
{
    /// <summary>
    /// 资源加载，可缓存
    /// </summary>
    public class ResoucesMgr : Singleton<ResoucesMgr>
    {
        private Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public T Load<T>(string path, bool isCache) where T : Object
        {
            Object res;
            if (!cache.TryGetValue(path, out res))
            {
                res = Resources.Load<T>(path);
                if (isCache && res != null)
                {
                    cache[path] = res;
                }
            }
            return (T)res;
        }
    }
}
