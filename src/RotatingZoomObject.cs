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

	/// <summary>
	/// Screen pixels: only input above this height rotates or zooms, and 0 removes the limit.
	/// </summary>
	public float touchPositionY = 760f;

	private void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetMouseButton(0))
			{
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
				// One finger: a horizontal drag spins around the vertical axis and a vertical drag
				// spins around x, one degree per pixel.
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
			Touch touch = Input.GetTouch(0);
			Touch touch2 = Input.GetTouch(1);
			// The baseline is taken when the second finger lands; after that, the previous frame's
			// touches are used.
			if (touch2.phase == TouchPhase.Began)
			{
				oldTouch2 = touch2;
				oldTouch1 = touch;
				return;
			}
			float magnitude = (oldTouch1.position - oldTouch2.position).magnitude;
			float magnitude2 = (touch.position - touch2.position).magnitude;
			float num = magnitude2 - magnitude;
			// 100 px of change in finger spread changes scale by 1; e.g. +50 px adds 0.5.
			float num2 = num / 100f;
			Vector3 localScale = base.transform.localScale;
			Vector3 vector = new Vector3(localScale.x + num2, localScale.y + num2, localScale.z + num2);
			// A step that would reach zoomMini is dropped rather than clamped; the upper end is
			// clamped to zoomMax.
			if (vector.x > zoomMini && vector.y > zoomMini && vector.z > zoomMini)
			{
				base.transform.localScale = new Vector3(Mathf.Clamp(vector.x, zoomMini, zoomMax), Mathf.Clamp(vector.y, zoomMini, zoomMax), Mathf.Clamp(vector.z, zoomMini, zoomMax));
			}
			oldTouch1 = touch;
			oldTouch2 = touch2;
		}
	}
}
