/*
 * Each frame rotates the material's texture coordinates about the UV centre by Time.time times
 * rotateSpeed1 degrees.
 */
using System;
using UnityEngine;

[Serializable]
public class texRotate_Matrix : MonoBehaviour
{
	public int rotateSpeed1 = 5;

	public int rotateSpeed2 = -8;

	private Vector2 pivot = new Vector2(0.5f, 0.5f);

	public virtual void Update()
	{
		Quaternion angle = Quaternion.Euler(0, 0, Time.time * rotateSpeed1);
		Matrix4x4 T1 = Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
		Matrix4x4 R = Matrix4x4.TRS(Vector3.zero, angle, Vector3.one);
		Matrix4x4 T2 = Matrix4x4.TRS(pivot, Quaternion.identity, Vector3.one);
		// The matrices apply right to left: move the pivot to the origin, rotate, then move it
		// back.
		this.renderer.material.SetMatrix("_matrixYO1", T2 * R * T1);
	}

	public virtual void Main()
	{
	}
}
