/*
 * Moves a named skeleton bone to follow the mouse each frame, turning the screen position into
 * world space with camera and then into the skeleton's local space.
 */
using UnityEngine;

namespace Spine.Unity.Examples {
	public class SpineboyTargetController : MonoBehaviour {
		public SkeletonAnimation skeletonAnimation;
		[SpineBone(dataField: "skeletonAnimation")]
		public string boneName;
		public Camera camera;

		Bone bone;

		void OnValidate () {
			if (skeletonAnimation == null) skeletonAnimation = GetComponent<SkeletonAnimation>();
		}

		void Start () {
			bone = skeletonAnimation.Skeleton.FindBone(boneName);
		}

		void Update () {
			Vector3 mouse = Input.mousePosition;
			Vector3 mousePosition = camera.ScreenToWorldPoint(mouse);
			Vector3 valid = skeletonAnimation.transform.InverseTransformPoint(mousePosition);
			// When the skeleton is flipped on x, local x is mirrored so the bone still lands under
			// the cursor.
			if (skeletonAnimation.Skeleton.FlipX) valid.x *= -1f;
			bone.SetPosition(valid);
		}
	}

}
