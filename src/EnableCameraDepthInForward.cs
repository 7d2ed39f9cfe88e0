/*
 * At start, turns on the camera's depth texture when its mode is None, leaving other modes
 * untouched.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
	void Start () {
		Set ();
	}

	void Set(){
		
		if (gameObject.GetComponent<Camera> ().depthTextureMode == DepthTextureMode.None) {
			gameObject.GetComponent<Camera> ().depthTextureMode = DepthTextureMode.Depth;
		}
	}
}
