/*
 * Unity component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;
using DragonBones;

public class MainController : MonoBehaviour {

	void Start () {
			
	}
	
	void Update () {
		
	}
}
