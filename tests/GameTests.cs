using System.Collections.Specialized;
using System.Web;
using UnityEngine;
using Xunit;

/// <summary>Each test starts scene "1q4w" as the host does, with PlayerPrefs cleared, and steps frames by hand.</summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Each test gets a fresh writer, so output assertions see only lines written since this
        // test started.
        Console.SetOut(output);
        // Prefs are cleared before Host.Start, so the scene's Start methods find no saved record.
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    static cam_script Cam => GameObject.Find("Camera").GetComponent<cam_script>();
    static bool Shown(string name) => GameObject.Find(name) != null;
    static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;
    static string Resource(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path);
    /// <summary>
    /// This is true when some line of the file begins with the shown question and a "|". For
    /// example, q_text "five" matches the line "five|a|b|c|d".
    /// </summary>
    static bool FromFile(string file) => File.ReadAllLines(Resource(file)).Any(l => l.StartsWith(Text("q_text").TrimEnd() + "|"));

    static void Click(string name)
    {
        Host.Do("click " + name);
        // The zero-second frame runs Start for newly shown behaviours, then Update and any pending
        // LoadLevel, before the test asserts.
        Engine.Frame(0);
    }

    // Answers the running quiz to its end, the first `right` questions rightly and the rest wrongly.
    static void Answer(int right)
    {
        // The loop stops once the quiz hides container1.
        for (var i = 0; Shown("container1"); i++)
        {
            var slot = Cam.quests[Cam.question_num - 1].right;
            // slot % 4 + 1 picks the next button, wrapping 4 to 1, so it is never the right one:
            // right 3 gives answer4, and right 4 gives answer1.
            Click("answer" + (i < right ? slot : slot % 4 + 1));
        }
    }

    // Steps frames until found gives something.
    static T Until<T>(Func<T> found) where T : class
    {
        // This allows up to 500 tries with a 10 ms sleep each, giving a pending web request time
        // to finish, since a coroutine waiting on WWW does not step until isDone.
        for (var i = 0; i < 500; i++, Thread.Sleep(10), Engine.Frame(0))
            if (found() is T t) return t;
        throw new TimeoutException();
    }

    /// <summary>
    /// Each captured body is parsed as form fields, and this returns the first one whose uid and
    /// time both match.
    /// </summary>
    static NameValueCollection Report(string uid, string time) =>
        Feedback.posts.Select(HttpUtility.ParseQueryString).FirstOrDefault(f => f["uid"] == uid && f["time"] == time);

    [Fact]
    public void MenuOpens()
    {
        foreach (var hidden in new[] { "container1", "container2", "container3", "sv", "highscore", "back", "sound_off" })
            Assert.False(Shown(hidden), hidden);
        Assert.True(Shown("startquiz") && Shown("sound_on"));
        Assert.Equal(90f, Cam.timeLeft);
        Assert.Contains("animation: menu", output.ToString());
    }

    [Fact]
    public void EachStartButtonLoadsItsQuiz()
    {
        foreach (var n in new[] { "", "1", "2", "3", "4", "5" })
        {
            // The scene restarts for each button, because a click leaves the menu behind.
            Host.Start();
            Click("startquiz" + n);
            Assert.True(FromFile($"quiz{n}/quiz{n}.txt"), n);
            Assert.All(new[] { "l1", "l2", "l3", "l4" }, l => Assert.NotEmpty(Text(l)));
        }
    }

    [Fact]
    public void RightAnswerCountsAndWrongCostsFiveSeconds()
    {
        Click("startquiz");
        var first = Text("q_text");
        Click("answer" + Cam.quests[0].right);
        Assert.Equal("1", Text("lright"));
        Assert.Contains("sound: a_ok", output.ToString());
        Assert.NotEqual(first, Text("q_text"));
        var before = Cam.timeLeft;
        Click("answer" + (Cam.quests[1].right % 4 + 1));
        Assert.Equal(before - 5, Cam.timeLeft);
        Assert.Equal("1", Text("lright"));
        Assert.Contains("sound: a_err", output.ToString());
    }

    [Fact]
    public void ClockCountsDownAndEndsTheQuiz()
    {
        Click("startquiz");
        // One one-second frame brings the label from 90 to 89. The ninety that follow run the
        // clock past zero.
        Engine.Frame(1);
        Assert.Equal("89", Text("ltime"));
        for (var i = 0; i < 90; i++) Engine.Frame(1);
        Assert.Equal("You scored 0 points!", Text("q_text"));
        Assert.False(Shown("container1") || Shown("time"));
        Assert.True(Shown("restart_quiz"));
        Assert.False(Shown("container3"));
    }

    [Fact]
    public void SaveFormOnlyForANewRecord()
    {
        Click("startquiz");
        Answer(2);
        Assert.Equal("You scored 2 points!", Text("q_text"));
        Assert.True(Shown("container3"));
        // With the stored record set to 2, a score of 2 is not a new record, but 3 is.
        PlayerPrefs.SetInt("highcore", 2);
        PlayerPrefs.SetString("playername", "Ann");
        Click("restart_quiz");
        Answer(2);
        Assert.False(Shown("container3"));
        Click("restart_quiz");
        Answer(3);
        Assert.True(Shown("container3"));
    }

    [Fact]
    public void SubmitStoresScoreAndName()
    {
        Click("startquiz");
        Answer(3);
        // "type" writes the label's text directly, as an input field would.
        Host.Do("type lplayername Ann Lee");
        Click("submitscore");
        Assert.Equal("Ann Lee earned 3", Text("lscore1"));
        Assert.Equal(3, PlayerPrefs.GetInt("highcore"));
    }

    [Fact]
    public void ShowScoreShowsTheRecord()
    {
        PlayerPrefs.SetInt("highcore", 4);
        PlayerPrefs.SetString("playername", "Bo");
        Click("showscore");
        Assert.Equal("Bo earned 4", Text("lscore1"));
        Assert.Equal("back2", GameObject.Find("bg").GetComponent<UI2DSprite>().sprite2D.name);
        Assert.False(Shown("menu"));
    }

    [Fact]
    public void ClearScoreDeletesEveryValue()
    {
        PlayerPrefs.SetInt("highcore", 4);
        PlayerPrefs.SetString("playername", "Bo");
        Click("showscore");
        Click("clearscore");
        Assert.Equal("", Text("lscore1"));
        Assert.False(PlayerPrefs.HasKey("highcore") || PlayerPrefs.HasKey("playername") || PlayerPrefs.HasKey("uid"));
    }

    [Fact]
    public void RestartRunsTheFirstQuizFromZero()
    {
        Click("startquiz1");
        Answer(4);
        Click("restart_quiz");
        Assert.True(FromFile("quiz/quiz.txt"));
        Assert.Equal("0", Text("lright"));
        Assert.Equal(90f, Cam.timeLeft);
        Assert.Equal(4, Cam.question_count);
    }

    [Fact]
    public void SoundToggles()
    {
        Click("sound");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("sound_off") && !Shown("sound_on"));
        Click("sound");
        Assert.True(Shown("sound_on") && !Shown("sound_off"));
    }

    [Fact]
    public void BackAndReplayReloadTheMenuKeepingOneReporter()
    {
        // Single asserts there is exactly one reporter at the start. The last assert requires that
        // same instance after two reloads, neither replaced nor duplicated.
        var reporter = GameObject.FindObjectsOfType<timepost>().Single();
        Click("showscore");
        Click("back");
        Assert.True(Shown("startquiz") && !Shown("highscore"));
        Click("startquiz");
        Answer(0);
        Click("b_replay");
        Assert.True(Shown("startquiz") && !Shown("container2"));
        Assert.Same(reporter, GameObject.FindObjectsOfType<timepost>().Single());
    }

    [Fact]
    public void ExitQuitsAndEscapeQuitsOnlyOnTheMenu()
    {
        Click("b_exit");
        Assert.True(Engine.quit);
        Host.Start();
        Click("startquiz");
        // The keys that Do returns are passed to this frame, so Input.GetKey sees Escape only
        // during it. The first press, during the quiz, returns to the menu, and the second press,
        // on the menu, quits.
        Engine.Frame(0, Host.Do("key Escape"));
        Assert.False(Engine.quit);
        Assert.True(Shown("startquiz") && !Shown("sv"));
        Engine.Frame(0, Host.Do("key Escape"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ReportsPlayTimeFromOneReporter()
    {
        var uid = PlayerPrefs.GetString("uid");
        // The test waits for a report carrying this run's uid and time "5", then checks its fixed
        // fields.
        var first = Until(() => Report(uid, "5"));
        Assert.Equal(new[] { "com.test.test", "App Name", "Google_Play_BANNER", "WEB", "ID apps in new system" },
            new[] { "bundle", "name", "market", "developer", "product_id" }.Select(k => first[k]));
        Until(() => output.ToString().Contains("CALLBACK: ok") ? first : null);
        Application.LoadLevel("1q4w");
        // After the reload, eleven one-second frames must still leave one reporter, and it must go
        // on to report time "10".
        for (var i = 0; i < 11; i++) Engine.Frame(1);
        Assert.Single(GameObject.FindObjectsOfType<timepost>());
        Until(() => Report(uid, "10"));
    }

    [Fact]
    public void ChangeAtlasShowsSpriteOneOfThePrefab()
    {
        // The prefab file lists one component type per line. The loader takes its object out of
        // the scene, so Shown("test_atlas") stays false.
        File.WriteAllText(Resource("test_atlas.prefab"), "UIAtlas\n");
        Click("startquiz");
        Host.Do("send Camera changeAtlas test_atlas");
        var sprite = GameObject.Find("q_sprite").GetComponent<UISprite>();
        Assert.True(sprite.enabled);
        Assert.Equal("test_atlas", sprite.atlas.name);
        Assert.Equal("1", sprite.spriteName);
        // The NGUI stub's MakePixelPerfect sets the scale to 1, so a nonzero scale shows it was
        // called.
        Assert.NotEqual(0, sprite.transform.localScale.x);
        Assert.False(Shown("test_atlas"));
    }

    [Fact]
    public void QuizFileSkipsBadLinesAndMarksFieldOne()
    {
        // The lines have four, five, six and seven fields, then a blank line. Only the five- and
        // six-field lines are expected to become questions.
        File.WriteAllText(Resource("test_quiz.txt"), "four|a|b|c\nfive|a|b|c|d\nsix|a|b|c|d|e\nseven|a|b|c|d|e|f\n\n");
        Cam.loadQuiz("test_quiz");
        Assert.Equal(new[] { "five", "six" }, Cam.quests.Select(q => q.q).OrderBy(q => q));
        // Wherever the answers are placed, right must name the slot that holds "a", the first
        // answer in the file.
        Assert.All(Cam.quests, q => Assert.Equal("a", new[] { q.a1, q.a2, q.a3, q.a4 }[q.right - 1]));
    }
}
