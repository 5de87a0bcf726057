// Stand-in of Unity's Animation, audio (a device stand-in that logs each clip's name), Renderer and
// GUIStyle: only what the game calls. Not the engine; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float frameRate = 30;
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1;
		public float time;
	}

	public class Animation : Component
	{
		// The clip that Play() plays.
		public AnimationClip clip;
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] { get { return states[name]; } }
		public bool isPlaying { get { return playing != null; } }
		public string playingName
		{
			get
			{
				foreach (KeyValuePair<string, AnimationState> s in states)
				{
					if (s.Value == playing)
						return s.Key;
				}
				return null;
			}
		}

		public bool Play() { return Play(clip.name); }

		public bool Play(string name)
		{
			AnimationState state;
			if (!states.TryGetValue(name, out state))
				return false;
			playing = state;
			state.time = 0;
			return true;
		}

		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { playing = null; }

		public AnimationClip GetClip(string name)
		{
			AnimationState state;
			return states.TryGetValue(name, out state) ? state.clip : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
		}

		// A new clip made of the frames from first to last.
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
		{
			AddClip(new AnimationClip { name = newName, frameRate = clip.frameRate, wrapMode = clip.wrapMode, length = (lastFrame - firstFrame) / clip.frameRate }, newName);
		}

		// A clip that does not loop stops after its length at its speed.
		internal void Tick(float deltaTime)
		{
			if (playing == null)
				return;
			playing.time += deltaTime * playing.speed;
			WrapMode mode = playing.clip.wrapMode == WrapMode.Default ? wrapMode : playing.clip.wrapMode;
			if (mode != WrapMode.Loop && mode != WrapMode.ClampForever && playing.time >= playing.clip.length)
				playing = null;
		}

		internal override void Cloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> s in states)
				copy[s.Key] = new AnimationState { clip = s.Value.clip, speed = s.Value.speed };
			states = copy;
			playing = null;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class GUIStyle { }
}
