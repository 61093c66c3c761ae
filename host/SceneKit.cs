using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Small makers the scene builders share: objects, UI rects in screen pixels, texts, buttons
	/// (with the cButton their page switches), images and particle placeholders.
	/// </summary>
	public static class Kit
	{
		public static GameObject Obj(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			if (!active)
			{
				go.SetActive(false);
			}
			return go;
		}

		/// <summary>A new object holding one component of type T.</summary>
		public static T Obj<T>(string name, Transform parent = null) where T : Component
		{
			return Obj(name, parent).AddComponent<T>();
		}

		/// <summary>An object placed at a world position.</summary>
		public static GameObject At(string name, Transform parent, float x, float y, float z, string tag = null)
		{
			GameObject go = Obj(name, parent);
			go.transform.position = new Vector3(x, y, z);
			if (tag != null)
			{
				go.tag = tag;
			}
			return go;
		}

		/// <summary>A UI rect: centre (cx, cy) and size in screen pixels.</summary>
		public static RectTransform Ui(string name, Transform parent, float cx, float cy, float w, float h, bool active = true)
		{
			var go = new GameObject(name, typeof(RectTransform));
			var rt = (RectTransform)go.transform;
			if (parent != null)
			{
				rt.SetParent(parent, false);
			}
			rt.position = new Vector3(cx, cy, 0f);
			rt.sizeDelta = new Vector2(w, h);
			if (!active)
			{
				go.SetActive(false);
			}
			return rt;
		}

		public static Image Image(string name, Transform parent, float cx, float cy, float w, float h, bool active = true)
		{
			return Ui(name, parent, cx, cy, w, h, active).gameObject.AddComponent<Image>();
		}

		public static TextMeshProUGUI Text(string name, Transform parent, float cx, float cy, string text = "", bool active = true)
		{
			TextMeshProUGUI t = Ui(name, parent, cx, cy, 900f, 90f, active).gameObject.AddComponent<TextMeshProUGUI>();
			t.text = text;
			return t;
		}

		/// <summary>A page button: Image, Button wired to the listeners, and the cButton its page switches.</summary>
		public static Button Button(string name, Transform parent, float cx, float cy, float w, float h, params UnityAction[] onClick)
		{
			RectTransform rt = Ui(name, parent, cx, cy, w, h);
			rt.gameObject.AddComponent<Image>();
			Button button = rt.gameObject.AddComponent<Button>();
			rt.gameObject.AddComponent<cButton>();
			foreach (UnityAction call in onClick)
			{
				button.onClick.AddListener(call);
			}
			return button;
		}

		/// <summary>A one-shot particle effect placeholder.</summary>
		public static ParticleSystem Particles(string name, Transform parent, float duration = 1f, bool active = true)
		{
			ParticleSystem ps = Obj(name, parent, active).AddComponent<ParticleSystem>();
			ps.duration = duration;
			ps.loop = false;
			return ps;
		}

		public static Renderer Renderer(GameObject go, params Material[] materials)
		{
			Renderer r = go.AddComponent<Renderer>();
			r.sharedMaterials = materials;
			return r;
		}

		public static Material Material(string name, string shader = "Standard")
		{
			return new Material(Shader.Find(shader)) { name = name };
		}

		/// <summary>The descendant with that name (depth first), or null.</summary>
		public static Transform Find(Transform root, string name)
		{
			foreach (Transform child in root)
			{
				if (child.name == name)
				{
					return child;
				}
				Transform found = Find(child, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>A colour from hue, saturation and value (0..1 each).</summary>
		public static Color Hsv(float h, float s, float v)
		{
			h = (h % 1f + 1f) % 1f * 6f;
			int sector = (int)Math.Floor(h);
			float f = h - sector, p = v * (1f - s), q = v * (1f - s * f), t = v * (1f - s * (1f - f));
			switch (sector)
			{
				case 0: return new Color(v, t, p);
				case 1: return new Color(q, v, p);
				case 2: return new Color(p, v, t);
				case 3: return new Color(p, q, v);
				case 4: return new Color(t, p, v);
				default: return new Color(v, p, q);
			}
		}
	}

	/// <summary>
	/// A clip's activation curves: its events (stringParameter = path under m_Root) switch objects
	/// on or off, as the scene's clips and animator states show and hide their parts.
	/// </summary>
	public class ActivationTrack : MonoBehaviour
	{
		public Transform m_Root;

		void Activate(string path)
		{
			Set(path, true);
		}

		void Deactivate(string path)
		{
			Set(path, false);
		}

		void Set(string path, bool active)
		{
			Transform t = m_Root != null ? m_Root : transform;
			foreach (string part in path.Split('/'))
			{
				t = t != null ? Kit.Find(t, part) : null;
			}
			if (t == null)
			{
				Debug.LogWarning("ActivationTrack: no object " + path + " under " + name);
				return;
			}
			t.gameObject.SetActive(active);
		}
	}

	/// <summary>The scene's drag listeners on a scroll view (the event trigger the host's swipe reaches).</summary>
	public class DragEvents : MonoBehaviour
	{
		public UnityEvent m_OnDrag = new UnityEvent();
		public UnityEvent m_OnEndDrag = new UnityEvent();
	}
}
