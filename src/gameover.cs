/*
 * At game over, compares the current _gamecontroll score with the "bestscore" saved in
 * PlayerPrefs. When there is no saved value, or the score ties or beats it, the score is saved and
 * the new-best banner slides in. The score and the best are then written into the HUD texts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class gameover : MonoBehaviour {
	public Image _newbestscore;
	public void _g_over(){
		_newbestscore.gameObject.SetActive(false);
		_stage_design _st=GameObject.Find("_Game").GetComponent<_stage_design>();
		int _bs=_st.gameObject.GetComponent<_gamecontroll>()._score;
		if(PlayerPrefs.HasKey("bestscore")){
			// An equal score falls into the else branch, so a tie also counts as a new best.
			if(_bs < PlayerPrefs.GetInt("bestscore")){
				_bs=PlayerPrefs.GetInt("bestscore");
			}else{
				PlayerPrefs.SetInt("bestscore",_bs);
				StartCoroutine(_move_nbs());
			}
		}else{
			PlayerPrefs.SetInt("bestscore",_bs);
			StartCoroutine(_move_nbs());
		}
		_st._HUD[0].text=_st.gameObject.GetComponent<_gamecontroll>()._score.ToString();
		_st._HUD[1].text=_bs.ToString();
		_st._HUD[2].text=_bs.ToString();
	}
	IEnumerator _move_nbs(){
		_newbestscore.gameObject.SetActive(true);
		// The banner moves 20 units right each frame until its local x reaches -477.
		while(_newbestscore.rectTransform.localPosition.x<-477f){
			yield return null;
			_newbestscore.rectTransform.position=new Vector3(_newbestscore.rectTransform.position.x+20,_newbestscore.rectTransform.position.y,0);
		}
	}
}
