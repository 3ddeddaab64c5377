/*
 * Turns single-finger touches into game actions. Each frame the device touches are copied into a
 * fixed cache of reused CachedTouch objects, and only a lone finger is handled. The touched object
 * is found by a GUI hit test, then a physics raycast, and gets the touch through its
 * TouchListener; touching anything but a card, or nothing, hands the finger to the camera. On
 * release a card held on the cursor is placed on a tapped tile, or a tapped HQ spawns a card.
 * Static fields share the current touch, hit object and camera state.
 */
using UnityEngine;
using System;

public class TouchInput : MonoBehaviour {

	//Touches classes and specific fingers
	private int touchCount;
	private Touch[] allTouches;
	private CachedTouch[] touchCache;
	private int maxTouches=5;
	
	public static GameObject objectHit1;
	public static CachedTouch touch1;

	private GUILayer cameraGUILayer;
	
	public Camera m_uiCamera;

	public static bool cameraTakingControl;
	
	private void Awake(){
		resetTouchCache();
		cameraGUILayer=m_uiCamera.GetComponent<GUILayer>();
		GameplayController.useTouch=true;
		cameraTakingControl=false;
	}

	private void Update () {
		touchCount=Input.touchCount;
		allTouches=Input.touches;
		refreshTouches();
		switch(touchCount) {
			case 1: {
				oneFingerTouched();
				break;
			}
			default: break;
		}
	}

	private void refreshTouches() {
		if (allTouches == null || allTouches.Length <= 0) {
			return;
		}
		for (int i=0;i<touchCount;i++) {
			Touch touch=allTouches[i];
			int id=touch.fingerId;
			// Finger ids beyond the cache wrap around, e.g. id 7 goes to slot 2, so two fingers
			// can share a slot.
			if (id>=maxTouches) id=id%maxTouches;
			touchCache[id].pos=touch.position;
			touchCache[id].phase=touch.phase;
			touchCache[id].tapCount=touch.tapCount;
			touchCache[id].deltaPos=touch.deltaPosition;
			touchCache[id].deltaTime=touch.deltaTime;
			touchCache[id].id=id;
			if (touch.phase==TouchPhase.Began){
				touchCache[id].initPos=touch.position;
			}
			if (touch.phase==TouchPhase.Ended){
				touchCache[id].lastPos=touch.position;
			}
		}
	}
	
	private void resetTouchCache() {
		if (touchCache!=null){
			for (int i=0;i<touchCache.Length;i++) touchCache[i]=null;
			touchCache=null;
		}
		touchCache=new CachedTouch[maxTouches];
		for (int i=0;i<maxTouches;i++){
			touchCache[i]=new CachedTouch();
		}
		
	}	
	
	private GameObject getHitObject(int fingerIndex) {
		
		Ray ray = Camera.main.ScreenPointToRay(touchCache[fingerIndex].pos);
		RaycastHit hit;
		GameObject hitObject=null;
		GUITexture hitTexture=null;
		
		///////////////////Fixing the lastTouch Tile Selection Issue////////////////
		hitTexture=cameraGUILayer.HitTest(touchCache[fingerIndex].pos)as GUITexture;
		// GUI textures win over 3D objects, but the background texture and any texture without a
		// TouchListener fall through to the physics raycast.
		if(hitTexture!=null && hitTexture.name!="GameBackGround"){
				hitObject=hitTexture.gameObject;
				if(hitObject.GetComponent<TouchListener>()==null) {
					hitObject=null;
					hitTexture=null;
					
				}
		}
		if (hitObject==null){
			
			if (Physics.Raycast (ray,out hit)){
				hitObject= hit.transform.gameObject;
			} else {
				hitObject= null;
			}
		}
		return hitObject;
	}
		
	private void resetTouches() {
		objectHit1=null;

	}
	
	private void oneFingerTouched() {
		touch1=touchCache[0];
		
		// The hit object is picked when the touch starts and kept while the finger moves, so
		// dragging off an object keeps targeting it.
		if (touch1.phase == TouchPhase.Began || objectHit1==null){
			 objectHit1=getHitObject(0);
		}
		if (objectHit1!=null){
			TouchListener listener=objectHit1.GetComponent<TouchListener>();
			listener.updateTouchInfo(touch1);
			if(objectHit1.tag!="Card")
				cameraTakingControl=true;
			if(objectHit1.guiTexture!=null && objectHit1.tag=="Card" && !Cursor.isCursorAttached()){
				PlayerManager.getPlayer((int)Enum.player.player1).getHand().prepareToSummonCard(getCardIndex(objectHit1.guiTexture));
				cameraTakingControl=false;
			}
			
		} else {
			cameraTakingControl=true;
		}
		if(cameraTakingControl)
		CameraController.updateCameraWithTouch(touch1);
		
		// On release the camera lets go and the hit test is redone, so the drop target is where
		// the finger lifted, not where it began.
		if (touch1.phase == TouchPhase.Ended){
			cameraTakingControl=false;
		    objectHit1=getHitObject(0);
			if (objectHit1 != null) {
				///// Spawning Card On map
				if(objectHit1.transform.gameObject.tag=="Tile" && Cursor.isCursorAttached()){
					GameFlow.placeCardOnMap(PlayerManager.getPlayer((int)Enum.player.player1),objectHit1.transform.gameObject.GetComponent<Tile>().tileIndex,Cursor.GetCurrentHandCardIndex());
				}
				///// HQ Hand Summoning
				else if(objectHit1.transform.gameObject.tag=="HQ"){
					(objectHit1.transform.gameObject.GetComponent("ObjectHQ")as ObjectHQ).tappedAndSpawnCard();
				}
			}
			// Clearing objectHit1 makes the next touch start with a fresh hit test.
			resetTouches();
		}
		
	}

	private Enum.handIndexes getCardIndex(GUITexture cardTexture){
		
		return (cardTexture.gameObject.GetComponent("Card")as Card).getHandIndex();
	}
}
