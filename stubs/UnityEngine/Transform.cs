// Stand-in for UnityEngine.Transform: the object hierarchy and local/world position, rotation
// and scale, kept consistent through the parent chain.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] private Transform mParent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		[NonSerialized] private Vector3 mPosition;
		[NonSerialized] private Quaternion mRotation = Quaternion.identity;
		[NonSerialized] private Vector3 mScale = Vector3.one;

		public Vector3 localPosition { get { return mPosition; } set { mPosition = value; } }
		// As Unity does, a rotation set is normalized.
		public Quaternion localRotation { get { return mRotation; } set { mRotation = Normalize(value); } }
		public Vector3 localScale { get { return mScale; } set { mScale = value; } }

		public Vector3 position
		{
			get { return mParent == null ? mPosition : mParent.TransformPoint(mPosition); }
			set { mPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mRotation : mParent.rotation * mRotation; }
			set { mRotation = Normalize(mParent == null ? value : Inverse(mParent.rotation) * value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>
		/// A new parent keeps the object where it stands in the world, as Unity does.
		/// </summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (ReferenceEquals(mParent, value)) return;
				Vector3 p = position, s = LossyScale();
				Quaternion r = rotation;
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.LossyScale();
				mScale = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
				if (go.scene) EngineLoop.Refresh(go, true);
			}
		}

		public int childCount { get { return children.Count; } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Vector3 o = TransformPoint(Vector3.zero), x = TransformPoint(Vector3.right) - o, y = TransformPoint(Vector3.up) - o, z = TransformPoint(Vector3.forward) - o;
				Matrix4x4 m = Matrix4x4.identity;
				m.m00 = x.x; m.m10 = x.y; m.m20 = x.z;
				m.m01 = y.x; m.m11 = y.y; m.m21 = y.z;
				m.m02 = z.x; m.m12 = z.y; m.m22 = z.z;
				m.m03 = o.x; m.m13 = o.y; m.m23 = o.z;
				return m;
			}
		}

		/// <summary>
		/// A child by name or by path ("a/b"), inactive ones included. On a placeholder a missing
		/// child is added as an empty placeholder.
		/// </summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.children.Find(c => c.name == part);
				if (next == null && t.go.placeholder)
				{
					GameObject child = new GameObject(part, t.go.scene);
					child.placeholder = true;
					child.transform.mParent = t;
					t.children.Add(child.transform);
					if (t.go.scene) EngineLoop.Refresh(child, true);
					next = child.transform;
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) mRotation = Normalize(mRotation * q);
			else rotation = Normalize(q * rotation);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			float h = angle * Mathf.Deg2Rad * 0.5f;
			Vector3 a = axis.normalized * Mathf.Sin(h);
			Quaternion q = new Quaternion(a.x, a.y, a.z, Mathf.Cos(h));
			position = point + q * (position - point);
			rotation = Normalize(q * rotation);
		}

		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = Inverse(mRotation) * ((mParent == null ? position : mParent.InverseTransformPoint(position)) - mPosition);
			return new Vector3(Divide(p.x, mScale.x), Divide(p.y, mScale.y), Divide(p.z, mScale.z));
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>
		/// TransformPoint is internal in this stub, while Unity's Transform.TransformPoint is
		/// public.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = mRotation * Vector3.Scale(mScale, p) + mPosition;
			return mParent == null ? local : mParent.TransformPoint(local);
		}

		private Vector3 LossyScale() { return mParent == null ? mScale : Vector3.Scale(mParent.LossyScale(), mScale); }

		private static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

		private static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		private static Quaternion Normalize(Quaternion q)
		{
			float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (m < 1E-05f) return Quaternion.identity;
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}
}
