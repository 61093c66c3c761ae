// Stand-in for the game engine (UnityEngine): the transform hierarchy, UI rect transforms and their hit test.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position, rotation and scale relative to the parent; the parent/child hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

		public Vector3 localEulerAngles
		{
			get => m_LocalRotation.eulerAngles;
			set => m_LocalRotation = Quaternion.Euler(value);
		}

		public Vector3 position
		{
			get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
			set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		/// <summary>
		/// A plain component-wise product of the scales, which ignores rotation, unlike Unity,
		/// whose lossyScale takes rotated parents into account.
		/// </summary>
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

		/// <summary>Setting the parent keeps the world position, as SetParent(p) does.</summary>
		public Transform parent
		{
			get => m_Parent;
			set => SetParent(value, true);
		}

		public int childCount => m_Children.Count;

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count)
			{
				throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
			}
			return m_Children[index];
		}

		public void SetParent(Transform parent) => SetParent(parent, true);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Transform newParent = parent ? parent : null;
			if (newParent == m_Parent)
			{
				return;
			}
			for (Transform t = newParent; t != null; t = t.m_Parent)
			{
				if (t == this)
				{
					Debug.LogError("Cannot make a transform a child of itself or of its own children.");
					return;
				}
			}
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			m_Parent?.m_Children.Remove(this);
			m_Parent = newParent;
			newParent?.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				if (newParent != null)
				{
					Vector3 ps = newParent.lossyScale;
					m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
				}
				else
				{
					m_LocalScale = worldScale;
				}
			}
			EnginePlayer.ActivityChanged(gameObject, wasActive);
		}

		/// <summary>Turns so that forward points at the world position (world up kept up).</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 forward = worldPosition - position;
			if (forward.sqrMagnitude > 1e-10f)
			{
				rotation = Quaternion.LookRotation(forward);
			}
		}

		/// <summary>Children by index, as the engine enumerates them: re-parenting while enumerating skips the next child.</summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < m_Children.Count; i++)
			{
				yield return m_Children[i];
			}
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null)
			{
				p = m_Parent.InverseTransformPoint(p);
			}
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}

		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		internal virtual void CopyLocal(Transform from)
		{
			m_LocalPosition = from.m_LocalPosition;
			m_LocalRotation = from.m_LocalRotation;
			m_LocalScale = from.m_LocalScale;
		}
	}

	/// <summary>A UI transform in screen pixels: position is the centre, sizeDelta the size, anchoredPosition the local x/y.</summary>
	public sealed class RectTransform : Transform
	{
		internal RectTransform()
		{
		}

		public Vector2 sizeDelta { get; set; }

		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);

		internal override void CopyLocal(Transform from)
		{
			base.CopyLocal(from);
			if (from is RectTransform r)
			{
				sizeDelta = r.sizeDelta;
			}
		}
	}

	/// <summary>Screen-space tests on UI rect transforms.</summary>
	public static class RectTransformUtility
	{
		/// <summary>Whether the pixel lies in the rect: centre position ± size × lossy scale / 2 (the camera is not needed).</summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			// The camera argument is ignored in this stub, unlike Unity, which uses it to map the
			// screen point onto the rect; the rect's rotation is ignored too.
			Vector3 centre = rect.position;
			Vector3 scale = rect.lossyScale;
			float halfWidth = Math.Abs(rect.sizeDelta.x * scale.x) / 2f;
			float halfHeight = Math.Abs(rect.sizeDelta.y * scale.y) / 2f;
			return Math.Abs(screenPoint.x - centre.x) <= halfWidth && Math.Abs(screenPoint.y - centre.y) <= halfHeight;
		}
	}
}
