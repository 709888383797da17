using UnityEngine;

public class backtomenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Reloads the scene by name to return to the menu.
	/// </summary>
	void OnClick()
	{
        Application.LoadLevel("1q4w");
	}
}
