// Stand-in for UnityEngine.Renderer and its kinds (MeshRenderer, SpriteRenderer, TrailRenderer): they keep their materials, sprite, colour and switches; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] rendererMaterials = new Material[0];

		public Material[] sharedMaterials
		{
			get { return (Material[])rendererMaterials.Clone(); }
			set { rendererMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
		public Material sharedMaterial
		{
			get { return rendererMaterials.Length > 0 ? rendererMaterials[0] : null; }
			set
			{
				if (rendererMaterials.Length == 0) rendererMaterials = new Material[1];
				rendererMaterials[0] = value;
			}
		}

		// As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
		Material OwnCopy(int index)
		{
			Material m = rendererMaterials[index];
			if (m != null && m.instanceOwner != this)
			{
				m = new Material(m);
				m.name = rendererMaterials[index].name + " (Instance)";
				m.instanceOwner = this;
				rendererMaterials[index] = m;
			}
			return m;
		}
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < rendererMaterials.Length; i++) OwnCopy(i);
				return (Material[])rendererMaterials.Clone();
			}
			set { sharedMaterials = value; }
		}
		public Material material
		{
			get { return rendererMaterials.Length > 0 ? OwnCopy(0) : null; }
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		public bool emitting = true;
	}
}
