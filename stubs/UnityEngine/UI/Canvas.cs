// Stand-in for UnityEngine.Canvas, UnityEngine.UI.CanvasScaler, GraphicRaycaster and LayoutRebuilder: the canvas components, which lay out and hit nothing.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		[SerializeField] float m_MatchWidthOrHeight;

		public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; } }
	}

	public class GraphicRaycaster : UIBehaviour
	{
		public virtual Camera eventCamera { get { return null; } }

		public virtual void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
		}
	}

	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
		}
	}
}
