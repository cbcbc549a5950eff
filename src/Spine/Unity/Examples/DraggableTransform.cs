namespace Spine.Unity.Examples {
	public class DraggableTransform : UnityEngine.MonoBehaviour {
		UnityEngine.Vector2 mousePreviousWorld;
		UnityEngine.Vector2 mouseDeltaWorld;
		UnityEngine.Camera mainCamera;

		void Start () {
			mainCamera = UnityEngine.Camera.main;
		}

		void Update () {
			UnityEngine.Vector2 mouseNow = UnityEngine.Input.mousePosition;
			// z is the camera's negated z, so for a camera looking along +z the point lands on the
			// world z = 0 plane.
			UnityEngine.Vector2 mouseCurrentWorld = mainCamera.ScreenToWorldPoint(new UnityEngine.Vector3(mouseNow.x, mouseNow.y, -mainCamera.transform.position.z));
			// Recomputed every frame, so a drag moves by the cursor change since the last frame.
			mouseDeltaWorld = mouseCurrentWorld - mousePreviousWorld;
			mousePreviousWorld = mouseCurrentWorld;
		}

		void OnMouseDrag () {
			// The delta is in world space, so it is applied along the world axes.
			transform.Translate(mouseDeltaWorld, UnityEngine.Space.World);
		}
	}

}
