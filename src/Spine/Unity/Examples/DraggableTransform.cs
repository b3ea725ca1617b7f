/*
 * Moves the object with the mouse while it is dragged: Update records the cursor's world movement
 * each frame, and OnMouseDrag translates the object by it.
 */
using UnityEngine;

namespace Spine.Unity.Examples {
	public class DraggableTransform : MonoBehaviour {
		Vector2 mousePreviousWorld, mouseDeltaWorld;
		Camera mainCamera;

		void Start () {
			this.mainCamera = Camera.main;
		}

		void Update () {
			Vector2 mouseScreen = Input.mousePosition;
			// A depth of minus the camera z maps the cursor onto the z = 0 plane.
			Vector2 mouseWorld = mainCamera.ScreenToWorldPoint(new Vector3(mouseScreen.x, mouseScreen.y, -mainCamera.transform.position.z));
			this.mouseDeltaWorld = mouseWorld - this.mousePreviousWorld;
			this.mousePreviousWorld = mouseWorld;
		}

		void OnMouseDrag () {
			this.transform.Translate(this.mouseDeltaWorld);
		}
	}
}
