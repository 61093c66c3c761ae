// Stand-in for the engine's UI library (UnityEngine.UI): graphics, images, buttons, canvas scaler.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		/// <summary>Active in the hierarchy and enabled.</summary>
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	/// <summary>Something drawn in the UI: a colour and a material (the shared default UI material until one is set).</summary>
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;

		Material m_Material;

		public static Material defaultGraphicMaterial
		{
			get
			{
				if (s_DefaultMaterial == null)
				{
					s_DefaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
				}
				return s_DefaultMaterial;
			}
		}

		public virtual Color color { get; set; } = Color.white;

		public virtual Material material
		{
			get => m_Material != null ? m_Material : defaultGraphicMaterial;
			set => m_Material = value;
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;

		public virtual bool IsInteractable() => interactable;
	}

	/// <summary>A button; a click runs onClick when the button is active, enabled and interactable.</summary>
	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		// A copy keeps the listeners the scene wired (the engine's persistent listeners).
		internal override void OnInstantiated()
		{
			ButtonClickedEvent copy = new ButtonClickedEvent();
			copy.CopyListeners(onClick);
			onClick = copy;
		}

		/// <summary>Host: a click on the button, as the event system delivers it.</summary>
		public void Press()
		{
			if (IsActive() && IsInteractable())
			{
				onClick.Invoke();
			}
		}
	}

	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
	}
}
