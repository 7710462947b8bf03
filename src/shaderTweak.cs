/*
 * Gives the first renderer on this object or its children a random opaque colour at start, each
 * channel drawn from 0 to 1.
 */
using UnityEngine;

public class shaderTweak :  MonoBehaviour
{
	private Color chosenColor ;
	public void Start () {     
		chosenColor = new Color ( Random.Range(0.0f,1.0f),Random.Range(0.0f,1.0f),Random.Range(0.0f,1.0f),1 );
		((Renderer)GetComponentInChildren(typeof(Renderer))).material.color =  chosenColor;
	}

	
	public void Update () {     
	}
	
	public void Main () {     
	}
	
}
