using UnityEngine;

/// <summary>
/// On the gameplay camera: drags the camera with the left mouse button through CameraController's
/// mouse path. The press records the start point; while the button is held each step pans by the
/// movement since the last step. InputManager ends the drag on release.
/// </summary>
public class MouseCameraControl : MonoBehaviour {

	public void Update () {
		if (Input.GetMouseButtonDown(0)) {
			CameraController.updateLastMousePos(Input.mousePosition);
		}
		if (Input.GetMouseButton(0)) {
			CameraController.updateCameraWithPos(Input.mousePosition);
			CameraController.updateLastMousePos(Input.mousePosition);
		}
	}
}
