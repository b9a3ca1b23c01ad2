/*
 * Scene-layer AR screen. OnStart marks the AR scene as opened, starts the scan-line animation and
 * schedules the tip banner. Button clicks arrive through OnClick and are routed by object name.
 */
using DG.Tweening;
using MXFramework.UI;
using UnityEngine;

public class SceneAR : BaseUI
{
	private GameObject scan;

	private UserModel mUserModel;

	private GameObject titleGo;

	private GameObject tipsGo;

	private float showTipsTime = 30f;

	public override EnumLayerType GetLayerType()
	{
		return EnumLayerType.scene;
	}

	public override EnumUIType GetUIType()
	{
		return EnumUIType.SceneAR;
	}

	protected override void OnStart()
	{
		base.OnStart();
		Init();
	}

	protected override void OnClick(GameObject _listener, object _args, params object[] _params)
	{
		base.OnClick(_listener, _args, _params);
		ClickButton(_listener);
	}

	private void Init()
	{
		mUserModel = ModelMgr.Instance.GetModel<UserModel>();
		mUserModel.IsFirstTimeOpenARScene = false;
		scan = base.transform.Find("Panel/Scan/lin").gameObject;
		// SetLoops(-1, Yoyo) moves the line back and forth forever, 3 s each way.
		scan.GetComponent<RectTransform>().DOAnchorPos(new Vector3(1.375f, -208f), 3f).SetLoops(-1, LoopType.Yoyo);
		tipsGo = base.transform.Find("Panel/Tips").gameObject;
		titleGo = base.transform.Find("Panel/Title").gameObject;
		// ShowTips first runs at 30 s and then every 30 s. Each call shows the tips for 10 s until
		// HidTips runs, so the title is visible for 20 s of every 30.
		InvokeRepeating("ShowTips", showTipsTime, showTipsTime);
	}

	private void ClickButton(GameObject click)
	{
		switch (click.name)
		{
		case "BtnClose":
			// Listeners get the close notice with this transform before all UI is torn down and
			// the home scene opens.
			mUserModel.UpdateValue("CloseARDiscern", base.transform);
			Singleton<UIManager>.Instance.CloseUIAll();
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.SceneHome);
			break;
		case "BtnList":
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.PanelList);
			break;
		}
	}

	private void ShowTips()
	{
		tipsGo.gameObject.SetActive(true);
		titleGo.gameObject.SetActive(false);
		Invoke("HidTips", 10f);
	}

	private void HidTips()
	{
		tipsGo.gameObject.SetActive(false);
		titleGo.gameObject.SetActive(true);
	}
}
