/*
 * Tumbles every chevron to Perlin-noise Euler angles on each physics step. Each chevron gets a
 * different sample point so they move apart, while a shared scene counter drifts the whole
 * pattern.
 */
using System;
using UnityEngine;

[Serializable]
public class rotateRingGeo : MonoBehaviour
{
	public float valueOffset;

	public float animSpeed;

	public Transform[] chevrons = new Transform[10];

	private float tempValue;

	private Vector3 tmpVector3;

	private float tmpTimeKeep;

	private float sceneCounter;

	private float xRot;

	private float yRot;

	private float zRot;

	public virtual void Awake()
	{
		Application.targetFrameRate = 60;
	}

	public virtual void Start()
	{
		tmpVector3 = new Vector3(0, 0, 0);
	}

	public virtual void FixedUpdate()
	{
		int i;
		for (i = 0; i < chevrons.Length; i++)
		{
			xRot = Mathf.PerlinNoise(sceneCounter + tempValue, 15 + sceneCounter) * 360;
			yRot = Mathf.PerlinNoise(sceneCounter + tempValue + 357 + sceneCounter, 0) * 360;
			zRot = Mathf.PerlinNoise(sceneCounter + tempValue + 1282 + sceneCounter, 0) * 360;
			tmpVector3 = new Vector3(xRot, yRot, zRot);
			chevrons[i].transform.eulerAngles = tmpVector3;
			// Stepping the offset for each chevron separates their samples; it is reset after the
			// loop so each step starts from zero.
			tempValue += valueOffset;
		}

		tempValue = 0;
		sceneCounter += Time.deltaTime * animSpeed;
	}

	public virtual void Main()
	{
	}
}
