// Stand-in for the Unity engine (nothing is drawn): Transform, the parent/child hierarchy with local and world poses.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => par;
			set
			{
				if (ReferenceEquals(value, par)) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				par?.children.Remove(this);
				par = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				localScale = value == null ? s : Div(s, value.lossyScale);
				Engine.Sync(go);
			}
		}

		public Transform root => par == null ? this : par.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Vector3 position
		{
			get => par == null ? localPosition : par.TransformPoint(localPosition);
			set => localPosition = par == null ? value : par.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => par == null ? localRotation : par.rotation * localRotation;
			set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// A per-axis product of the chain's scales; Unity's lossyScale also accounts for rotation,
		/// so they differ under rotated, unevenly scaled parents.
		/// </summary>
		public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				t = t.children.Find(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void RotateAroundLocal(Vector3 axis, float angle) => Rotate(axis, angle);
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
	}
}
