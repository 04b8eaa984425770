/*
 * Each LateUpdate, sizes this camera's viewport to the screen area between topLeft and bottomRight
 * as seen by sourceCamera, and scales orthographicSize by that area's height fraction.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera"), ExecuteInEditMode, RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// 用于选取的相机
	/// </summary>
	public Camera sourceCamera;
	/// <summary>
	/// topleft of viewport
	/// </summary>
	public Transform topLeft;
	/// <summary>
	/// 右下端
	/// </summary>
	public Transform bottomRight;
	/// <summary>
	/// 全屏大小的摄像机的orthographicSize
	/// </summary>
	public float fullSize = 1f;
	private Camera mCam;
	void Start ()
	{
		mCam = GetComponent<Camera> ();
		if (sourceCamera == null) {
			//如果sourceCamera没设置，取main
			sourceCamera = Camera.main;
		}

	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null) {
			Vector3 v3topLeft = sourceCamera.WorldToScreenPoint (topLeft.position);
			Vector3 v3bottomRight = sourceCamera.WorldToScreenPoint (bottomRight.position);
			// y comes from bottomRight because screen y grows upward. For example, on a 1000x500
			// screen with corners at (100,400) and (600,150), the rect is (0.1, 0.3, 0.5, 0.5),
			// and fullSize 1 gives size 0.5.
			Rect finalRect = new Rect (v3topLeft.x / Screen.width, v3bottomRight.y / Screen.height, (v3bottomRight.x - v3topLeft.x) / Screen.width, (v3topLeft.y - v3bottomRight.y) / Screen.height);
			float newSize = fullSize * finalRect.height;
			if (finalRect != mCam.rect) {
				//通过修改Camera的Rect属性达到适应UI层级的目的
				mCam.rect = finalRect;
			}
			if (mCam.orthographicSize != newSize) {
				//视角	随着界面的变化而变化
				mCam.orthographicSize = newSize;
			}
		}
	}
}
