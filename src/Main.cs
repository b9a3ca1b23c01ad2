/*
 * Opens the home scene UI and the equipment info tip at startup.
 */
using UnityEngine;
using MXFramework.UI;

public class Main : MonoBehaviour
{
    void Start()
    {
        //打开主场景
        UIManager.Instance.OpenUI(EnumUIType.SceneHome);
        UIManager.Instance.OpenUI(EnumUIType.TipseQuipmentInfo);
    }
}
