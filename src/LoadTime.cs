using UnityEngine;
using System.Collections;

public class LoadTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine("Load");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator Load()
    {

        // Waits 0.1 seconds, then replaces the current scene with "Scene".
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Scene");

    }
}
