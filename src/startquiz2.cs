using UnityEngine;
public class startquiz2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

	}



	/// <summary>
	/// Starts the quiz from Resources path quiz2/quiz2.
	/// </summary>
	void OnClick()
	{
		var cam = GameObject.Find("Camera");
		var script_cam = cam.GetComponent<cam_script> ();
		script_cam.beginquiz ("quiz2/quiz2", "2");
	}
}
