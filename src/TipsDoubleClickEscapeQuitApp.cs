/*
 * Quit-hint tip on the Tips layer. Init fades its image and text up to 0.8 alpha over 0.3 s, and
 * OnUpdate counts closeTime down by each frame's delta.
 */
using DG.Tweening;
using MXFramework.UI;
using UnityEngine;
using UnityEngine.UI;

public class TipsDoubleClickEscapeQuitApp : BaseUI
{
	private Image image;

	private Text text;

	private float closeTime = 3f;

	public override EnumLayerType GetLayerType()
	{
		return EnumLayerType.Tips;
	}

	public override EnumUIType GetUIType()
	{
		return EnumUIType.TipsDoubleClickEscapeQuitApp;
	}

	protected override void OnStart()
	{
		base.OnStart();
		Init();
	}

	protected override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		// After 3 s the fade-out starts once, and Close runs when the text fade completes.
		closeTime -= deltaTime;
		if (closeTime <= 0f)
		{
			ClosePanelAnimation();
			// Subtracting frame deltas from MaxValue never brings closeTime back down to 0, so the
			// check above cannot fire again.
			closeTime = float.MaxValue;
		}
	}

	private void Init()
	{
		image = base.transform.Find("Panel/Image").GetComponent<Image>();
		text = base.transform.Find("Panel/Text").GetComponent<Text>();
		OpenPanelAnimation();
	}

	private void OpenPanelAnimation()
	{
		image.DOFade(0.8f, 0.3f);
		text.DOFade(0.8f, 0.3f);
	}

	private void ClosePanelAnimation()
	{
		image.DOFade(0f, 0.3f);
		text.DOFade(0f, 0.3f).OnComplete(delegate
		{
			Close();
		});
	}
}
