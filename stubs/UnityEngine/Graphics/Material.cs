// Stand-in for UnityEngine.Material: keeps the colours, numbers, vectors and textures set on it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		struct Property
		{
			public string name;
			public Color color;
			public float number;
			public Vector4 vector;
			public Matrix4x4 matrix;
			public Texture texture;
			public Vector2 offset;
			public Vector2 scale;
		}

		List<Property> properties = new List<Property>();
		[System.NonSerialized] internal Renderer instanceOwner;

		/// <summary>
		/// Only a copy of another material can be made here; Unity can also build a material from a
		/// shader with new Material(shader).
		/// </summary>
		Material() { }
		public Material(Material source)
		{
			name = source.name;
			properties = new List<Property>(source.properties);
		}

		int Find(string propertyName, bool create)
		{
			for (int i = 0; i < properties.Count; i++)
				if (properties[i].name == propertyName) return i;
			if (!create) return -1;
			properties.Add(new Property { name = propertyName, color = Color.white, scale = Vector2.one });
			return properties.Count - 1;
		}
		Property Get(string propertyName)
		{
			int i = Find(propertyName, false);
			return i < 0 ? new Property { name = propertyName, color = Color.white, scale = Vector2.one } : properties[i];
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetColor(string propertyName, Color value) { int i = Find(propertyName, true); Property p = properties[i]; p.color = value; properties[i] = p; }
		public Color GetColor(string propertyName) { return Get(propertyName).color; }
		public void SetFloat(string propertyName, float value) { int i = Find(propertyName, true); Property p = properties[i]; p.number = value; properties[i] = p; }
		public void SetVector(string propertyName, Vector4 value) { int i = Find(propertyName, true); Property p = properties[i]; p.vector = value; properties[i] = p; }
		public void SetMatrix(string propertyName, Matrix4x4 value) { int i = Find(propertyName, true); Property p = properties[i]; p.matrix = value; properties[i] = p; }
		public void SetTexture(string propertyName, Texture value) { int i = Find(propertyName, true); Property p = properties[i]; p.texture = value; properties[i] = p; }
		public Texture GetTexture(string propertyName) { return Get(propertyName).texture; }
		public void SetTextureOffset(string propertyName, Vector2 value) { int i = Find(propertyName, true); Property p = properties[i]; p.offset = value; properties[i] = p; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName).offset; }
		public void SetTextureScale(string propertyName, Vector2 value) { int i = Find(propertyName, true); Property p = properties[i]; p.scale = value; properties[i] = p; }
	}
}
