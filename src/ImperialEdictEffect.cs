/*
 * Animates one effect card in and out. Awake hides every part and remembers the translation text.
 * ShowEffect fades and slides the parts in and types the translation. HidEffect reverses them and
 * deactivates the object. ShowEffect must run before HidEffect, because HidEffect ends the typing
 * tween that ShowEffect stores.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ImperialEdictEffect : MonoBehaviour 
{
    /// <summary>
    /// 特效集合
    /// </summary>
    public Image[] shineArr;
    public RectTransform[] lineArr;
    public Image originalText;
    public Text translateText;

    /// <summary>
    /// 译文
    /// </summary>
    private string translateString;

    /// <summary>
    /// 打印动画
    /// </summary>
    private Tweener translateTextTweener;

    private void Awake()
    {
        // The text set in the scene is kept as the string to type, then cleared so typing starts
        // from empty.
        translateString = translateText.text;
        for (int i = 0; i < shineArr.Length; i++)
        {
            shineArr[i].DOFade(0, 0);
        }
        for (int i = 0; i < lineArr.Length; i++)
        {
            // Lines start at y 598, the same height HidEffect sends them back to.
            lineArr[i].transform.localPosition = new Vector3(lineArr[i].transform.localPosition.x, 598, 0);
        }
        originalText.DOFade(0, 0);
        translateText.text = null;
    }

    /// <summary>
    /// 显示特效
    /// </summary>
    public void ShowEffect() 
    {
        //显示特效
        for (int i = 0; i < shineArr.Length; i++)
        {
            shineArr[i].DOFade(0.2f, 0.2f);
        }
        //正文移动
        for (int i = 0; i < lineArr.Length; i++)
        {
            RectTransform tran = lineArr[i];
            // Each line is staggered by 0.2 s: with three lines, the last starts at 0.4 s and
            // settles at 0.9 s.
            tran.DOAnchorPosY(0f, 0.5f, false).SetDelay(i * 0.2f);
        }
        //原文
        originalText.DOFade(1, 0.3f);
        //译文
        translateTextTweener = translateText.DOText(translateString, translateString.Length * 0.1f).SetDelay(0.5f);      
    }

    /// <summary>
    /// 隐藏特效
    /// </summary>
    public void HidEffect() 
    {
        //隐藏特效
        for (int i = 0; i < shineArr.Length; i++)
        {
            shineArr[i].DOFade(0,0.2f);
        }

        //正文移动
        for (int i = 0; i < lineArr.Length; i++)
        {
            RectTransform tran = lineArr[i];
            // Once the last line is out, Kill(true) finishes the text instantly and the object is
            // hidden.
            tran.DOAnchorPosY(598f, 0.5f, false).SetDelay(i * 0.2f).OnComplete(()=> 
            {
                // Only the last line's tween, the one with the longest delay, finishes the hide.
                // With an empty lineArr no tween runs and the object stays active.
                if (tran != lineArr[lineArr.Length - 1])
                {
                    return;
                }
                //终止打印动画
                translateTextTweener.Kill(true);
                gameObject.SetActive(false);
            });
        }
        originalText.DOFade(0, 0.3f);
        translateText.DOFade(0, 0.3f);
    }
}
