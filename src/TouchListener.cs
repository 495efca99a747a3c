/*
 * Turns touches seen by a camera into SendMessage callbacks on the objects they hit. It finds hits
 * with a 3D raycast or a 2D point overlap, depending on colliderMode. Each frame it finds the
 * object under every touch, then sends phase-specific messages such as OnTouchDown, OnTouchUp,
 * OnTouchDrag, OnTouchEnter and OnTouchExit. trackedObjectList remembers which object each finger
 * pressed, and trackedTouchList keeps last frame's positions for the Moved case. It must sit on a
 * GameObject that has a Camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchListener : MonoBehaviour {
		
	public enum ColliderMode {
		Collider,
		Collider2D
	}
		
	public ColliderMode colliderMode;

	Camera parentCamera;

	/// <summary>
	/// One entry per pressed object, tied to the finger that pressed it; later phases look entries
	/// up by fingerId.
	/// </summary>
	List<TrackedObject> trackedObjectList = new List<TrackedObject>();
	/// <summary>
	/// Each touch's fingerId and position as of the end of the previous Update.
	/// </summary>
	List<TrackedTouch> trackedTouchList = new List<TrackedTouch>();
	
	// Use this for initialization
	void Start () {
		parentCamera = GetComponent<Camera>();
	}
		
	// Update is called once per frame
	void Update () {
		if (enabled) {
			
			foreach(Touch touch in Input.touches) {
				GameObject objectHit = null;
							
				switch (colliderMode) {
				case ColliderMode.Collider:
					Ray touchRay = parentCamera.ScreenPointToRay(touch.position);
					RaycastHit hitInfo;
					bool hit = Physics.Raycast(touchRay, out hitInfo);					
					objectHit = hit ? hitInfo.collider.gameObject : null;
					break;
				case ColliderMode.Collider2D:
					Vector3 worldHit = parentCamera.ScreenToWorldPoint(touch.position);
					Vector2 worldHit2D = new Vector2(worldHit.x, worldHit.y);
					// In 2D mode the screen point becomes a world point, and the overlap is
					// limited to the camera's culling mask and a depth band from near to far clip
					// plane, offset by this object's z.
					Collider2D collider2DHit = Physics2D.OverlapPoint(worldHit2D, parentCamera.cullingMask, transform.position.z + parentCamera.nearClipPlane, transform.position.z + parentCamera.farClipPlane);
					objectHit = collider2DHit != null ? collider2DHit.gameObject : null;
					break;
				}
				
				switch (touch.phase) {
				case TouchPhase.Began:
					// A second finger landing on an object that is already held is ignored, so
					// only the first finger's release sends OnTouchUp to it.
					if (objectHit != null && !trackedObjectList.Exists(trObj => trObj.gameObject == objectHit)) {
						trackedObjectList.Add(new TrackedObject(touch, objectHit));
						objectHit.SendMessage("OnTouchDown", touch, SendMessageOptions.DontRequireReceiver);						
					}
					break;
				case TouchPhase.Ended:
					// OnTouchUpAsButton is sent only when the finger is released over the object
					// it went down on. Every tracked release gets OnTouchUp, and the entry is
					// removed either way.
					bool doesContainTouch = trackedObjectList.Exists(trObj => trObj.touch.fingerId == touch.fingerId);
					GameObject objectDown = doesContainTouch ? trackedObjectList.Find(trObj => trObj.touch.fingerId == touch.fingerId).gameObject : null;
					if (doesContainTouch) {
						if (objectDown == objectHit) {
							objectDown.SendMessage("OnTouchUpAsButton", touch, SendMessageOptions.DontRequireReceiver);
							objectDown.SendMessage("OnTouchUp", touch, SendMessageOptions.DontRequireReceiver);							
						} else {
							objectDown.SendMessage("OnTouchUp", touch, SendMessageOptions.DontRequireReceiver);					
						}
					}
					trackedObjectList.RemoveAll(trObj => trObj.touch.fingerId == touch.fingerId);
					break;
				case TouchPhase.Moved:
					// Uses this finger's position from the previous frame when known, otherwise
					// the current one. So objectOver is what was under the finger last frame, and
					// objectHit is what is under it now.
					Vector3 trackedPosition = trackedTouchList.Exists(trTch => trTch.fingerId == touch.fingerId) ? trackedTouchList.Find(trTch => trTch.fingerId == touch.fingerId).position : touch.position;				
					Ray trackedRay = parentCamera.ScreenPointToRay( trackedPosition );
					RaycastHit trackedInfo;
					bool trackedHit = Physics.Raycast( trackedRay, out trackedInfo, parentCamera.farClipPlane, parentCamera.cullingMask );
					GameObject objectOver = trackedHit ? trackedInfo.collider.gameObject : null;
					if (colliderMode == ColliderMode.Collider2D) {
						Vector3 trackedWorld = parentCamera.ScreenToWorldPoint(trackedPosition);
						Collider2D trackedHit2D = Physics2D.OverlapPoint(new Vector2(trackedWorld.x, trackedWorld.y), parentCamera.cullingMask, transform.position.z + parentCamera.nearClipPlane, transform.position.z + parentCamera.farClipPlane);
						objectOver = trackedHit2D != null ? trackedHit2D.gameObject : null;
					}
					
					bool doesTouchContain = trackedObjectList.Exists(trObj => trObj.touch.fingerId == touch.fingerId);
					GameObject objectTouched = doesTouchContain ? trackedObjectList.Find(trObj => trObj.touch.fingerId == touch.fingerId).gameObject : null;
					
					if (doesTouchContain) {
						objectTouched.SendMessage ("OnTouchDrag", touch, SendMessageOptions.DontRequireReceiver);
					}
					
					// Example: a finger slides from A to B, so objectHit is B and objectOver is A;
					// B gets OnTouchEnter and A gets OnTouchExit. Staying on A sends A only
					// OnTouchOver.
					if (objectHit == objectOver) {
						// So long as the gameObjectHit and the objectOver are the same, we'll handle the touchOver message
						if (objectHit != null) {
							objectHit.SendMessage ("OnTouchOver", touch, SendMessageOptions.DontRequireReceiver);
						}
					} else {
						// Otherwise, we'll handle exit/enter messages
						if (objectHit != null) {
							objectHit.SendMessage ("OnTouchEnter", touch, SendMessageOptions.DontRequireReceiver);
						}
						if (objectOver != null) {                             
							objectOver.SendMessage ("OnTouchExit", touch, SendMessageOptions.DontRequireReceiver);
						}
					}
					break;	
				case TouchPhase.Stationary:
					// A held finger keeps sending OnTouchDrag even without moving, plus
					// OnTouchOver to whatever is under it.
					bool doesStationaryContain = trackedObjectList.Exists(trObj => trObj.touch.fingerId == touch.fingerId);
					GameObject objectStationaryed = doesStationaryContain ? trackedObjectList.Find(trObj => trObj.touch.fingerId == touch.fingerId).gameObject : null;
				
					if (doesStationaryContain) {
						objectStationaryed.SendMessage ("OnTouchDrag", touch, SendMessageOptions.DontRequireReceiver);
					}
					if (objectHit != null) {
						objectHit.SendMessage ("OnTouchOver", touch, SendMessageOptions.DontRequireReceiver);	
					}						
					
					break;
				case TouchPhase.Canceled:
					// A canceled touch drops its tracked object without sending OnTouchUp.
					trackedObjectList.RemoveAll(trObj => trObj.touch.fingerId == touch.fingerId);
					break;
				}
				
			}
						
			// Rebuilt after all phases are handled, so next frame's Moved case compares against
			// this frame's positions.
			trackedTouchList.Clear();
			foreach (Touch trackedTouch in Input.touches) {
				trackedTouchList.Add(new TrackedTouch(trackedTouch.fingerId, trackedTouch.position));
			}				
		}			
	}
	
	/// <summary>
	/// Stores the Touch as it was at Began; later code reads only its fingerId.
	/// </summary>
	private class TrackedObject {	
		public Touch touch;
		public GameObject gameObject;
		
		public TrackedObject(Touch touch, GameObject gameObject) {
			this.touch = touch;
			this.gameObject = gameObject;
		}
	}
	
	private class TrackedTouch {
		public int fingerId;
		public Vector2 position;
		
		public TrackedTouch(int fingerId, Vector2 position) {
			this.fingerId = fingerId;
			this.position = position;
		}
	}
}
