/*
 * Stores sceneName in PlayerScript.loadingname, then loads the scene named Loading.
 */
using UnityEngine;

public class StartButtom : MonoBehaviour {
    public string sceneName;
	// Use this for initialization
	void Start () {
	}
	
	public void OnStartButtom () {
        PlayerScript.GetInstance().loadingname = sceneName;
        Application.LoadLevel("Loading");
    }
}
