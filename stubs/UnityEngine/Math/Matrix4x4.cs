// Stand-in for UnityEngine.Matrix4x4.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Matrix4x4
	{
		// Field mRC holds row R, column C.
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public float this[int row, int column]
		{
			get
			{
				switch (row * 4 + column)
				{
					case 0: return m00;
					case 1: return m01;
					case 2: return m02;
					case 3: return m03;
					case 4: return m10;
					case 5: return m11;
					case 6: return m12;
					case 7: return m13;
					case 8: return m20;
					case 9: return m21;
					case 10: return m22;
					case 11: return m23;
					case 12: return m30;
					case 13: return m31;
					case 14: return m32;
					case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (row * 4 + column)
				{
					case 0: m00 = value; break;
					case 1: m01 = value; break;
					case 2: m02 = value; break;
					case 3: m03 = value; break;
					case 4: m10 = value; break;
					case 5: m11 = value; break;
					case 6: m12 = value; break;
					case 7: m13 = value; break;
					case 8: m20 = value; break;
					case 9: m21 = value; break;
					case 10: m22 = value; break;
					case 11: m23 = value; break;
					case 12: m30 = value; break;
					case 13: m31 = value; break;
					case 14: m32 = value; break;
					case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public void SetRow(int index, Vector4 row)
		{
			this[index, 0] = row.x;
			this[index, 1] = row.y;
			this[index, 2] = row.z;
			this[index, 3] = row.w;
		}

		// Translation, then rotation, then scale: a point is scaled first, rotated, then moved.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 ax = q * new Vector3(s.x, 0f, 0f);
			Vector3 ay = q * new Vector3(0f, s.y, 0f);
			Vector3 az = q * new Vector3(0f, 0f, s.z);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = ax.x; m.m01 = ay.x; m.m02 = az.x; m.m03 = pos.x;
			m.m10 = ax.y; m.m11 = ay.y; m.m12 = az.y; m.m13 = pos.y;
			m.m20 = ax.z; m.m21 = ay.z; m.m22 = az.z; m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		// Gauss-Jordan elimination with partial pivoting; a singular matrix gives the zero matrix.
		public Matrix4x4 inverse
		{
			get
			{
				double[,] a = new double[4, 8];
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 4; j++)
					{
						a[i, j] = this[i, j];
					}
					a[i, 4 + i] = 1.0;
				}
				for (int col = 0; col < 4; col++)
				{
					int pivot = col;
					for (int i = col + 1; i < 4; i++)
					{
						if (Math.Abs(a[i, col]) > Math.Abs(a[pivot, col]))
						{
							pivot = i;
						}
					}
					if (a[pivot, col] == 0.0)
					{
						return new Matrix4x4();
					}
					for (int j = 0; j < 8; j++)
					{
						double t = a[col, j];
						a[col, j] = a[pivot, j];
						a[pivot, j] = t;
					}
					double d = a[col, col];
					for (int j = 0; j < 8; j++)
					{
						a[col, j] /= d;
					}
					for (int i = 0; i < 4; i++)
					{
						if (i != col && a[i, col] != 0.0)
						{
							double f = a[i, col];
							for (int j = 0; j < 8; j++)
							{
								a[i, j] -= f * a[col, j];
							}
						}
					}
				}
				Matrix4x4 r = new Matrix4x4();
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 4; j++)
					{
						r[i, j] = (float)a[i, 4 + j];
					}
				}
				return r;
			}
		}

		public Vector3 MultiplyPoint(Vector3 p)
		{
			float x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
			float y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
			float z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
			float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
			w = 1f / w;
			return new Vector3(x * w, y * w, z * w);
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			return new Vector3(
				m00 * v.x + m01 * v.y + m02 * v.z,
				m10 * v.x + m11 * v.y + m12 * v.z,
				m20 * v.x + m21 * v.y + m22 * v.z);
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					r[i, j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j] + a[i, 3] * b[3, j];
				}
			}
			return r;
		}
	}
}
