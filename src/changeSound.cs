using UnityEngine;

public class changeSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Toggles mute; any volume other than exactly 1 becomes 1.
	/// </summary>
	void OnClick()
	{
		if (AudioListener.volume == 1) 
		{
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
		}

	}
}
