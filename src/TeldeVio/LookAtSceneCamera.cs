/*
 * After a 0.2-second delay, turns the object once to face the same way as the camera named
 * SceneCamera3D, then sets its local position to offect.
 */
using UnityEngine;

namespace TeldeVio
{
	public class LookAtSceneCamera : MonoBehaviour
	{
		public Vector3 offect = new Vector3(0f, 0.07f, 0.04f);
		private Camera sceneCamera = null;
		void Start()
		{
			sceneCamera = GameObject.Find("SceneCamera3D").GetComponent<Camera>();

			// Invoke looks the method up by its name string, so renaming LookAtCamera breaks this
			// call.
			Invoke("LookAtCamera", 0.2f);
		}

		void LookAtCamera()
		{
			transform.LookAt(transform.position + sceneCamera.transform.rotation * Vector3.forward, sceneCamera.transform.rotation * Vector3.up);
			transform.localPosition = offect;
		}

		// Update is called once per frame
		void Update()
		{
		
		}

		void LateUpdate()
		{
		}
	}
}
