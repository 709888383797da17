using UnityEngine;

public class click1 : MonoBehaviour {


    void OnClick()
    {
        // Ignores clicks while the child button is disabled.
        if (GetComponentInChildren<UIButton>().enabled == false)
            return;
        var val = GetComponentInChildren<UILabel>().text;
        var cam = GameObject.Find("Camera");
		var script_cam = cam.GetComponent<cam_script> ();
        // The label text is the answer; checkAnswer matches it by text.
        script_cam.checkAnswer(val);
        
    }
}
