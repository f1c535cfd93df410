// Stand-in for Unity's legacy animation (Animation, AnimationState, AnimationClip): clips and states are kept and Play records which clip plays; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationClip clip;
		public bool playAutomatically = true;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				states.TryGetValue(name, out state);
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = new AnimationState();
			state.clip = clip;
			states[newName] = state;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = this[name];
			return state == null ? null : state.clip;
		}

		// Plays the default clip.
		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			playing = clip.name;
			return true;
		}

		public bool Play(string animation)
		{
			if (!states.ContainsKey(animation))
			{
				return false;
			}
			playing = animation;
			return true;
		}
	}
}
