/*
 * Lets the user swipe a panel to the right to dismiss it. Update follows the left mouse button:
 * after the press it waits for 0.1 s of movement and then locks the gesture to horizontal or
 * vertical. Move shifts dragTarget only for horizontal drags. On release, more than 350 px of
 * summed horizontal travel sets isClosePanel, which stops all further handling, and publishes
 * closePanel's name as "DragClosePanelName". Otherwise the target tweens back to x = 0.
 */
using DG.Tweening;
using MXFramework.UI;
using UnityEngine;
using UnityEngine.UI;

public class DragClosePanel : MonoBehaviour
{
	public enum EnumDragDirection
	{
		None,
		Horizont,
		Vertical
	}

	private float dragX;

	private float dragY;

	private float lastDragX;

	private float lastDragy;

	private float delayDragTime = 0.1f;

	private EnumDragDirection direction = EnumDragDirection.None;

	private bool isMove;

	private float dragTime;

	private float stratTime;

	private float moveHorizontPs;

	private float delicacy = 1.5f;

	public GameObject dragTarget;

	public ScrollRect scrollRect;

	public GameObject closePanel;

	private UserModel mUserModel;

	public bool isClosePanel;

	private void Start()
	{
		mUserModel = ModelMgr.Instance.GetModel<UserModel>();
	}

	private void Update()
	{
		if (isClosePanel)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			moveHorizontPs = 0f;
			stratTime = Time.time;
			lastDragX = Input.mousePosition.x;
			lastDragy = Input.mousePosition.y;
		}
		else if (Input.GetMouseButton(0))
		{
			dragTime = Time.time - stratTime;
			dragX = Input.mousePosition.x - lastDragX;
			dragY = Input.mousePosition.y - lastDragy;
			if (dragY < 0f)
			{
				dragY = -dragY;
			}
			if (dragTime >= delayDragTime)
			{
				// Any leftward motion, or rightward motion of 1 px or less, combined with dragY of
				// 1 px or less restarts the timer instead of starting a drag.
				if (dragX <= 1f && dragY <= 1f)
				{
					dragTime = 0f;
					stratTime = Time.time;
					return;
				}
				if (!isMove)
				{
					// dragX keeps its sign but dragY is made positive, so only rightward motion
					// can win. dragX 30 with dragY 5 gives Horizont, while dragX −30 gives
					// Vertical. The choice holds until release.
					direction = dragX > dragY ? EnumDragDirection.Horizont : EnumDragDirection.Vertical;
				}
				isMove = true;
			}
			if (isMove)
			{
				Move(direction, dragX, dragY);
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			dragTime = 0f;
			stratTime = 0f;
			direction = EnumDragDirection.None;
			isMove = false;
			if (scrollRect != null)
			{
				scrollRect.enabled = true;
			}
			if (moveHorizontPs > 350f)
			{
				isClosePanel = true;
				if (closePanel != null)
				{
					mUserModel.UpdateValue("DragClosePanelName", closePanel.name);
				}
			}
			else
			{
				Restoration();
			}
		}
	}

	private void Move(EnumDragDirection enumDragDirection, float x, float y)
	{
		lastDragX = Input.mousePosition.x;
		lastDragy = Input.mousePosition.y;
		if (dragTarget == null)
		{
			Debug.LogWarning("拖拽失败！ 目标为空！");
			return;
		}
		Vector3 localPosition = dragTarget.transform.localPosition;
		if (enumDragDirection == EnumDragDirection.Horizont)
		{
			dragTarget.transform.localPosition = new Vector3(localPosition.x + x / delicacy, localPosition.y, 0f);
			// moveHorizontPs sums the raw per-frame deltas, because Move resets the last position
			// on every call. The panel itself moves only x / delicacy, so 350 px of finger travel
			// shifts it about 233 units.
			moveHorizontPs += x;
			// This clamp is rebuilt from the y taken before the move and keeps the panel from
			// going left of its origin.
			if (dragTarget.transform.localPosition.x < 0f)
			{
				dragTarget.transform.localPosition = new Vector3(0f, localPosition.y, 0f);
			}
			if (scrollRect != null)
			{
				scrollRect.enabled = false;
			}
		}
		else if (enumDragDirection == EnumDragDirection.Vertical && scrollRect != null)
		{
			scrollRect.enabled = true;
		}
	}

	private void Restoration()
	{
		if (dragTarget != null)
		{
			dragTarget.transform.DOLocalMoveX(0f, 0.3f);
		}
	}
}
