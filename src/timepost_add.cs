/*
 * Holds the app identity fields that timepost reads. On Awake it creates a "timepost" object
 * carrying the timepost component if none exists yet.
 */
using UnityEngine;

public class timepost_add : MonoBehaviour
{
    public Markets _market;
    public string _name = "App Name";
    public string _bundle = "com.test.test";
    public string _developer = "WEB";
    public string _productID = "ID apps in new system";


    void Awake()
    {
        if (GameObject.Find("timepost") == null)
        {
            new GameObject("timepost").AddComponent<timepost>();
        }
    }
}
