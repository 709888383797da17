using UnityEngine;
public class restart_quiz : MonoBehaviour {

	/// <summary>
	/// Resets score, position and timer and clears the question list before beginquiz, since loadQuiz
	/// appends to it.
	/// </summary>
	public void checkQuiz () {
		var cam = GameObject.Find("Camera");
		var script_cam = cam.GetComponent<cam_script>();
		script_cam.quests.Clear();
		script_cam.right_answers = 0;
		script_cam.question_num = 0;
		script_cam.question_count = 0;
		script_cam.timeLeft = 90f;
		script_cam.isFinished = false;
		script_cam.time.SetActive(true);
		script_cam.right_answer.SetActive (true);
		script_cam.isStopTimer = false;
		// Restarts the default quiz file, whichever quiz ran before.
		script_cam.beginquiz("quiz/quiz", "0");
	}

	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
	void OnClick()
	{
		checkQuiz ();

	}
}
