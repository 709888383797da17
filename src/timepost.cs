/*
 * Reports play time to a remote feedback endpoint. Start copies the app identity from the
 * timepost_add object, loads or creates a random uid kept in PlayerPrefs, keeps its object across
 * scene loads and posts an initial 5 seconds. Update then posts 10 more seconds each time its own
 * timer passes 10 seconds. Each post is a coroutine that sends one form and only logs the response
 * or the error.
 */
using UnityEngine;
using System.Collections;

public class timepost : MonoBehaviour
{
    float _time = 0;
    string _uid;
    string _bundle;
    string _market;
    string _developer;
    string _name;
    string _productID;

    IEnumerator go(int sec)
    {
        string url = "http://feedback.example/feedback/newtap.php";
        WWWForm form = new WWWForm();
        form.AddField("bundle", _bundle);
        form.AddField("name", _name);
        form.AddField("market", _market);
        form.AddField("developer", _developer);
        form.AddField("time", sec);
        form.AddField("uid", _uid);
        form.AddField("product_id", _productID);
        WWW www = new WWW(url, form);
        yield return www;
        if (www.error == null)
        {
            Debug.Log("CALLBACK: " + www.data);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    } // end go

    // Use this for initialization
    void Start()
    {
        timepost_add tp_add = GameObject.Find("timepost_add").GetComponent<timepost_add>();
        _market = tp_add._market.ToString();
        _bundle = tp_add._bundle;
        _developer = tp_add._developer;
        _name = tp_add._name;
        _productID = tp_add._productID;

        Debug.Log("market is: '" + _market + "'");

        if (!PlayerPrefs.HasKey("uid"))
        {
            Debug.Log("NEW UID");
            // The uid is an underscore followed by an eight-digit number from 10000000 to
            // 99999998, because the int overload of Random.Range excludes its upper bound.
            string u = "_" + Random.Range(10000000, 99999999);
            PlayerPrefs.SetString("uid", u);
            _uid = u;
        }
        else
        {
            Debug.Log("GET UID");
            _uid = PlayerPrefs.GetString("uid");
        }
        Debug.Log("UID '" + _uid + "'");

        DontDestroyOnLoad(gameObject);
        Debug.Log("strat timer!!! and 5 sek add");
        StartCoroutine(go(5)); // first add time: post = 5
    } // end strat

    void Update()
    {
        _time += Time.deltaTime;
        int seconds = 10;

        // Posts go out only while _market is non-empty, but _time keeps accumulating either way.
        if (_market != string.Empty)
        {
            if (_time > seconds)
            {
                // Resetting to zero instead of subtracting drops any overshoot past 10 seconds, so
                // each post reports exactly 10.
                _time = 0.0f;
                Debug.Log(seconds + " sec");

                StartCoroutine(go(seconds));
            }
        }
    }

}
