using System;

namespace MXFramework.UI
{
    /// <summary>
    /// 场景加载：加载完成后执行回调
    /// </summary>
    public class SceneManager : Singleton<SceneManager>
    {
        public void LoadSceneAsync(string sceneName, Action callback)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName).completed += operation =>
            {
                if (callback != null)
                {
                    callback();
                }
            };
        }
    }
}
