using UnityEngine;

namespace Spine.Unity.Examples {
	public class DraggableTransform : MonoBehaviour {
		Vector2 mousePreviousWorld;
		Vector2 mouseDeltaWorld;
		Camera mainCamera;

		void Start () {
			mainCamera = Camera.main;
		}

		void Update () {
			Vector2 mouseNow = Input.mousePosition;
			// z is the camera's negated z, so for a camera looking along +z the point lands on the
			// world z = 0 plane.
			Vector2 mouseCurrentWorld = mainCamera.ScreenToWorldPoint(new Vector3(mouseNow.x, mouseNow.y, -mainCamera.transform.position.z));
			// Recomputed every frame, so a drag moves by the cursor change since the last frame.
			mouseDeltaWorld = mouseCurrentWorld - mousePreviousWorld;
			mousePreviousWorld = mouseCurrentWorld;
		}

		void OnMouseDrag () {
			// The delta is in world space, so it is applied along the world axes.
			transform.Translate(mouseDeltaWorld, Space.World);
		}
	}

}
