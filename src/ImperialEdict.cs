/*
 * Shows an animated effect for a clicked button, picking it by matching the button's name to a
 * child of "Effect". A click hides the panel and fades in a cloned dimming mask. It then clones
 * the matching effect template, runs its ShowEffect and reveals the close button. Closing runs
 * HidEffect, fades the mask out and destroys both clones. The mask and imperialEdictEffect fields
 * hold only the latest clones, so each close acts on the most recent click.
 */
using System.Collections.Generic;
using UnityEngine;
using MXFramework.UI;
using UnityEngine.UI;
using DG.Tweening;

public class ImperialEdict : MonoBehaviour 
{

    /// <summary>
    /// 正文特效集合
    /// </summary>
    private Dictionary<string, GameObject> effetDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// 特效动画
    /// </summary>
    private ImperialEdictEffect imperialEdictEffect;

    /// <summary>
    /// 关闭特效按钮
    /// </summary>
    private Button closeEffect;

    /// <summary>
    /// 特效面板
    /// </summary>
    private GameObject panelEffect;

    /// <summary>
    /// 蒙板预制体
    /// </summary>
    private Image maskPrefab;

    /// <summary>
    /// 面板过渡蒙板
    /// </summary>
    private Image mask;

    private ImperialEdict()
    {
    }

    void Start () 
    {
        panelEffect = transform.Find("PanelEffect").gameObject;
        maskPrefab = transform.Find("Background/Image").GetComponent<Image>();
        // The mask image is a template: it stays hidden and each click clones it beside itself.
        maskPrefab.gameObject.SetActive(false);

	    closeEffect = transform.Find("CloseEffect").GetComponent<Button>();
        closeEffect.onClick.AddListener(()=> 
        {
            if (imperialEdictEffect != null)
            {
                imperialEdictEffect.HidEffect();
            }
            // The fade waits 0.5 s so the effect's own exit tweens can play first; the clones are
            // destroyed about 1 s after the close click.
            mask.DOFade(0, 0.5f).SetDelay(0.5f).OnComplete(()=> 
            {       
                // Removes the cloned mask GameObject with its Image.
                Destroy(mask.gameObject);
                if (imperialEdictEffect != null)
                {
                    Destroy(imperialEdictEffect.gameObject);
                }
                closeEffect.gameObject.SetActive(false);
            });
        });

        //收集特效对象
        foreach (Transform tran in transform.Find("Effect"))
        {
            // When two children share a name, only the first one is kept.
            if (!effetDic.ContainsKey(tran.name))
            {
                effetDic.Add(tran.name, tran.gameObject);
            }
        }

        // Passing true includes inactive buttons, so buttons hidden at start also get the click
        // handler.
        Button[] btns = this.GetComponentsInChildren<Button>(true);
        for (int i = 0, max = btns.Length; i < max; i++)
        {
            EventTriggerListener listener = EventTriggerListener.Get(btns[i].gameObject);  
            listener.SetEventHandle(EnumTouchEventType.OnClick, ClickButton);  
        }
    }

    private void ClickButton(GameObject _listener, System.Object _args, params System.Object[] _params)
    {
        panelEffect.SetActive(false);

        // Any registered button hides the panel; only names with a matching effect go on to show
        // one.
        if (effetDic.ContainsKey(_listener.name)) 
        {
            // A new mask is cloned for each click and fades to 0.9 alpha over 0.5 s before the
            // effect appears.
            mask = Instantiate(maskPrefab, maskPrefab.transform.parent);
            mask.gameObject.SetActive(true);
            mask.DOFade(0.9f, 0.5f).OnComplete(()=>
            {
                GameObject target = effetDic[_listener.name];
                // The template stays untouched under its parent and only the clone is shown, so
                // the same effect can be opened again.
                GameObject obj = Instantiate(target, target.transform.parent);
                obj.SetActive(true);

                imperialEdictEffect = obj.GetComponent<ImperialEdictEffect>();
                if (imperialEdictEffect != null)
                {
                    imperialEdictEffect.ShowEffect();
                }
                closeEffect.gameObject.SetActive(true);
            });
        }
    }
}
