using UnityEngine;
using UnityEngine.UI;
using MXFramework.UI;
using DG.Tweening;

public class PageView : MonoBehaviour
{
    private UserModel mUserModel;

    /// <summary>
    /// 教学提示
    /// </summary>
    public GameObject hint;

    /// <summary>
    /// 页面容器
    /// </summary>
    public Image[] pages;

    /// <summary>
    /// 现在页面
    /// </summary>
    private int nowPage = 0;

    /// <summary>
    /// 分享图片地址
    /// </summary>
    public string[] shareImageName;

    /// <summary>
    /// 页码符集合
    /// </summary>
    public GameObject[] pageNumber = null;

    /// <summary>
    /// 是否允许运动
    /// </summary>
    private bool isMove = false;

    /// <summary>
    /// 鼠标x轴的位置
    /// </summary>
    private float mousex;

    /// <summary>
    /// 移动距离
    /// </summary>
    private float mouseDragDistance;

    /// <summary>
    /// 屏幕宽
    /// </summary>
    private int width = Screen.width;
    /// <summary>
    /// 屏幕高
    /// </summary>
    private int height = Screen.height;

    /// <summary>
    /// 设计宽
    /// </summary>
    private int designWidth = 720;
    /// <summary>
    /// 设计高
    /// </summary>
    private int designHeight = 1280;

    /// <summary>
    /// 精细度（越小越灵敏）
    /// </summary>
    private float delicacy = 20f;

    /// <summary>
    /// 高亮颜色
    /// </summary>
    private Color showPageColor = Color.red;


    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        mUserModel = ModelMgr.Instance.GetModel<UserModel>();

        for (int i = 0; i < pages.Length; i++)
        {
            //设置宽度为设计宽度
            float designScreenRatio = designWidth / (float)designHeight;
            float DeviceScreenRatio = width / (float)height;
            if (designScreenRatio < DeviceScreenRatio)
            {
                designWidth = Mathf.FloorToInt(designHeight * DeviceScreenRatio);
            }

            RectTransform rect = pages[i].transform.GetComponent<RectTransform>();
            if (rect != null)
            {
                rect.sizeDelta = new Vector2(designWidth, rect.sizeDelta.y);
            }

            // Pages are laid side by side at multiples of the page width, with page 0 at the
            // origin.
            pages[i].transform.localPosition = new Vector3(i * designWidth, pages[i].transform.localPosition.y, 0);

        }

        SetPageNumbe(nowPage);

    }


    /// <summary>
    /// 滑动
    /// </summary>
    void Update()
    {
        //记录初始鼠标位置
        if (Input.GetMouseButtonDown(0))
        {
            mousex = Input.mousePosition.x;
            mouseDragDistance = 0;
            // Only presses in the upper half of the screen start a swipe, keeping the lower
            // controls usable.
            if (Input.mousePosition.y >= Screen.height / 2)
            {
                isMove = true;
            }
        }

        if (!isMove)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            mouseDragDistance = Input.mousePosition.x - mousex;
            for (int i = 0; i < pages.Length; i++)
            {
                Vector3 pos = pages[i].transform.localPosition;
                // Each page sits at its place beside the current page, offset by the drag since the
                // press divided by delicacy.
                pages[i].transform.localPosition = new Vector3((i - nowPage) * designWidth + mouseDragDistance / delicacy, pos.y, 0);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            //获得需要移动到哪个页面
            int index = GetMovePage(mouseDragDistance);
            for (int i = 0; i < pages.Length; i++)
            {
                // On release every page snaps relative to the chosen page, which undoes the offset
                // made while dragging.
                float X = (i - index) * designWidth;
                pages[i].transform.DOLocalMoveX(X, 0.3f,false);
            }
            mousex = 0;
            mouseDragDistance = 0;
            isMove = false;
        }

    }

    /// <summary>
    /// 获得移动限制在用户滑动距离大于100的情况下运行
    /// </summary>
    /// <param name="dragDistance">滑动距离</param>
    private int GetMovePage(float dragDistance)
    {
        
        // A drag of 100 pixels or more turns the page; left moves forward and right moves back,
        // clamped to the first and last page.
        if (dragDistance <= -100)
        {
            if (nowPage >= pages.Length - 1)
            {
                nowPage = pages.Length - 1;
            }
            else
            {
                nowPage++;
            }
        }
        else if (dragDistance >= 100)
        {
            if (nowPage <= 0)
            {
                nowPage = 0;
            }
            else
            {
                nowPage--;
            }
        }

        //设置页面
        SetPageNumbe(nowPage);

        //设置分享的图片名字
        mUserModel.ShareImageUrl = shareImageName[nowPage];

        hint.SetActive(false);

        return nowPage;
    }

    /// <summary>
    /// 根据Index 设置页面
    /// </summary>
    /// <param name="index"></param>
    private void SetPageNumbe(int index) 
    {

        // pageNumber may be shorter than pages; indices beyond it simply show no highlighted dot.
        for (int i = 0; i < pageNumber.Length; i++)
        {
            if (index == i)
            {
                pageNumber[i].GetComponent<Image>().color = showPageColor;
            }
            else
            {
                pageNumber[i].GetComponent<Image>().color = Color.grey;
            }
        }
    }
}
