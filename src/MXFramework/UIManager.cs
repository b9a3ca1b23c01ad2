using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MXFramework.UI
{
    /// <summary>
    /// UI管理：打开、关闭 UIPrefab 中的界面，每种界面只开一个
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        private Dictionary<EnumUIType, BaseUI> openUIs = new Dictionary<EnumUIType, BaseUI>();

        private Dictionary<EnumLayerType, GameObject> layers = new Dictionary<EnumLayerType, GameObject>();

        public void OpenUI(EnumUIType uiType, params object[] uiParams)
        {
            BaseUI ui;
            // A destroyed UI (closed, or gone with a scene load) counts as closed.
            if (openUIs.TryGetValue(uiType, out ui) && ui != null)
            {
                return;
            }
            GameObject prefab = Singleton<ResoucesMgr>.Instance.Load<GameObject>("UIPrefab/" + uiType, true);
            BaseUI template = prefab.GetComponent<BaseUI>();
            GameObject layer;
            if (!layers.TryGetValue(template.GetLayerType(), out layer) || layer == null)
            {
                layer = new GameObject("UIRoot_" + template.GetLayerType());
                layers[template.GetLayerType()] = layer;
            }
            ui = Object.Instantiate(prefab, layer.transform).GetComponent<BaseUI>();
            ui.SceneArgs = uiParams;
            openUIs[uiType] = ui;
        }

        /// <summary>
        /// 关闭后重新打开
        /// </summary>
        public void OpenUIAnew(EnumUIType uiType, params object[] uiParams)
        {
            CloseUI(uiType);
            OpenUI(uiType, uiParams);
        }

        public void CloseUI(EnumUIType uiType)
        {
            BaseUI ui;
            if (openUIs.TryGetValue(uiType, out ui))
            {
                openUIs.Remove(uiType);
                if (ui != null)
                {
                    Object.Destroy(ui.gameObject);
                }
            }
        }

        public void CloseUIAll()
        {
            foreach (EnumUIType uiType in openUIs.Keys.ToList())
            {
                CloseUI(uiType);
            }
        }
    }
}
