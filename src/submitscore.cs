using UnityEngine;

public class submitscore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// The timer is reset before saving so Update does not end the quiz again.
	/// </summary>
	void OnClick()
	{
		var cam = GameObject.Find("Camera");
		var script_cam = cam.GetComponent<cam_script> ();
        script_cam.timeLeft = 90f;
		script_cam.saveScore ();

	}
}
