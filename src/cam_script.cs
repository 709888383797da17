/*
 * Runs a timed multiple-choice quiz from one scene object, which the button scripts find by the
 * name "Camera". Start calls showMenu, which looks up and hides the panels. beginquiz switches to
 * the question panel, loads and shuffles a question file into quests, and calls checkAnswer once
 * to show the first question. Each answer button then calls checkAnswer with its label text, which
 * grades the previous question and shows the next one, while Update counts timeLeft down from 90.
 * When time or questions run out, showResult shows the score and may offer a high-score entry,
 * which saveScore stores in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading;

public class cam_script : MonoBehaviour {
	public GameObject img;
    /// <summary>
    /// Index of the next question to show; once checkAnswer has run it is one past the question on
    /// screen, which is why grading reads quests[question_num - 1].
    /// </summary>
    public int question_num = 0;
    public int question_count = 0;
    public int right_answers = 0;
    public GameObject bg;

    public GameObject menu;
    public GameObject back;


    public GameObject sv;
    public GameObject time;
    public GameObject minusTime;
    public GameObject lright;
    public GameObject right_answer;
	public GameObject bplayername;
	public GameObject bsubmit;
	public GameObject highscore;
	public GameObject container1;
	public GameObject container2;
	public GameObject container3;
	public GameObject sound_on;
	public GameObject sound_off;
    public bool isFinished = false;
    public bool isStopTimer = false;
	public bool isQuiz1 = false;
	public bool isQuiz2 = false;
	public bool isQuiz3 = false;
	public bool isQuiz4 = false;
	public bool isQuiz5 = false;
	public bool isQuiz0 = false;
    public int score1;
	public string playername;
	public float timeLeft;
    public bool isMainMenu = true;

    public struct Question
    {
        public string q;
        public string a1;
        public string a2;
        public string a3;
        public string a4;
        /// <summary>
        /// 1-based position, 1 to 4, of the correct answer among a1 to a4, set by loadQuiz after
        /// shuffling.
        /// </summary>
        public int right;
        public Question(string q, string a1, string a2, string a3, string a4, int right)
        {
            this.q = q;
            this.a1 = a1;
            this.a2 = a2;
            this.a3 = a3;
            this.a4 = a4;
            this.right = right;
        }
    };
    public List<Question> quests = new List<Question>();
	
	
	/// <summary>
	/// Grades the question on screen, then either ends the quiz or shows the next question, and
	/// advances question_num in both cases. The first call from beginquiz passes no word while
	/// question_num is 0, so nothing is graded and question 0 is shown. Example: with question_num
	/// 3, quests[2] is graded, quests[3] is shown and question_num becomes 4.
	/// </summary>
	public void checkAnswer(string word = "xxx")
    {
       
		var label_right = GameObject.Find("lright");
        if (this.question_num > 0)
        {
            int right = this.quests[this.question_num - 1].right;
            string right_text = (right == 1 ? this.quests[this.question_num - 1].a1 : (right == 2 ? this.quests[this.question_num - 1].a2 : (right == 3 ? this.quests[this.question_num - 1].a3 : (right == 4 ? this.quests[this.question_num - 1].a4 : "zzz"))));
            
            // Grading compares text rather than button position, so any button whose label equals
            // the correct option counts as right.
            if (right_text == word)
            {
                this.right_answers++;

				var a_ok = GameObject.Find("a_ok");
				a_ok.audio.Play();
            }
            else
            {
                // A wrong answer costs 5 seconds; if that takes timeLeft to 0 or below, the check
                // below ends the quiz at once.
                this.timeLeft -= 5f;

				var a_err = GameObject.Find("a_err");
				a_err.audio.Play();
            }

        }
        // With 10 questions, the call made while question_num is 10 grades quests[9] and then ends
        // the quiz.
        if (this.timeLeft <= 0 || this.question_num >= this.question_count)
        {
            this.isFinished = true;
			this.isStopTimer = true;
            this.showResult();
        }
        else
        {
			var t_question = GameObject.Find("q_text").GetComponent<UILabel>();
			var t_btn1 = GameObject.Find("l1").GetComponent<UILabel>();
			var t_btn2 = GameObject.Find("l2").GetComponent<UILabel>();
			var t_btn3 = GameObject.Find("l3").GetComponent<UILabel>();
			var t_btn4 = GameObject.Find("l4").GetComponent<UILabel>();

            t_question.text = this.quests[this.question_num].q + "\r\n";
            t_btn1.text = this.quests[this.question_num].a1;
            t_btn2.text = this.quests[this.question_num].a2;
            t_btn3.text = this.quests[this.question_num].a3;
            t_btn4.text = this.quests[this.question_num].a4;

			label_right.GetComponent<UILabel>().text = "" + this.right_answers + "";
        }
        this.question_num++;
    }

	

	/// <summary>
	/// Does nothing unless isFinished is set. Update calls this on every frame once timeLeft is 0
	/// or less, so these panel changes repeat frame after frame.
	/// </summary>
	public void showResult()
	{
		

		if (this.isFinished == true)
	   {
		   container1.SetActive(false);
		   back.SetActive(false);
		   time.SetActive(false);
		   right_answer.SetActive (false);

		   container2.SetActive(true);

		   var label_score = GameObject.Find("q_text");
		   var texts = new lang();
		   label_score.GetComponent<UILabel>().text = texts.you_scored + this.right_answers + texts.points;
		   // The name entry appears when neither key is stored and at least one answer was right,
		   // or when the count beats the stored "highcore" value; a tie keeps it hidden. With 7
		   // stored, a score of 8 shows the entry and a score of 7 does not.
		   if (!PlayerPrefs.HasKey("highcore") && !PlayerPrefs.HasKey("playername") && this.right_answers > 0)
		   {
			   container3.SetActive(true);
		   }
		   else if (PlayerPrefs.HasKey("highcore") && PlayerPrefs.HasKey("playername"))
		   {
			int highscore = PlayerPrefs.GetInt ("highcore");
			 if (highscore >= this.right_answers)
			 {
				container3.SetActive (false);
			 }
			 else
			 {
				container3.SetActive (true);
			 }
		   }
	   }
       
	}
    

	void Start()
    {

       this.showMenu();

    }

	public void showMenu()
	{

		this.question_count = this.quests.Count;

		// GameObject.Find only returns active objects, so each panel is looked up here before it
		// is deactivated below, and the fields keep the references for later toggling.
		this.menu = GameObject.Find("menu");
		sv = GameObject.Find("sv");
		back = GameObject.Find("back");
		container1 = GameObject.Find("container1");
		container2 = GameObject.Find("container2");
		container3 = GameObject.Find("container3");
		highscore = GameObject.Find ("highscore");
		time = GameObject.Find ("time");
		right_answer = GameObject.Find ("right_answer");
		sound_on = GameObject.Find ("sound_on");
		sound_off = GameObject.Find ("sound_off");

		
		back.SetActive (false);
		
		container1.SetActive(false);
		container2.SetActive(false);
		container3.SetActive(false);
		sv.SetActive(false);
		highscore.SetActive (false);

		if (AudioListener.volume == 1) 
		{
			sound_on.SetActive (true);
			sound_off.SetActive (false);
		}
		else
		{
			sound_on.SetActive (false);
			sound_off.SetActive (true);
		}

		// Each quiz starts with 90 seconds.
		this.timeLeft = 90f;
		this.menu.animation.Play ();
       
	}

    void Update()
    {
        startCountdown();


        if (this.timeLeft <= 0)
        {

            this.showResult();
            this.isStopTimer = true;
            this.isFinished = true;
        }
        
		if (AudioListener.volume == 1) 
		{
			sound_on.SetActive (true);
			sound_off.SetActive (false);
		}
		else
		{
			sound_on.SetActive (false);
			sound_off.SetActive (true);
		}



        // Escape quits from the main menu; anywhere else it reloads the "1q4w" scene, which
        // rebuilds this state through Start.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (isMainMenu == true)
            {
                Application.Quit();
            }
            else
            {
                Application.LoadLevel("1q4w");
            }
        }
    }
    
	/// <summary>
	/// Loads a prefab from Resources, gives its UIAtlas to the q_sprite sprite and shows the sprite
	/// named "1" from that atlas.
	/// </summary>
	public void changeAtlas(string path)
	{
		UISprite ui_s = GameObject.Find("q_sprite").GetComponent<UISprite>();
		GameObject new_sprite = Resources.Load(path) as GameObject;

		ui_s.atlas = new_sprite.GetComponent<UIAtlas>();
		ui_s.enabled = true;
		ui_s.transform.localScale = new Vector3(0,0,0);
		ui_s.spriteName = "1";
		ui_s.MakePixelPerfect();
	}

	private static System.Random rng = new System.Random();

	/// <summary>
	/// Swaps each position with a random index drawn from the whole array, using the shared static
	/// rng; loadQuiz uses it to permute the answer positions 1 to 4.
	/// </summary>
	private static void Shuffle<T>(T[] array)
	{
		for (var i = 0; i < array.Length; i++)
		{
			var rnd = rng.Next(array.Length);
			Swap(ref array[i], ref array[rnd]);
		}
	}

	private static void Swap<T>(ref T first, ref T second)
	{
		var temp = first;
		first = second;
		second = temp;
	}
	/// <summary>
	/// Appends questions from a text resource that holds one question per line as
	/// question|correct|other|other|other, with an optional sixth field that is ignored. Lines with
	/// fewer than 5 or more than 6 fields, blank ones included, are skipped. Example: for Q|A|B|C|D
	/// with rndList shuffled to [3,1,4,2], a1 to a4 become C, A, D and B, and right is 2.
	/// </summary>
	public void loadQuiz(string path)
    {
        TextAsset myTextFile = Resources.Load<TextAsset>(path);
        string[] data = myTextFile.text.Split('\n');

        System.Random rnd = new System.Random();
        // Ordering by a fresh random key for each line gives a new question order on every load.
        data = data.OrderBy(line => rnd.Next()).ToArray();

        for (var x = 0; x < data.Length; x++)
        {
            string[] d = data[x].Split('|');

            if (d.Length > 4 && d.Length < 7)
            {
                string q = d[0];           
                int right = 1;
                int[] rndList = Enumerable.Range(1, 4).ToArray();                
                string eright = d[1];

                Shuffle<int>(rndList);

                for (var xx = 0; xx < 4; xx++)
                {
                    // If another field has the same text as the correct answer, the last matching
                    // position wins.
                    if (eright == d[rndList[xx]])
                    {                       
                        right = xx + 1;
                        
                        Thread.Sleep(10);
                        Debug.Log(right);
                    }
                }

                
                string a1 = d[rndList[0]];
                string a2 = d[rndList[1]];
                string a3 = d[rndList[2]];
                string a4 = d[rndList[3]];

                Question qq = new Question(q, a1, a2, a3, a4, right);

				this.quests.Add(qq);
            }

        }
		// quests is only appended to here; restart_quiz clears it before calling beginquiz.
		this.question_count = this.quests.Count;

    }
	
	/// <summary>
	/// Clearing isMainMenu makes Escape reload the scene instead of quitting.
	/// </summary>
	public void showQuestion()
	{
        this.menu.SetActive(false);
        container1.SetActive(true);
        container2.SetActive(false);
        container3.SetActive(false);
        sv.SetActive(true);
        back.SetActive(true);
        this.isMainMenu = false;
	}

	/// <summary>
	/// lscore1 is rewritten only when both keys exist; otherwise it keeps its current text.
	/// </summary>
	public void showScore()
	{
        this.isMainMenu = false;
        this.menu.SetActive(false);
        container1.SetActive(false);
        container2.SetActive(false);
        container3.SetActive(false);
        sv.SetActive(false);
        back.SetActive(true);
		highscore.SetActive (true);
		this.isFinished = false;

		var bg = GameObject.Find ("bg");
        bg.GetComponent<UI2DSprite>().sprite2D = Resources.Load("images/back2", typeof(Sprite)) as Sprite;


		var t_scores = GameObject.Find("lscore1").GetComponent<UILabel>();

		if (PlayerPrefs.HasKey("highcore") && PlayerPrefs.HasKey("playername"))
		{
			score1 = PlayerPrefs.GetInt ("highcore");
			playername = PlayerPrefs.GetString ("playername");

			t_scores.text = playername + " earned " + score1;
		}




	}

	/// <summary>
	/// loadQuiz must fill quests before checkAnswer reads quests[0]. isQuiz0 is set last, so the
	/// countdown starts on the next Update.
	/// </summary>
	public void beginquiz(string path, string num)
	{
		this.showQuestion();
		var bg = GameObject.Find ("bg");        
		bg.GetComponent<UI2DSprite>().sprite2D = Resources.Load("images/back2", typeof(Sprite)) as Sprite;
		loadQuiz (path);
		this.checkAnswer ();
		this.isQuiz0 = true;

	}

	public void startCountdown()
    {
		// Time.deltaTime keeps the countdown in seconds at any frame rate; the label truncates the
		// value, so 12.7 shows as 12.
		if (this.isQuiz0 == true && this.isStopTimer == false) {
		this.timeLeft -= Time.deltaTime;
		var t_time = GameObject.Find("ltime").GetComponent<UILabel>();
		t_time.text = "" + (int)this.timeLeft + "";
		}
	    
    }
	/// <summary>
	/// Overwrites both keys without comparing against the stored score; that comparison happens in
	/// showResult, which decides whether the entry panel appears.
	/// </summary>
	public void saveScore()
	{
		var t_player = GameObject.Find("lplayername").GetComponent<UILabel>();

		this.isFinished = false;
		PlayerPrefs.SetInt ("highcore", this.right_answers);
		PlayerPrefs.SetString ("playername", t_player.text);
		showScore ();
	}
}
