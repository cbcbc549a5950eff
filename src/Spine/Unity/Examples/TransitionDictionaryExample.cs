/*
 * Builds a lookup from pairs of animations to a transition animation, filled from inspector
 * entries at Start and queried with GetTransition.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity.Examples {

	public sealed class TransitionDictionaryExample : MonoBehaviour {
		[System.Serializable]
		public struct SerializedEntry {
			public AnimationReferenceAsset from;
			public AnimationReferenceAsset to;
			public AnimationReferenceAsset transition;
		}

		[SerializeField] List<SerializedEntry> transitions = new List<SerializedEntry>();

		readonly Dictionary<AnimationStateData.AnimationPair, Animation> dictionary = new Dictionary<AnimationStateData.AnimationPair, Animation>();

		void Start () {
			dictionary.Clear();
			foreach (var e in transitions) {
				// Dictionary.Add throws on a repeated from/to pair, so each pair may appear only
				// once in transitions.
				dictionary.Add(new AnimationStateData.AnimationPair(e.from.Animation, e.to.Animation), e.transition.Animation);
			}
		}

		public Animation GetTransition (Animation from, Animation to) {
			Animation transition;
			// A missing pair leaves transition at its default, null, which is what gets returned.
			dictionary.TryGetValue(new AnimationStateData.AnimationPair(from, to), out transition);
			return transition;
		}
	}
}
