/*
 * Pauses and resumes play by setting Time.timeScale to 0 or 1, muting the theme and disabling the
 * _gamecontroll component on the same object; it also offers retry and quit.
 */
using UnityEngine;

public class _pause : MonoBehaviour {
	public GameObject _pausehud; //Pausehud
	public void _pause_game(){
		Time.timeScale = 0;
		GetComponent<music_control>()._theme.mute=true;
		GetComponent<_gamecontroll>().enabled=false;
		_pausehud.SetActive(true);
	}
	public void _resume(){
		Time.timeScale = 1;
		GetComponent<music_control>()._theme.mute=false;
		GetComponent<_gamecontroll>().enabled=true;
		_pausehud.SetActive(false);
	}
	public void _retrygame(){
		GetComponent<music_control>()._theme.mute=false;
		GetComponent<music_control>()._theme.Play();
		Time.timeScale = 1;
		GetComponent<_gamecontroll>().enabled=true;
		_pausehud.SetActive(false);
		// This is called last, after timeScale and the controller's enabled flag are restored, so
		// the restarted game does not start frozen.
		GetComponent<_gamecontroll>()._retrygame();
	}
	public void _exitgame(){
		Application.Quit();
	}
}
