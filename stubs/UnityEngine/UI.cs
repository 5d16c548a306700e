// Stand-in for UnityEngine.UI (Button, Text, Image, RawImage), UnityEngine.Events (UnityEvent),
// UnityEngine.EventSystems (pointer clicks, given by the host through Host.Click) and the standard
// assets' Blur image effect; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Listeners added at run time are not serialized, so a clone starts without them.
	/// </summary>
	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] List<UnityAction> m_listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_listeners.Add(call); }
		public void Invoke() { foreach (var call in m_listeners.ToArray()) call(); }
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		[NonSerialized] List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (var call in m_listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Button : MonoBehaviour, EventSystems.IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// A click on an active, enabled button raises onClick.
		/// </summary>
		public void OnPointerClick(EventSystems.PointerEventData eventData)
		{
			if (enabled && gameObject.activeInHierarchy) onClick.Invoke();
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Keeps its spread; no image is blurred without a renderer.
	/// </summary>
	public class Blur : UnityEngine.MonoBehaviour
	{
		public float blurSpread = 0.6f;
	}
}
