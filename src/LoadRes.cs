using UnityEngine;
using FenraTo.UI;

public class LoadRes : MonoBehaviour
{
    /// <summary>
    /// Returns the spawned object or null when the Id is empty; the resource folder and the audio
    /// handling depend on the target type.
    /// </summary>
    public GameObject Load(DiscernInfo info) 
    {
        if (!string.IsNullOrEmpty(info.Id))
        {
            string resPath = null;

            if (info.TargetType == EnumTargetType.ParticularsPanel)
            {
                resPath = "ARPrefabs/Particulars/" + info.Id;
            }
            else if (info.TargetType == EnumTargetType.Model)
            {
                resPath = "ARPrefabs/Model/" + info.Id;
            }

            // A target type other than panel or model leaves resPath null here.
            GameObject resObject = Singleton<ResoucesMgr>.Instance.Load<GameObject>(resPath, true);

            GameObject target = GameObject.Instantiate(resObject);

            if (info.TargetType == EnumTargetType.ParticularsPanel)
            {
                // The audio path is prefixed with the Audion resource folder; an AudionPath of
                // "Null" gives "Audion/Null", which PanelModelUI treats as no audio.
                string trueAudionPath = "Audion/" + info.AudionPath;
                //为目标图标配置语音数据，语音储存在Resources文件夹中的Audion文件夹中
                Particulars particulars = target.gameObject.AddComponent<Particulars>();
                particulars.AudionPath = trueAudionPath;
                // Recognised panels are kept alive, unlike detail panels opened from the model UI,
                // which set isDestroy to true.
                particulars.isDestroy = false;
            }
            else if (info.TargetType == EnumTargetType.Model)
            {
                string trueAudionPath = "Audion/" + info.AudionPath;
                Singleton<UIManager>.Instance.OpenUIAnew(EnumUIType.PanelModelUI, info.Id, trueAudionPath);
            }

            return target;
        }
        else
        {
            Debug.LogWarning("加载模型资源失败！ ID为空");
            return null;
        }
    }
}
