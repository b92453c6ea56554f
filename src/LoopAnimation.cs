/*
 * Sets this object's Animation component to loop when the object starts.
 */
using UnityEngine;

public class LoopAnimation : MonoBehaviour 
{	
	void Start () 
	{
		gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
	}
}
