// Stand-in for UnityEngine.RectTransform and RectTransformUtility: a Transform with anchors, pivot and size, and its rectangle worked out from its parent's.
namespace UnityEngine
{
	public partial class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		[SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		[SerializeField] Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		[SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);
		[SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

		// The anchored position is the pivot's offset from the anchor reference point inside the parent's rectangle.
		public Vector2 anchoredPosition
		{
			get
			{
				Vector2 r = AnchorReference();
				return new Vector2(localPosition.x - r.x, localPosition.y - r.y);
			}
			set
			{
				Vector2 r = AnchorReference();
				localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z);
			}
		}

		public Rect rect
		{
			get
			{
				Vector2 size = Size();
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		Vector2 ParentSize()
		{
			RectTransform p = parent as RectTransform;
			if (p == null) return Vector2.zero;
			Rect r = p.rect;
			return new Vector2(r.width, r.height);
		}

		Vector2 Size()
		{
			Vector2 ps = ParentSize();
			return new Vector2(m_SizeDelta.x + ps.x * (m_AnchorMax.x - m_AnchorMin.x), m_SizeDelta.y + ps.y * (m_AnchorMax.y - m_AnchorMin.y));
		}

		Vector2 AnchorReference()
		{
			RectTransform p = parent as RectTransform;
			if (p == null) return Vector2.zero;
			Rect r = p.rect;
			float ax = Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x);
			float ay = Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y);
			return new Vector2(r.x + r.width * ax, r.y + r.height * ay);
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Vector2 ps = ParentSize();
			if (axis == Axis.Horizontal) m_SizeDelta.x = size - ps.x * (m_AnchorMax.x - m_AnchorMin.x);
			else m_SizeDelta.y = size - ps.y * (m_AnchorMax.y - m_AnchorMin.y);
		}

		/// <summary>
		/// The empty body loses nothing here, because rect is worked out from the parent's on every
		/// read; Unity's forces a recalculation of internal data.
		/// </summary>
		public void ForceUpdateRectTransforms()
		{
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
		}
	}

	public static class RectTransformUtility
	{
		// With no camera (a screen-space overlay canvas) a screen point is a point in world space.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// The camera is ignored and the result is always true, whereas Unity projects through
			// the camera and returns false when the point misses the rectangle's plane.
			Vector3 p = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
			localPoint = new Vector2(p.x, p.y);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 p;
			ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out p);
			Rect r = rect.rect;
			return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
		}
	}
}
