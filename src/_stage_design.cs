/*
 * Builds and restyles the playfield for the level style at _style_selected: gem columns separated
 * by vertical lines, the row of attempt icons in the HUD, the camera background and the ping-pong
 * background colours. updatestyle(true) tears everything down and rebuilds it, while
 * updatestyle(false) only recolours the existing lines and gems. Results are written into the
 * _gems, _g_lines and _attempts lists of the _gamecontroll component on the same object, so that
 * component must be present. _style_selected must be a valid index into _styles_stage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _stage_design : MonoBehaviour {
	/// <summary>
	/// Level styles, indexed by _style_selected; with the default of 1 this list needs at least two
	/// entries.
	/// </summary>
	public List<_custom_design> _styles_stage;
	[HideInInspector]
	public List<GameObject> _lines = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> _gems = new List<GameObject>();
	/// <summary>
	/// Number of gem columns; it is also the length of every row array built in creategems.
	/// </summary>
	[Range(2,10)]
	public int _total_cells;
	/// <summary>
	/// Column width in world units, used both for line spacing and for gem size.
	/// </summary>
	[Range(2,10)]
	public int _width_cells;
	/// <summary>
	/// Number of attempt icons that change_hud builds.
	/// </summary>
	[Range(1,5)]
	public int _attempts=3;
	public enum _penalize{No_Penalize,Remove_Score,Remove_Chain,Remove_Attempts,Remove_Attempts_and_Chain,Remove_Score_and_Chain};
	public _penalize _penalize_no_touch_gem;
	public enum _speedcontrol {Normal_Speed,Add_Speed_Time};
	public _speedcontrol _speed_control;
	public int _style_selected=1;
	/// <summary>
	/// Gem scale set by _sizegems; gems in a column are spaced twice this value apart.
	/// </summary>
	[HideInInspector]
	public float _size;

	[HideInInspector]
	public _background_color _backpingpong;

	[HideInInspector]
	public Text[] _HUD;
	public _chains[] _chains_combo;
	/// <summary>
	/// Rebuilds the attempt icons from the template object named "_attemp_icon". All earlier clones
	/// are destroyed, then the template is cloned _attempts-1 times, so there is one icon per
	/// attempt.
	/// </summary>
	void change_hud(){
		for(int o=0;o<this.GetComponent<_gamecontroll>()._attempts.Count;o++){
			// The template is kept so it can be cloned again on the next rebuild.
			if(this.GetComponent<_gamecontroll>()._attempts[o]!=null&&this.GetComponent<_gamecontroll>()._attempts[o].name!="_attemp_icon"){
				
				DestroyImmediate(this.GetComponent<_gamecontroll>()._attempts[o]);
			}
		}
		this.GetComponent<_gamecontroll>()._attempts.Clear();
		Image _attp=null,_inicial=GameObject.Find("_attemp_icon").GetComponent<Image>();
		this.GetComponent<_gamecontroll>()._attempts.Add(_inicial.gameObject);
		// Icon size is the parent's width minus 40, divided by the attempt count. For example, a
		// width of 340 with 3 attempts gives 300/3 = 100.
		float _total=_inicial.transform.parent.GetComponent<Image>().rectTransform.sizeDelta.x;
		_total=_total-40;
		int _cells=_attempts;
		// Dividing by at least three caps each icon at a third of the usable width.
		if(_cells<3){
			_cells=3;
		}
		float _siz=_total/_cells;
		float _posx=_inicial.rectTransform.anchoredPosition.x;
		// The loop starts at 1 because the template itself stands for the first attempt.
		for(int i=1;i<_attempts;i++){
			_attp=Instantiate(_inicial);
			_attp.transform.parent=_inicial.gameObject.transform.parent;
			_attp.rectTransform.position=_inicial.rectTransform.position;
			_attp.rectTransform.localScale=_inicial.rectTransform.localScale;
			_attp.rectTransform.sizeDelta=new Vector2(_siz,_siz);
			// Icons step by two thirds of their size, so with _siz 100 clone i sits at _posx +
			// 66.7*i.
			float _position_x=_siz/1.5f;
			_position_x=_position_x*i;
			_position_x=_posx+_position_x;
			_attp.rectTransform.anchoredPosition=new Vector2(_position_x,_inicial.rectTransform.anchoredPosition.y);
			_attp.name="_attemp_icon_clone";
			this.GetComponent<_gamecontroll>()._attempts.Add(_attp.gameObject);
		}
		_inicial.rectTransform.sizeDelta=new Vector2(_siz,_siz);
	}
	/// <summary>
	/// Pass true to rebuild the whole stage and HUD. Pass false to recolour only the objects that
	/// already exist.
	/// </summary>
	public void updatestyle(bool _editor=false){
		if(_editor==true){
			_sizegems();
			createstage();
			change_hud();
			this.GetComponent<_gamecontroll>()._change_hud_color(_style_selected);
			Camera.main.backgroundColor=_styles_stage[_style_selected]._background_color;
			update_background_ping_pong();
		}else{	
			color_lines();
			update_gems();
			update_background_ping_pong();
		}
	}
	/// <summary>
	/// Gives the style's ping-pong colours to the background and shows it, or hides that object when
	/// the style has none.
	/// </summary>
	void update_background_ping_pong(){
		if(_styles_stage[_style_selected]._Background_color_pingpong.Length>0){
			_backpingpong._color_list=_styles_stage[_style_selected]._Background_color_pingpong;
			_backpingpong.gameObject.SetActive(true);
		}else{
			_backpingpong.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Only objects tagged "_gem" get the good sprite. Every other entry gets a fresh random bad
	/// sprite.
	/// </summary>
	void update_gems(){
		List<Transform> _gem_array=this.GetComponent<_gamecontroll>()._gems;
		for(int i=0;i<_gem_array.Count;i++){
			if(_gem_array[i].tag=="_gem"){
				_gem_array[i].GetComponent<SpriteRenderer>().sprite=changecolor(false);
			}else{
				_gem_array[i].GetComponent<SpriteRenderer>().sprite=changecolor(true);
			}
		}
	}
	/// <summary>
	/// Setting sharedMaterial changes the one material used by every line renderer.
	/// </summary>
	void color_lines(){
		for(int i=0;i<_lines.Count;i++){
			_lines[i].GetComponent<Renderer>().sharedMaterial.color=_styles_stage[_style_selected]._line_color;
		}
	}
	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so any bad sprite can be picked; the
	/// array must not be empty.
	/// </summary>
	public Sprite changecolor(bool _bad){
		if(_bad){
			return _styles_stage[_style_selected]._bad_gems_colors[UnityEngine.Random.Range(0,_styles_stage[_style_selected]._bad_gems_colors.Length)];
		}else{
			return _styles_stage[_style_selected]._good_gem_color;
		}
	}
	
	/// <summary>
	/// Builds 20 gems up one column, starting at the bottom edge of the camera view and stepping
	/// _size*2 upward. Every gem starts with a bad sprite. Column 0 creates the 20 row objects and
	/// later columns fill their own slot in those rows, so columns must be built in order from 0.
	/// </summary>
	void creategems(float _x,Transform _parent,int _cell){
		int i=0;
		float _posy=-Camera.main.orthographicSize;
		for(;i<20;i++){
			Sprite gemcolor= changecolor(true);
			GameObject _clone=(GameObject)Instantiate(Resources.Load("_backgem"));
			_clone.transform.position=new Vector3(_x,_posy,0);
			_posy+=_size*2f;
			
			_clone.transform.localScale=new Vector3(_size,_size,_size);
			_clone.GetComponent<SpriteRenderer>().sprite=gemcolor;
			_clone.transform.parent=_parent;
			// Each gem is named after its row index.
			_clone.name=i.ToString();
			if(_cell==0){
				_gem_line new_array=new _gem_line(new Transform[_total_cells]);
				this.GetComponent<_gamecontroll>()._g_lines.Add(new_array);
			}
			this.GetComponent<_gamecontroll>()._g_lines[i]._gems[_cell]=_clone.transform;
			this.GetComponent<_gamecontroll>()._gems.Add(_clone.transform);
		}
	}
	/// <summary>
	/// For example, _width_cells 2 gives a size of 2/2 - 0.05 = 0.95, which leaves a small gap
	/// between neighbouring columns.
	/// </summary>
	void _sizegems(){
		_size=_width_cells/2f;
		_size=_size-0.05f;
	}
	/// <summary>
	/// Destroys the old "_gems_game" container, any "_badgem" objects and all lines, and clears the
	/// shared lists before rebuilding.
	/// </summary>
	void createstage(){
		GameObject _parent=GameObject.Find("_gems_game");
		if(_parent!=null){
			DestroyImmediate(_parent);
		}
		_parent=new GameObject();
		_parent.transform.position=new Vector3(0,0,0);
		_parent.name="_gems_game";	
		GameObject[] obj=GameObject.FindGameObjectsWithTag("_badgem");
		for(int p=0;p<obj.Length;p++){
			DestroyImmediate(obj[p]);
		}
		this.GetComponent<_gamecontroll>()._gems.Clear();
		this.GetComponent<_gamecontroll>()._g_lines.Clear();
		for(int i=0;i<_lines.Count;i++){
			DestroyImmediate(_lines[i]);
		}
		_lines.Clear();
		// This uses integer division: width 3 with 3 columns gives 9/2 = 4, so the left edge is at
		// -4.
		int _xi=_width_cells*_total_cells;
		_xi=_xi/2;
		// Lines run vertically from y -10 to y 10.
		Vector3 _start=new Vector3(-_xi,-10,0);
		Vector3 _end=new Vector3(-_xi,10,0);
		for(int cell=0;cell<_total_cells;cell++){
			GameObject _clone=(GameObject)Instantiate(Resources.Load("_line"));
			_clone.transform.parent=transform;
			_lines.Add(_clone);
			_clone.GetComponent<LineRenderer>().SetPosition(0,_start);
			_clone.GetComponent<LineRenderer>().SetPosition(1,_end);
			_clone.GetComponent<Renderer>().sharedMaterial.color=_styles_stage[_style_selected]._line_color;
			// Each column's gems are centred half a column width to the right of its left line.
			creategems(_start.x+_width_cells/2f,_parent.transform,cell);
			
			_start.x=_start.x +_width_cells;
			_end.x=_end.x +_width_cells;
			// After the last column a closing right-hand line is added, so _lines ends up with
			// _total_cells+1 entries.
			if((cell+1)==_total_cells){
				_clone=(GameObject)Instantiate(Resources.Load("_line"));
				_clone.transform.parent=transform;
				_lines.Add(_clone);
				_clone.GetComponent<LineRenderer>().SetPosition(0,_start);
				_clone.GetComponent<LineRenderer>().SetPosition(1,_end);
			}
		}
		
	}
}
