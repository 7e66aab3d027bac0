// Stand-in for the Unity engine's animation types: curves of keys, a clip that keeps a copy of the
// curves set on it (Curves, for the host to read back) and the Animator component.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		private readonly List<Keyframe> m_keys = new List<Keyframe>();

		public Keyframe[] keys { get { return m_keys.ToArray(); } }

		public int AddKey(float time, float value)
		{
			if (m_keys.Exists(k => k.time == time))
			{
				return -1;
			}
			m_keys.Add(new Keyframe(time, value));
			m_keys.Sort((a, b) => a.time.CompareTo(b.time));
			return m_keys.FindIndex(k => k.time == time);
		}
	}

	public class AnimationClip : Object
	{
		public Dictionary<string, AnimationCurve> Curves { get; } = new Dictionary<string, AnimationCurve>();

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			AnimationCurve copy = new AnimationCurve();
			foreach (Keyframe key in curve.keys)
			{
				copy.AddKey(key.time, key.value);
			}
			Curves[relativePath + "/" + propertyName] = copy;
		}

		public void ClearCurves()
		{
			Curves.Clear();
		}
	}

	public class Animator : Behaviour
	{
	}
}
