// Part of the stand-in for the Unity engine (see Engine.cs): UI components and events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate>();

		// A copy whose listeners on objects of a cloned hierarchy call the clones.
		internal UnityEventBase Clone(Dictionary<Object, Object> map)
		{
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy.calls = calls.Select(d => d.Target is Object && map.ContainsKey((Object)d.Target)
				? Delegate.CreateDelegate(d.GetType(), map[(Object)d.Target], d.Method) : d).ToList();
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToList())
				call();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			calls.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToList())
				call(arg0);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Player.loadedLevel };
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Image : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}

	public class RawImage : Component
	{
		public Texture texture;
	}

	public class Text : Component
	{
		public string text;
		public int fontSize;
		public float lineSpacing;
	}

	public class Button : Component
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Component
	{
		float sliderValue;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		// A new value calls onValueChanged.
		public float value
		{
			get { return sliderValue; }
			set
			{
				if (value == sliderValue)
					return;
				sliderValue = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	// A drag from the host moves content sideways, a step a frame, while horizontal is on,
	// between onBeginDrag and onEndDrag (which Unity raises through an event trigger).
	public class ScrollRect : MonoBehaviour
	{
		public bool horizontal = true;
		public bool inertia = true;
		public RectTransform content;
		public UnityEvent onBeginDrag = new UnityEvent();
		public UnityEvent onEndDrag = new UnityEvent();
		float dragLeft;

		// The host's side: how far a drag moves in one frame.
		public const float dragStep = 50;

		public void Drag(float dx)
		{
			onBeginDrag.Invoke();
			dragLeft = dx;
		}

		void Update()
		{
			if (dragLeft == 0)
				return;
			float step = Mathf.Clamp(dragLeft, -dragStep, dragStep);
			if (horizontal)
				content.anchoredPosition = new Vector2(content.anchoredPosition.x + step, content.anchoredPosition.y);
			dragLeft -= step;
			if (dragLeft == 0)
				onEndDrag.Invoke();
		}
	}
}
