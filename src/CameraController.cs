/*
 * Pans the main camera while cameraControlActivated is set. Input code passes in touch data or
 * mouse positions through the static methods, which also switch control on. Update moves the
 * camera each frame: the touch delta is scaled by 0.0001, and the mouse delta by 0.0002 with
 * screen y mapped to world z. Start turns control off.
 */
using UnityEngine;

/// <summary>
/// Holds copied touch fields for handing to updateCameraWithTouch.
/// </summary>
public class CachedTouch{
	public Vector2 pos;
	public TouchPhase phase;
	public int tapCount;
	public Vector2 deltaPos;
	public float deltaTime;
	public int id;
	public Vector2 initPos;
	public Vector2 lastPos;
}

public class CameraController : MonoBehaviour {
	public static bool cameraControlActivated;
	private static CachedTouch touchInfo;
	static float horizontalSpeed = 2f * 0.000001f;
	static  float verticalSpeed = 2f * 0.000001f;
	Vector3 camPos;
	static Vector3 mousePos;
	static Vector3 deltaMousePos;
	static Vector3 lastMousePos;

	public static void CenterToTile (int tileX ,int tileZ) {
	}
	public static void Pan (float deltaX, float deltaZ) {
	}

	public void Start () {
		cameraControlActivated = false;
	}

	// Update is called once per frame
	public void Update () {
		if (cameraControlActivated) {
			if(GameplayController.useTouch){
				// touchInfo is read here, so with useTouch set, updateCameraWithTouch must have
				// supplied a touch first.
				if (touchInfo.phase != TouchPhase.Ended) {
					camPos = new Vector3 (touchInfo.deltaPos.x * 0.0001f, 0, touchInfo.deltaPos.y * 0.0001f);
					Camera.mainCamera.transform.position = Camera.mainCamera.transform.position + camPos;
					
					if (touchInfo.phase == TouchPhase.Ended)
						cameraControlActivated = false;
				}
			}else{
				// deltaMousePos is scaled in place, so a frame with no new position reuses the
				// already shrunken value. Example: (100, 50, 0) becomes (0.02, 0, 0.01).
				deltaMousePos.x *= 0.0002f;
				deltaMousePos.z = deltaMousePos.y * 0.0002f;
				deltaMousePos.y = 0;
				Camera.mainCamera.transform.position = Camera.mainCamera.transform.position + deltaMousePos;
			}
			
			
		}
	}
	
	public static void updateCameraWithTouch(CachedTouch touch){
		cameraControlActivated = true;
		touchInfo = touch;
	}
	
	public static void updateCameraWithPos(Vector3 pos){
		cameraControlActivated = true;
		// The delta is measured from lastMousePos, which only updateLastMousePos changes, not from
		// the previous call.
		deltaMousePos = pos - lastMousePos;
		mousePos = pos;
	}
	
	public static void deactivateCameraControl(){
		cameraControlActivated = false;
	}
	
	public static void updateLastMousePos(Vector3 mouseIn){
		lastMousePos = mouseIn;
	}
	
	public static void updateCameraWithSpeed(){
		// Each axis reading is multiplied by 2e-6 before being applied straight to the camera.
		float deltaX = horizontalSpeed * Input.GetAxis("Mouse X");
		float deltaZ = verticalSpeed * Input.GetAxis("Mouse Y");
		Debug.LogWarning("mouse pass in data:" + verticalSpeed + "," + horizontalSpeed);
		deltaMousePos.x = deltaX;
		deltaMousePos.z = deltaZ;
		deltaMousePos.y = 0;
		Camera.mainCamera.transform.position = Camera.mainCamera.transform.position + deltaMousePos;
		
	}
}
