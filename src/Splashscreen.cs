/*
 * Waits delayTime seconds in a coroutine, then loads the scene one build index after the current
 * one.
 */
using UnityEngine;
using System.Collections;

public class Splashscreen : MonoBehaviour {
	public int delayTime;
	

	void Start () {
		StartCoroutine(loadNextScene());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator loadNextScene()
	{
		yield return new WaitForSeconds(delayTime);
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
