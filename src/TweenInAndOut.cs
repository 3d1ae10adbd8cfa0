/*
 * Declares empty Start and Update methods and has no behavior.
 */
using UnityEngine;

public class TweenInAndOut : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
