/*
 * On click, loads the scene named "1q4w" by name, replacing the current scene.
 */
using UnityEngine;

public class b_replay : MonoBehaviour {

    void OnClick()
    {
        Application.LoadLevel("1q4w");
    }
}
