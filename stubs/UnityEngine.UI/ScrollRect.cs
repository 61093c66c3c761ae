// Stand-in for the engine's UI library (UnityEngine.UI): a horizontally scrolling view.
namespace UnityEngine.UI
{
	/// <summary>
	/// Scrolls content (a RectTransform) sideways inside the viewport (this object's RectTransform
	/// unless set), clamped so the content always covers the view. Positions are screen pixels,
	/// sizes scaled by lossyScale as RectTransformUtility does.
	/// The host drags it with OnBeginDrag/OnDrag/OnEndDrag; after a drag, with inertia, it glides
	/// on with a velocity that decays by decelerationRate per second, as the engine does.
	/// </summary>
	public class ScrollRect : UIBehaviour
	{
		bool m_Dragging;
		float m_PointerStartX;
		float m_ContentStartX;
		float m_PrevContentX;

		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; } = true;
		public bool inertia { get; set; } = true;
		public float decelerationRate { get; set; } = 0.135f;
		public Vector2 velocity { get; set; }

		RectTransform viewRect => viewport != null ? viewport : (RectTransform)transform;

		// Widths and left edges in screen pixels; hiddenLength is how much wider the content is than the view.
		static float Width(RectTransform r) => r.rect.width * Mathf.Abs(r.lossyScale.x);
		static float MinX(RectTransform r) => r.position.x + r.rect.xMin * Mathf.Abs(r.lossyScale.x);
		float hiddenLength => Width(content) - Width(viewRect);
		float contentMinX => MinX(content);
		float viewMinX => MinX(viewRect);

		/// <summary>0 with the content's left edge at the view's, 1 with its right edge at the view's.</summary>
		public float horizontalNormalizedPosition
		{
			get
			{
				if (hiddenLength <= 0f)
				{
					return viewMinX > contentMinX ? 1f : 0f;
				}
				return (viewMinX - contentMinX) / hiddenLength;
			}
			set
			{
				MoveContent(viewMinX - value * Mathf.Max(hiddenLength, 0f) - contentMinX);
			}
		}

		void MoveContent(float dx)
		{
			Vector3 p = content.position;
			p.x += dx;
			content.position = p;
		}

		// Keeps the content covering the view; returns true when it had to be moved back.
		bool Clamp()
		{
			float min = viewMinX - Mathf.Max(hiddenLength, 0f);
			float max = viewMinX;
			float x = contentMinX;
			float clamped = Mathf.Clamp(x, min, max);
			if (clamped != x)
			{
				MoveContent(clamped - x);
				return true;
			}
			return false;
		}

		public void OnBeginDrag(Vector2 screenPosition)
		{
			if (!IsActive() || content == null)
			{
				return;
			}
			velocity = Vector2.zero;
			m_Dragging = true;
			m_PointerStartX = screenPosition.x;
			m_ContentStartX = content.position.x;
			m_PrevContentX = m_ContentStartX;
		}

		public void OnDrag(Vector2 screenPosition)
		{
			if (!m_Dragging || !IsActive() || !horizontal)
			{
				return;
			}
			MoveContent(m_ContentStartX + (screenPosition.x - m_PointerStartX) - content.position.x);
			Clamp();
		}

		public void OnEndDrag(Vector2 screenPosition)
		{
			m_Dragging = false;
		}

		protected virtual void LateUpdate()
		{
			if (content == null)
			{
				return;
			}
			float deltaTime = Time.deltaTime;
			Vector2 v = velocity;
			if (!m_Dragging && v.x != 0f)
			{
				if (inertia)
				{
					v.x *= Mathf.Pow(decelerationRate, deltaTime);
					if (Mathf.Abs(v.x) < 1f)
					{
						v.x = 0f;
					}
					MoveContent(v.x * deltaTime);
				}
				else
				{
					v.x = 0f;
				}
			}
			if (Clamp())
			{
				v.x = 0f;
			}
			if (m_Dragging && inertia && deltaTime > 0f)
			{
				float newVelocity = (content.position.x - m_PrevContentX) / deltaTime;
				v.x = Mathf.Lerp(v.x, newVelocity, deltaTime * 10f);
			}
			velocity = v;
			m_PrevContentX = content.position.x;
		}
	}
}
