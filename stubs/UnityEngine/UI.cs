// Stand-in for Unity's UI components (UnityEngine.UI): Button with its click listeners, which
// the host invokes as a tap, Text, Image and RawImage. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent
		{
			private readonly List<Action> m_listeners = new List<Action>();

			public void AddListener(Action call)
			{
				m_listeners.Add(call);
			}

			public void Invoke()
			{
				foreach (Action call in m_listeners.ToArray())
				{
					call();
				}
			}
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
		public bool interactable { get; set; } = true;
	}

	public class Text : MonoBehaviour
	{
		public string text { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public int fontSize { get; set; } = 14;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite { get; set; }

		public void SetNativeSize()
		{
		}
	}

	public class RawImage : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			Color faded = color;
			faded.a = alpha;
			color = faded;
		}
	}
}
