// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour). Unity is not rebuilt: this keeps just what the game's scripts call, and the
// host's part lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string m_name;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// Only a null reference is false here; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null);
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		private readonly List<Component> m_components = new List<Component>();
		private bool m_activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal List<Component> Components { get { return m_components; } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.m_Type0) == null)
				{
					AddComponent(require.m_Type0);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			Attach(component);
			Engine.Send(component, "Reset");
			if (activeInHierarchy)
			{
				Engine.Wake(component);
			}
			return component;
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			m_components.Add(component);
		}

		public T GetComponent<T>() where T : class
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type)
		{
			return m_components.Find(c => type.IsInstanceOfType(c));
		}

		public void SetActive(bool value)
		{
			if (value == m_activeSelf)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			m_activeSelf = value;
			if (wasActive != activeInHierarchy)
			{
				Engine.SetActiveInHierarchy(this, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		private bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (value == m_enabled)
				{
					return;
				}
				m_enabled = value;
				if (gameObject.activeInHierarchy && Engine.IsAwake(this))
				{
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.Coroutines.Add(coroutine);
			coroutine.MoveNext();
			return coroutine;
		}
	}

	public class Coroutine
	{
		private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			m_stack.Push(routine);
		}

		internal MonoBehaviour Owner { get; private set; }
		internal bool Done { get { return m_stack.Count == 0; } }

		internal void MoveNext()
		{
			while (m_stack.Count > 0)
			{
				IEnumerator top = m_stack.Peek();
				if (!top.MoveNext())
				{
					m_stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator)
				{
					m_stack.Push((IEnumerator)top.Current);
					continue;
				}
				return;
			}
		}
	}

	public class Transform : Component
	{
		private readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Transform parent { get; private set; }
		public int childCount { get { return m_children.Count; } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		/// <summary>
		/// Local position and rotation are kept as they are, so the world pose moves with the new
		/// parent; Unity's SetParent keeps the world pose by default.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			if (parent != null)
			{
				parent.m_children.Remove(this);
			}
			parent = newParent;
			if (parent != null)
			{
				parent.m_children.Add(this);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
