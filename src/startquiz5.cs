using UnityEngine;
public class startquiz5 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Starts the quiz from Resources path quiz5/quiz5.
	/// </summary>
	void OnClick()
	{
		var cam = GameObject.Find("Camera");
		var script_cam = cam.GetComponent<cam_script> ();
		script_cam.beginquiz ("quiz5/quiz5", "5");
	}
}
