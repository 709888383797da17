using UnityEngine;

public class clearscore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Deletes every PlayerPrefs key, including the play-time reporting uid.
	/// </summary>
	void OnClick()
	{
		var t_scores = GameObject.Find("lscore1").GetComponent<UILabel>();
		t_scores.text = "";
		PlayerPrefs.DeleteAll();


	}
}
