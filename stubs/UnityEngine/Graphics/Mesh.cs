// Stand-in for UnityEngine.Mesh and MeshFilter: a mesh keeps its vertices, UVs, colours, indices and bounds; nothing is drawn.
using System;

namespace UnityEngine
{
	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

	public class Mesh : Object
	{
		Vector3[] meshVertices = new Vector3[0];
		Vector2[] uv0 = new Vector2[0];
		Color32[] meshColors = new Color32[0];
		int[] meshIndices = new int[0];
		MeshTopology topology;

		public Rendering.IndexFormat indexFormat;
		public Bounds bounds;

		public Vector3[] vertices
		{
			get { return (Vector3[])meshVertices.Clone(); }
			set { meshVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}
		public Color32[] colors32
		{
			get { return (Color32[])meshColors.Clone(); }
			set { meshColors = value == null ? new Color32[0] : (Color32[])value.Clone(); }
		}

		public void SetVertices(Vector3[] inVertices) { vertices = inVertices; }
		/// <summary>
		/// Only channel 0 is kept here; Unity keeps UVs for each channel.
		/// </summary>
		public void SetUVs(int channel, Vector2[] uvs) { if (channel == 0) uv0 = (Vector2[])uvs.Clone(); }
		public void SetColors(Color32[] inColors) { colors32 = inColors; }
		public void SetIndices(int[] indices, MeshTopology meshTopology, int submesh)
		{
			meshIndices = (int[])indices.Clone();
			topology = meshTopology;
			RecalculateBounds();
		}
		public void SetIndices(ushort[] indices, MeshTopology meshTopology, int submesh)
		{
			meshIndices = Array.ConvertAll(indices, i => (int)i);
			topology = meshTopology;
			RecalculateBounds();
		}

		// As Unity does when indices are set: the bounds enclose the vertices.
		void RecalculateBounds()
		{
			if (meshVertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Vector3 min = meshVertices[0], max = meshVertices[0];
			foreach (Vector3 v in meshVertices)
			{
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// Write-only here; in Unity, reading mesh gives the filter its own mesh copy.
		/// </summary>
		public Mesh mesh { set { sharedMesh = value; } }
	}
}
