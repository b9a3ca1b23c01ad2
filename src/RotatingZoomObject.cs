/*
 * Rotates and pinch-zooms this object from touch input. One finger spins it by its per-frame
 * delta; two fingers scale it by the change in finger distance, clamped to zoomMini–zoomMax.
 */
using UnityEngine;

public class RotatingZoomObject : MonoBehaviour
{
	private Touch oldTouch1;

	private Touch oldTouch2;

	public bool isRotating = true;

	public bool isZoom = true;

	public bool isRotatingX = true;

	public bool isRotatingY = true;

	public float zoomMini = 1f;

	public float zoomMax = 3f;

	public float touchPositionY = 760f;

	private void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetMouseButton(0))
			{
				// A touchPositionY of 0 turns off the height gate. Otherwise only presses above
				// that screen y, 760 by default, count.
				if (touchPositionY == 0f)
				{
					Rotating();
					Zoom();
				}
				else if (Input.mousePosition.y > touchPositionY)
				{
					Rotating();
					Zoom();
				}
			}
		}
	}

	private void Rotating()
	{
		if (isRotating && Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			Vector2 deltaPosition = touch.deltaPosition;
			if (isRotatingX)
			{
				base.transform.Rotate(Vector3.down * deltaPosition.x);
			}
			if (isRotatingY)
			{
				base.transform.Rotate(Vector3.right * deltaPosition.y);
			}
		}
	}

	private void Zoom()
	{
		if (isZoom && Input.touchCount >= 2)
		{
			Touch newTouch1 = Input.GetTouch(0);
			Touch newTouch2 = Input.GetTouch(1);
			// When the second finger lands, the touches are only recorded, so the first distance
			// change is measured from real positions.
			if (newTouch2.phase == TouchPhase.Began)
			{
				oldTouch2 = newTouch2;
				oldTouch1 = newTouch1;
				return;
			}
			float oldDistance = (oldTouch1.position - oldTouch2.position).magnitude;
			float newDistance = (newTouch1.position - newTouch2.position).magnitude;
			// Each 100 px of spread adds 1 to the scale, so going from 200 to 300 px gives +1.
			float scaleFactor = (newDistance - oldDistance) / 100f;
			Vector3 localScale = base.transform.localScale;
			Vector3 scale = new Vector3(localScale.x + scaleFactor, localScale.y + scaleFactor, localScale.z + scaleFactor);
			// A step that would land at or below zoomMini is skipped rather than clamped, so at
			// scale 1.2 a −0.5 step leaves the scale at 1.2.
			if (scale.x > zoomMini && scale.y > zoomMini && scale.z > zoomMini)
			{
				base.transform.localScale = new Vector3(Mathf.Clamp(scale.x, zoomMini, zoomMax), Mathf.Clamp(scale.y, zoomMini, zoomMax), Mathf.Clamp(scale.z, zoomMini, zoomMax));
			}
			oldTouch1 = newTouch1;
			oldTouch2 = newTouch2;
		}
	}
}
