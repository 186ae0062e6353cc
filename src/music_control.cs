/*
 * Holds the music and effects on/off flags in _music_fx[0] and [1]. Toggling a flag swaps the
 * sprites on that flag's two buttons, and every sound started through _play is gated by the flags.
 * Music is muted through the volume, so the theme keeps playing silently.
 */
using UnityEngine;
using UnityEngine.UI;
public class music_control : MonoBehaviour {

	[HideInInspector]
	public bool[] _music_fx={true,true};
	public AudioSource _theme;
	[HideInInspector]
	public Sprite[] _textbuttons;
	[HideInInspector]
	public Button[] _bt=new Button[4];
	/// <summary>
	/// The volume restored when music is switched back on, read from the theme in Awake.
	/// </summary>
	private float _vol_default=1.0f;
	void Awake () {
		_vol_default=_theme.volume;
	}
	public void _music_change(){
		if(_music_fx[0]){
			_music_fx[0]=false;
			_bt[0].GetComponent<Image>().sprite=_textbuttons[0];
			_bt[1].GetComponent<Image>().sprite=_textbuttons[0];
			_theme.volume=0;
		}else{
			_music_fx[0]=true;
			_theme.volume=_vol_default;
			_bt[0].GetComponent<Image>().sprite=_textbuttons[1];
			_bt[1].GetComponent<Image>().sprite=_textbuttons[1];
		}
	}
	public void _fx_change(){
		if(_music_fx[1]){
			_music_fx[1]=false;
			_bt[2].GetComponent<Image>().sprite=_textbuttons[2];
			_bt[3].GetComponent<Image>().sprite=_textbuttons[2];
		}else{
			_music_fx[1]=true;
			_bt[2].GetComponent<Image>().sprite=_textbuttons[3];
			_bt[3].GetComponent<Image>().sprite=_textbuttons[3];
		}
	}
	/// <summary>
	/// A _typ of 0 checks the music flag; any other value checks the effects flag.
	/// </summary>
	public void _play(AudioSource _sound,int _typ=0){
		if(_typ==0){
			if(_music_fx[0]){
				_sound.Play();
			}
		}else{
			if(_music_fx[1]){
				_sound.Play();
			}
		}
	}
	/// <summary>
	/// Restarts the theme only when music is on.
	/// </summary>
	public void _resetmusic(){
		if(_music_fx[0]){
			_theme.Play();
		}
	}
}
