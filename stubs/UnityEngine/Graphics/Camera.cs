// Stand-in for UnityEngine.Camera: renders nothing, but keeps its settings and projects points with a real perspective projection built from its transform, field of view, aspect and clip planes.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		/// <summary>
		/// The clip planes are private fields here, so game code can't read or set them as it can
		/// with Unity's public nearClipPlane and farClipPlane properties.
		/// </summary>
		float nearClipPlane = 0.3f;
		float farClipPlane = 1000f;
		bool customProjection;
		Matrix4x4 customProjectionMatrix;

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width;
				float h = targetTexture != null ? targetTexture.height : Screen.height;
				float x0 = Mathf.Clamp01(rect.x), y0 = Mathf.Clamp01(rect.y);
				float x1 = Mathf.Clamp01(rect.x + rect.width), y1 = Mathf.Clamp01(rect.y + rect.height);
				return new Rect(x0 * w, y0 * h, (x1 - x0) * w, (y1 - y0) * h);
			}
		}

		/// <summary>
		/// This is private and always derived from the pixel rect here, while Unity's aspect is
		/// public and can be set.
		/// </summary>
		float aspect
		{
			get
			{
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (customProjection) return customProjectionMatrix;
				float cot = 1f / MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f);
				Matrix4x4 m = new Matrix4x4();
				m.m00 = cot / aspect;
				m.m11 = cot;
				m.m22 = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane);
				m.m23 = -2f * farClipPlane * nearClipPlane / (farClipPlane - nearClipPlane);
				m.m32 = -1f;
				return m;
			}
			set
			{
				customProjection = true;
				customProjectionMatrix = value;
			}
		}
		public void ResetProjectionMatrix() { customProjection = false; }

		// View space as Unity has it: the camera looks down -z, scale is ignored.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Quaternion q = transform.rotation;
				Vector3 p = transform.position;
				Vector3 r = q * Vector3.right, u = q * Vector3.up, f = q * Vector3.forward;
				Matrix4x4 m = new Matrix4x4();
				m.m00 = r.x; m.m01 = r.y; m.m02 = r.z; m.m03 = -Vector3.Dot(r, p);
				m.m10 = u.x; m.m11 = u.y; m.m12 = u.z; m.m13 = -Vector3.Dot(u, p);
				m.m20 = -f.x; m.m21 = -f.y; m.m22 = -f.z; m.m23 = Vector3.Dot(f, p);
				m.m33 = 1f;
				return m;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = worldToCameraMatrix.MultiplyPoint(position);
			Matrix4x4 p = projectionMatrix;
			float cx = p.m00 * v.x + p.m01 * v.y + p.m02 * v.z + p.m03;
			float cy = p.m10 * v.x + p.m11 * v.y + p.m12 * v.z + p.m13;
			float cw = p.m30 * v.x + p.m31 * v.y + p.m32 * v.z + p.m33;
			Rect r = pixelRect;
			return new Vector3(r.x + (cx / cw + 1f) * 0.5f * r.width, r.y + (cy / cw + 1f) * 0.5f * r.height, -v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float nx = (position.x - r.x) / r.width * 2f - 1f;
			float ny = (position.y - r.y) / r.height * 2f - 1f;
			Matrix4x4 inv = projectionMatrix.inverse;
			Vector3 a = inv.MultiplyPoint(new Vector3(nx, ny, -1f));
			Vector3 b = inv.MultiplyPoint(new Vector3(nx, ny, 1f));
			float t = b.z == a.z ? 0f : (-position.z - a.z) / (b.z - a.z);
			Vector3 view = a + (b - a) * t;
			return worldToCameraMatrix.inverse.MultiplyPoint(view);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
			return new Ray(origin, far - origin);
		}
	}
}
