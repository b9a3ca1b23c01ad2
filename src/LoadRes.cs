/*
 * Spawns the content for a recognized AR target. It listens to the user model's value events,
 * where flags switch recognition on and off. A found ID is looked up in a Resources text table
 * whose row gives the target type and audio path. Load then instantiates the matching prefab and
 * either attaches a Particulars component with the audio path or opens the model panel. At most
 * one spawned object is kept, in target.
 */
using UnityEngine;
using MXFramework.UI;

public class LoadRes : MonoBehaviour
{
    private UserModel mUserModel;

    /// <summary>
    /// 是否开启识别
    /// </summary>
    private bool isDiscern;

    /// <summary>
    /// 当前识别出的目标
    /// </summary>
    private GameObject target;

    void Start()
    {
        mUserModel = ModelMgr.Instance.GetModel<UserModel>();
        // Start subscribes and OnDestroy unsubscribes, so the model holds no handler after this
        // object is gone.
        mUserModel.valueUpdateEvent += OnValueUpdateEvenArgs;
    }

    void OnDestroy()
    {
        mUserModel.valueUpdateEvent -= OnValueUpdateEvenArgs;
    }

    private void OnValueUpdateEvenArgs(object obj, ValueUpdateEvenArgs value)
    {
        switch (value.key)
        {
            case Names.OpenARDiscern:
                isDiscern = true;
                break;
            case Names.CloseARDiscern:
                isDiscern = false;
                if (target != null)
                {
                    // Destroy only marks the object. Unity's null check on target turns true once
                    // it is destroyed, which lets the next FoundID spawn again.
                    Destroy(target);
                }
                break;
            case Names.FoundID:
                // Only one target is shown at a time, and only while the AR scene is open.
                if (isDiscern && target == null)
                {
                    target = Load(GetDiscernInfo(value.newValue.ToString()));
                }
                break;
            case Names.CloseImagesDiscernTarget:
                if (target != null)
                {
                    Destroy(target);
                }
                break;
            case Names.ResetTargetModel:
                if (target != null)
                {
                    // Puts the spawned target back to zero rotation and unit scale.
                    target.transform.localEulerAngles = Vector3.zero;
                    target.transform.localScale = Vector3.one;
                }
                break;
        }
    }

    /// <summary>
    /// 在 Resources/DiscernInfo.txt 中按 Id 查找目标信息，找不到时返回空的信息
    /// </summary>
    private DiscernInfo GetDiscernInfo(string id)
    {
        DiscernInfo info = new DiscernInfo();
        TextAsset textAsset = Resources.Load<TextAsset>("DiscernInfo");
        // Each row is "id,type,audio path". Trim drops spaces and a trailing carriage return, and
        // rows without exactly three fields are skipped. If several rows share the id, the last
        // one wins; if none match, the fields are never assigned.
        foreach (string line in textAsset.text.Split('\n'))
        {
            string[] items = line.Trim().Split(',');
            if (items.Length == 3 && items[0] == id)
            {
                info.Id = items[0];
                // Enum.Parse throws when the middle field is not an EnumTargetType name.
                info.TargetType = (EnumTargetType)System.Enum.Parse(typeof(EnumTargetType), items[1]);
                info.AudionPath = items[2];
            }
        }
        return info;
    }

    public GameObject Load(DiscernInfo info) 
    {
        // An info with a null or empty Id yields null and a warning, so target stays empty and a
        // later FoundID can try again.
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

            GameObject resObject = Singleton<ResoucesMgr>.Instance.Load<GameObject>(resPath, true);

            GameObject target = GameObject.Instantiate(resObject);

            if (info.TargetType == EnumTargetType.ParticularsPanel)
            {
                // The table's audio field is relative to the Audion folder, e.g. "x" becomes
                // "Audion/x".
                string trueAudionPath = "Audion/" + info.AudionPath;
                //为目标图标配置语音数据，语音储存在Resources文件夹中的Audion文件夹中
                Particulars particulars = target.gameObject.AddComponent<Particulars>();
                particulars.AudionPath = trueAudionPath;
                particulars.isDestroy = false;
            }
            else if (info.TargetType == EnumTargetType.Model)
            {
                string trueAudionPath = "Audion/" + info.AudionPath;
                // PanelModelUI reads its first two scene arguments as the id and this path. It
                // treats "Audion/Null", produced by an audio field of "Null", as no audio.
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
