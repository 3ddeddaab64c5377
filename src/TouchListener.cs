/*
 * Per-object receiver for touches forwarded by TouchInput; touches are ignored until enableTouch
 * is called. It keeps a reference to the cached touch that TouchInput updates in place, records
 * where it began, and on release clears the touched flag and keeps the last touch; getCachedTouch
 * returns null unless the object is touched and enabled.
 */
using UnityEngine;

public class TouchListener : MonoBehaviour {
	
	private bool objectBeingTouched;
	private bool touchEnabled;
	
	private CachedTouch touch;

	private Vector2 initTouchPos;
	
	private CachedTouch lastCachedTouch;
	
	private void Awake () {
		touchEnabled = false;
		objectBeingTouched = false;
	}
	
	public void disableTouch() {
		touchEnabled = false;
	}
	
	public void enableTouch() {
		touchEnabled = true;
	}
	public bool isTouchEnabled() {
		return touchEnabled;
	}
	
	public bool isObjectTouched() {
		return objectBeingTouched;
	}
	
	public void updateTouchInfo(CachedTouch touch) {
		if (touchEnabled){
			this.touch = touch;
			objectBeingTouched = true;
			if (this.touch.phase == TouchPhase.Began){
				this.initTouchPos=this.touch.pos;
			}
			if (this.touch.phase == TouchPhase.Ended) {
				objectBeingTouched = false;
				lastCachedTouch=touch;
			}
		}
	}
	
	public Vector2 getInitTouchPos() {
		return initTouchPos;
	}
	
	public CachedTouch getCachedTouch() {
		if (objectBeingTouched && touchEnabled){
			return touch;
		}
		return null;
	}
	
	public CachedTouch getLastCachedTouch() {
		return lastCachedTouch;
	}
}
