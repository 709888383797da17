/*
 * Quits the application when the attached UI object receives OnClick.
 */
using UnityEngine;

public class b_exit : MonoBehaviour {

	void OnClick()
	{
        Application.Quit();
	}
}
