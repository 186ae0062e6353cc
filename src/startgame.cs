/*
 * Starts play from the menu: it enables the menu's Animator, waits one second, hides the menu's
 * parent and calls startgame on the _gamecontroll of "_Game".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class startgame : MonoBehaviour {

	public GameObject _startmenu;
	public void playgame(){
		_startmenu.GetComponent<Animator>().enabled=true;
		StartCoroutine(disablemenu());
	}
	IEnumerator disablemenu(){
		// The one-second wait lets the menu animation play before the menu is hidden.
		yield return new WaitForSeconds(1);
		_startmenu.transform.parent.gameObject.SetActive(false);
		GameObject _padre=GameObject.Find("_Game");
		_padre.GetComponent<_gamecontroll>().startgame();
	}
}
