// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic and Image: UI graphics that keep their colour, material, sprite and fill; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = new Color(1f, 1f, 1f, 1f);
		[SerializeField] Material m_Material;

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public Material material { get { return m_Material; } set { m_Material = value; } }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}
}
