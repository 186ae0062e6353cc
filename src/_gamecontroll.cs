using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Drives the falling gem rows, tap handling, scoring, level changes, chain multipliers and lives.
/// Reads its settings from the _stage_design on the same object.
/// </summary>
public class _gamecontroll : MonoBehaviour {
	#region Memorize Gems
	[HideInInspector]
	public List<GameObject> _attempts; //varia dependiendo della difficulta del stage
	float speed; //velocidad al cual aparece
	float _limit_y; // Auto Checa el limite de la pantalla
	int _t_attempts; // el mismo numero de _attempts
	[HideInInspector]
	public int _score;
	[HideInInspector]
	public Text _ui_score;
	[HideInInspector]
	public Image _color;
	Image _levelup;
	int _levelgame = -1;
	Text _levelup_txt;
	int _score_to_loadlevel;
	[HideInInspector]
	public Image[] _hud_colors; //colores para el hud en cada estilo
	[HideInInspector]
	public  List<Transform> _gems = new List<Transform>(); //Las gemas del mapa
	[HideInInspector]
	public List<_gem_line> _g_lines = new List<_gem_line>();
	/// <summary>
	/// Slot 0 and slot 1 hold the columns of the last two good gems, and slot 2 flips between 0 and
	/// 1 to pick which slot the next one fills.
	/// </summary>
	int[] _lstopt = new int[3] {-1,0,0}; //Trampita Si existen dos posiciones diferentes de gema buena repetidas en la siguiente fila , debera crear la gema en otro lugar
	float[] _ylimits = new float[2]; //Limite de tap zone
	bool _create_gems; //Crea o no gemas | true == create gem //
	#endregion
	#region GameOver
	[HideInInspector]
	public gameover _GameOverHUD; //Mostrar estadisticas y reset button para volver a comenzar Game Over
	bool stopgame; // if it is True, It Stop the Game
	bool _zone_touch; //Activa o desactiva la zona de touch
	#endregion
	#region Chain Mechanic
	bool _use_chains = false; //Depende si se crearon lo objetos de chains
	int _add_tap = 1; //Multiplica o no la puntuacion, si _use_chains esta en true , depende del valor de actual chain_combo
	Image _chain_obj;
	Text _chain_txt;
	int _next_chain = -1; //Proximo Chain a Activar , depende de _chains_combo
	int _count_chain = 0; //contador de chaint acumulados
	Color _chaincolor; // color de la chain que se ha activado
	#endregion
	// Sound FX
	public AudioSource[] _sounds; //0 = Good Selection | 1 = Bad Selection | 2 = Chain Selection |  3 Level Up
	#region Position Line Gems
	/// <summary>
	/// One Y value per row, so at most 20 rows. Update moves every gem in a row to this Y, which is
	/// why rows shift as a whole.
	/// </summary>
	float[] _y = new float[20]; //Un numero por linea , ayuda para ilusion de movimiento
	#endregion
	public void _usetouchezone(float _upper , float _lower){
		_ylimits[0]=_upper; //Limite Superior
		_ylimits[1]=_lower; //Limite Inferior
		_zone_touch = true;
	}
	void Awake(){
		//Inicia los valores de la linea 
		for(int i=0; i<_g_lines.Count; i++){
			_y[i]=_g_lines[i]._gems[0].position.y;
		}
		_chain_txt = GameObject.Find("_chaintxt").GetComponent<Text>();
		_chain_obj = _chain_txt.transform.parent.gameObject.GetComponent<Image>();
		// Rows that drop below the bottom edge of the camera, less one more gem size, get
		// recycled.
		_limit_y = -Camera.main.orthographicSize; //Tomar el limite necesario para volver a los lugares de origen (arriba)
		_limit_y -= GetComponent<_stage_design>()._size; //Se vuelve mas preciso para ajustar
		_t_attempts = GetComponent<_stage_design>()._attempts; // Attempts clasicos (por defecto es 5)
		loadlevel(); // Carga el primer stage
		if(GetComponent<_stage_design>()._chains_combo.Length > 0){
			_use_chains= true; //El usuario creo chains ? useare las chains y le damos otro poder
			updatechain(); //Aseguramos el proximo valor de _next_chain
		}
		_levelup = GameObject.Find("_levelup").GetComponent<Image>();
		_levelup_txt = GameObject.Find("uptxt").GetComponent<Text>();
		_levelup.gameObject.SetActive(false);
		StartCoroutine(_hiddenchain()); //asegurarse que este invisible al principio

		if(GetComponent<_stage_design>()._speed_control == _stage_design._speedcontrol.Add_Speed_Time){
			//Si se decidio que la velocidad se agregue con el tiempo , se activara cada 3 segundos
			InvokeRepeating("add_speed" , 0 , 3);
		}
	}
	void add_speed(){
		if(_create_gems){
			float _maxvel= 0.15f ; //Velocidad Maxima que alcanzera _default 0.20f dificil || 0.15f no tan dificil
			// The speed cap is the speed of the next stage, or 0.15 when there is no next stage.
			if(GetComponent<_stage_design>()._styles_stage.Count > _levelgame+1){
				_maxvel = GetComponent<_stage_design>()._styles_stage[_levelgame+1]._speed_gems;
			}
			if(speed < _maxvel ){
				// At 0.001 every 3 s, speed rises by 0.02 in one minute until it hits the cap.
				speed+=0.001f; //valor de incremento por cada 3 segundos en dicho caso
			}
		}
	}
	void updatechain(){
		if(_next_chain == -1){
			_next_chain = GetComponent<_stage_design>()._chains_combo[0]._taps_to_chain;
		}else{
			for(int i=0; i<GetComponent<_stage_design>()._chains_combo.Length; i++){
				if(GetComponent<_stage_design>()._chains_combo[i]._taps_to_chain == _next_chain && ((i+1)<GetComponent<_stage_design>()._chains_combo.Length) ){
					_next_chain = GetComponent<_stage_design>()._chains_combo[i+1]._taps_to_chain; //Llenara el siguiente chain a activar
				}
			}
		}
	} 
	public void _retrygame(){
		// An interstitial is shown and then a new one requested, so the next show has an ad
		// loaded.
		Admob.ShowInterstitial();
		Admob.RequestInterstitial();
		_score=0; //Resetea el score
		_ui_score.text = "0"; //Resetea HUD
		// loadlevel adds one before use, so -1 brings the game back to stage 0.
		_levelgame=-1; //Regresara a 0
		_GameOverHUD.gameObject.SetActive(false); //Hide Game Over HUD
		_t_attempts = GetComponent<_stage_design>()._attempts; //Retorna el numero de attempts que hay por default
		destroystars();
		loadlevel(); // Vuelve a comenzar
		_create_gems=true; //Crea gemas otra vez
	}
	void destroystars(){
		//Remueve todos los objetos _star actuales de la escena cuando te equivocaste o cuando
		GameObject[] _stars = GameObject.FindGameObjectsWithTag("_star"); 
		for(int i = 0; i < _stars.Length ; i++){
			Destroy(_stars[i]);
		}
	}
	public void startgame(){
		Admob.ShowInterstitial();
		Admob.RequestInterstitial();
		_create_gems = true;
	}
	public void _change_hud_color(int _l){
		Color _c = GetComponent<_stage_design>()._styles_stage[_l]._HUD_color;//array 0 text | array 1 barsup
		for (int i = 0; i < _hud_colors.Length ; i++){
			_hud_colors[i].color = _c; 
		}
		for(int i=0; i<_attempts.Count; i++ ){
			_attempts[i].GetComponent<Image>().color = _c;
		}
	}
	void loadlevel(){
		_levelgame++; // 0 primer stage
		// A stage gives a score goal only when its _max_score_level is non-zero and it is not the
		// last stage. Otherwise no goal is set.
		_score_to_loadlevel = 0;
		if(GetComponent<_stage_design>()._styles_stage[_levelgame]._max_score_level != 0 && GetComponent<_stage_design>()._styles_stage.Count - 1 > _levelgame ){
			_score_to_loadlevel = GetComponent<_stage_design>()._styles_stage[_levelgame]._max_score_level;
		}
		GetComponent<_stage_design>()._style_selected = _levelgame;
		_color.sprite = GetComponent<_stage_design>()._styles_stage[_levelgame]._good_gem_color;
		speed = GetComponent<_stage_design>()._styles_stage[_levelgame]._speed_gems;
		Camera.main.backgroundColor = GetComponent<_stage_design>()._styles_stage[_levelgame]._background_color;
		GetComponent<_stage_design>().updatestyle(false); // false == stage_design , true == tips
		_change_hud_color(_levelgame); //Recibe el valor para volver a cambiar el color del HUD

		if(_levelgame>0){ //Si es mas de 1 stage , ejecutar _upevent
		    StartCoroutine(effectloadlevel()); //Efectos de agregar nuevo Stage
		}
		// _levelgame is 0 only on the first load or after a retry. Icons and gems are reset here,
		// but not between stages.
		if(_levelgame==0){ //Si vuelve a comenzar regresara al primer stage , asegurarnos que reseteara gemas y attempts a su lugar
			resetattempts();//indicara que regrese gemas a espacio inicial
			_resetallgems(); //Regresa todos los gems con gemas malas
		}
	}
	IEnumerator effectloadlevel(){
		// Holds the rows in place and blocks taps while the banner slides in and back out.
		stopgame = true;
		_create_gems = false; //temporalmente evita creacion de gemas
		#region EffectTopLeft
		// Checks the local x but moves the world x by 20 each frame, so the speed depends on the
		// canvas scale.
		_levelup.rectTransform.localPosition = new Vector3(1500,0,0);
		_levelup.gameObject.SetActive(true);
		while(_levelup.rectTransform.localPosition.x > 0){
			yield return null;
			_levelup.rectTransform.position = new Vector3(_levelup.rectTransform.position.x -20,_levelup.rectTransform.position.y,0);
		}
		StartCoroutine(_whiteflash(new Color(Random.Range(0f,1f) , Random.Range(0f,1f) , Random.Range(0f,1f)) , _levelup_txt));
		GetComponent<music_control>()._play(_sounds[3], 1); // Sound fx
		yield return new WaitForSeconds(0.5f); //Se mantiene medio segundo para que todo el mundo lo vea
		while(_levelup.rectTransform.localPosition.x > -1500){
			yield return null;
			_levelup.rectTransform.position = new Vector3(_levelup.rectTransform.position.x -20,_levelup.rectTransform.position.y,0);
		}
		yield return null;
		_create_gems = true; //Empezara a crear gemas caneladas
		stopgame = false;
		#endregion
	}
	void _resetallgems(){
		for(int i=0; i<_gems.Count; i++){
			_gems[i].tag = "_badgem";
			_gems[i].GetComponent<SpriteRenderer>().sprite = GetComponent<_stage_design>().changecolor(true);
		}
	}
	void Update () {
		if(!stopgame){
			#region Gems Controller // Con  estos codigos creara al mismo tiempo el efecto de que las gemas avanzan hacia abajo
				  for(int i = 0; i < _g_lines.Count; i++){
					  _y[i] = _y[i]-speed;
					  if(_y[i] <= _limit_y){
						  _chek_penalty(i); //Revisa si existe gemas Buenas para penalizar
						  _reset_gem(i); //Retorna la linea a su lugar
					  }
					  for(int k=0; k< _g_lines[i]._gems.Length; k++){ //Pasa la información de su posición
						  _g_lines[i]._gems[k].position = new Vector3(_g_lines[i]._gems[k].position.x , _y[i] , 0);
					  }
				  }
		
			#endregion
		}
		#region _PlayerMouse
		if (_create_gems && Input.GetMouseButtonDown(0)){
			RaycastHit2D castHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			if (castHit) { 
				Vector3 _toucho = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Without a touch zone every hit counts. With one, taps count only between the
				// upper and lower limits.
				if(_toucho.y <  _ylimits[0] && _toucho.y > _ylimits[1] || _zone_touch ==false){
					if (castHit.transform.gameObject.tag == "_gem") {
						_good_selection(castHit.transform);
					}else if(castHit.transform.gameObject.tag == "_badgem"){
						_bad_selection();
					}
				}
			}
		}
		#endregion
	}
	void _good_selection(Transform _go){
		if(_use_chains){
			checkchain(); //Revisate cuantos tap conseguiste
		}
		StartCoroutine(add_score(_add_tap)); //añadir score
		// Retagging the gem right away means a second tap on the same gem counts as a bad
		// selection.
		_go.tag = "_badgem";
		if(_add_tap > 1){
			//Mostara el icon baby pero solamente cuando combo se activa
			var _item = Instantiate(Resources.Load("_chain_icon")) as GameObject;
			_item.GetComponent<SpriteRenderer>().color = _chaincolor;
			_item.transform.parent = _go;
			_item.transform.localPosition = new Vector3(0,0,0);
			_item.name = "iconchain";
		}
		_go.GetComponent<SpriteRenderer>().sprite = GetComponent<_stage_design>().changecolor(true);
		GetComponent<music_control>()._play(_sounds[0] ,1);
	}
	IEnumerator add_score(int _add){
	  // Adds one point per step, 0.1 s apart, so a x3 chain shows three separate increments.
	  for(int i=0; i<_add ; i++){
		_score+=1;
		_ui_score.text = _score.ToString();
		// The test is for equality, so each goal fires once. Since the score goes up by one per
		// step, no goal is jumped over.
		if(_score_to_loadlevel!=0 && _score == _score_to_loadlevel){
			loadlevel(); //Cargar el siguiente stage - Cuando !=0 significa que no existe
		}
		yield return new WaitForSeconds(0.1f); //tiempo entre otro
	   }
	}
	void checkchain(){
		_count_chain+=1; //aumenta 1
		// Chains fire only on an exact count, so entries must be ordered by rising _taps_to_chain.
		if(_count_chain == _next_chain){
			string _ctitle = string.Empty;
			Color _ccolor = Color.white;
			for(int i=0; i<GetComponent<_stage_design>()._chains_combo.Length; i++){
				if(GetComponent<_stage_design>()._chains_combo[i]._taps_to_chain == _next_chain){
					_ctitle = GetComponent<_stage_design>()._chains_combo[i]._chain_name;
					_chaincolor = GetComponent<_stage_design>()._chains_combo[i]._chain_color;
					_ccolor = GetComponent<_stage_design>()._chains_combo[i]._chain_color;
					_add_tap = GetComponent<_stage_design>()._chains_combo[i]._multiplicate_tap;
					// At the last chain entry, _next_chain stays as it is. The count then passes
					// it and no further chain fires until a break.
					if((i+1)<GetComponent<_stage_design>()._chains_combo.Length){
						_next_chain = GetComponent<_stage_design>()._chains_combo[i+1]._taps_to_chain;
					}
					break;
				}
			}
			StartCoroutine(_updatechain(_ctitle , _ccolor));
		}
	}
	IEnumerator _updatechain(string _title , Color _color){
		StartCoroutine(_whiteflash(_color , _chain_txt));
		_chain_txt.text = _title;
		GetComponent<music_control>()._play(_sounds[2] ,1); // Play Sound 2 but not interrupt

		#region Reciclado 01
		if(!_chain_obj.gameObject.activeSelf){ 
			_chain_obj.gameObject.SetActive(true); //Activa el barra inferior y la mostramos
			while(_chain_obj.rectTransform.localPosition.x < -700){
				yield return null;
				_chain_obj.rectTransform.position = new Vector3(_chain_obj.rectTransform.position.x +20,_chain_obj.rectTransform.position.y,0);
			}
		}
		#endregion		
		yield return null;
	}
	void _bad_selection(){
		GetComponent<music_control>()._play(_sounds[1] ,1);
		_breakchain(); //rompe los chains
		_t_attempts-=1;
		// _t_attempts is used as an index, so _attempts must hold at least as many icons as the
		// stage's _attempts value.
		_attempts[_t_attempts].SetActive(false); //desactivar object de attempt
		if(_t_attempts == 0){
			Admob.ShowInterstitial();
			Admob.RequestInterstitial();
			_create_gems= false;
			_GameOverHUD.gameObject.SetActive(true); //Mostraras el HUD de Gameover
			_GameOverHUD._g_over();//Calcularas todo
		}
	}
	/// <summary>
	/// Fades the text to white over 0.25 s, then to the new color over another 0.25 s. It uses
	/// scaled time, so it stops while paused.
	/// </summary>
	IEnumerator _whiteflash(Color _ncolor , Text _t){
		float ElapsedTime = 0f;
		float TotalTime = 0.25f;
		Color _b =  _t.color;
		while (ElapsedTime < TotalTime){
			
			ElapsedTime += Time.deltaTime;
			_t.color = Color.Lerp (_b , Color.white , (ElapsedTime / TotalTime));
			yield return null;
		}
		ElapsedTime=0f;
		while (ElapsedTime < TotalTime){
			ElapsedTime += Time.deltaTime;
			_t.color = Color.Lerp (Color.white , _ncolor , (ElapsedTime / TotalTime));
			yield return null;
		}
		yield return null;
	}
	IEnumerator _hiddenchain(){
		// Steps alpha down by 0.1 each frame, working from the text's alpha, until the bar turns
		// transparent.
		while(_chain_obj.color.a > 0){
			float _ta = _chain_txt.color.a; //Generar el Alpha de la barra inferior
			_ta-=0.1f;
			yield return null;
			 _chain_txt.color = new Color(_chain_txt.color.r , _chain_txt.color.g , _chain_txt.color.b , _ta); //Asigna el alpha para texto
			_chain_obj.color = new Color(_chain_obj.color.r , _chain_obj.color.g , _chain_obj.color.b , _ta);//Asigna el alpha para la barra inferior
		}
		// Puts the bar back off screen so _updatechain can slide it in again.
		_chain_obj.rectTransform.anchoredPosition = new Vector2(-1500 , _chain_obj.rectTransform.anchoredPosition.y);//justo a la posicion original
		_chain_txt.color = new Color(_chain_txt.color.r , _chain_txt.color.g , _chain_txt.color.b , 1);//asegurarnos que el alfat volvio a 1 nuevamente
		_chain_obj.color = new Color(_chain_obj.color.r , _chain_obj.color.g , _chain_obj.color.b , 1);//involvemos el lfa de la barra inferior tambien
		_chain_obj.gameObject.SetActive(false);
		yield return null;
	}
	void resetattempts(){
		for(int i=0; i<_attempts.Count; i++){
			_attempts[i].SetActive(true);
		}
	}
	void _remove_score_penalize(){
		if(_score > 0){
			_score-=1; 
			_ui_score.text = _score.ToString();
		}
	}
	void _remove_attemp(){
		// Stops the lives count from going below zero when several missed rows are penalized after
		// game over.
		if(_t_attempts > 0){
			_bad_selection(); //Descontar un intento //Repetimos esta funcion
		}
	}
	/// <summary>
	/// Gives the name of the row before _cline, wrapping from 0 to 19.
	/// </summary>
	string _rename_line(int _cline ){
		int _newline = 0;
		if(_cline == 19){
			_newline = 0;
		}else{
			_newline = _cline - 1;
		}
		return _newline.ToString();
	}
	void _chek_penalty(int _line){
		for(int i=0; i<_g_lines[_line]._gems.Length; i++){
			if(_g_lines[_line]._gems[i].tag == "_gem"){
				_penalty(); //Indica que existe una gema buena en la linea
			}
		}
	}
	void _reset_gem(int l){
		//Asegurarnos que la gema cuando se de solo una linea sea la ultima en retornar
		for(int i=0; i<_g_lines[l]._gems.Length; i++){ //Recorre las 6 gemas por defaulta , 6 lineas por default 6(6x6)
			if(l==0){
				// Row 0 lines up behind the last entry of _y, not behind the last row in the list,
				// so this only holds when exactly 20 rows exist.
				// Places the row two gem sizes above the row before it. For example, with _size
				// 0.5 and the previous row at 3.0, this row goes to 4.0.
				_y[l] = _y[_y.Length-1] + GetComponent<_stage_design>()._size*2;
				_y[l] -= 0.06f;
			}else{
				_y[l] = _y[l-1] + GetComponent<_stage_design>()._size*2;
			}
			_g_lines[l]._gems[i].tag = "_badgem";
			_g_lines[l]._gems[i].GetComponent<SpriteRenderer>().sprite = GetComponent<_stage_design>().changecolor(true);//Cambia la imagen por la mala
			if(_create_gems){
				// Gem names are parsed as row indexes, so each gem must be named with the index of
				// its row. int.Parse throws on any other name.
				_create_good_gem(int.Parse(_g_lines[l]._gems[i].name) , _g_lines[l]._gems[i].transform);
			}
		}
	}
	void _penalty(){
		_stage_design._penalize _initpenalize = GetComponent<_stage_design>()._penalize_no_touch_gem;
		if(_initpenalize == _stage_design._penalize.Remove_Score){
			_remove_score_penalize(); //Llamara a esta funcion para penalizar
		}else if(_initpenalize == _stage_design._penalize.Remove_Score_and_Chain){
			_remove_score_penalize();
			_breakchain(); //Elimina los chains
		}else if(_initpenalize == _stage_design._penalize.Remove_Chain){
			_breakchain();
		}else if(_initpenalize == _stage_design._penalize.Remove_Attempts_and_Chain){
			_breakchain();
			_remove_attemp();
		}else if(_initpenalize == _stage_design._penalize.Remove_Attempts){
			_remove_attemp();
		}
	}
	/// <summary>
	/// Mirrors _rename_line, but row 0 wraps to row 19.
	/// </summary>
	float _y_pos(int _cline){
		int _newline = 0;
		if(_cline == 0){
			_newline = 19;
		}else{
			_newline = _cline - 1;
		}
		return _g_lines[_newline]._gems[0].position.y + GetComponent<_stage_design>()._size*2;// La Linea anterior la tomaremos 
	}
	void _create_good_gem(int _line , Transform _gem){
		bool _igood = false; //Crear o No una gema buena en Aleatoria
		
			for(int i=0; i< GetComponent<_stage_design>()._total_cells; i++){
				// Any child is assumed to be "iconchain". A different child makes Find return null
				// and this line throw.
				if(_g_lines[_line]._gems[i].childCount > 0){
					//Simplemente en caso de que algun su index child , destruira el icono de chains
					Destroy(_g_lines[_line]._gems[i].Find("iconchain").gameObject);
				}
				if(_g_lines[_line]._gems[i].tag == "_gem") _igood = true;
			}

			if(_igood==false){
				// Random.Range on ints leaves out the upper bound, so the result is a cell index
				// from 0 to _total_cells - 1.
				int _valor = Random.Range(0 , GetComponent<_stage_design>()._total_cells);
				if(_lstopt[2]==1){
					// If the next good gem would land in the same column as the two before it, it
					// is moved to a random other column.
					if(_lstopt[0]==_lstopt[1] && _valor == _lstopt[0]){
						//Regenerara el numero , ya que esta en un lugar donde ya existen dos gemas buenas
		 				 List<int> _missing = new List<int>();
		 				 for(int x=0;x<GetComponent<_stage_design>()._total_cells; x++){
		 				 	if(x != _valor ){
		 				 		_missing.Add(x);
		 				 	}
		 				 }
		 				 _valor = _missing[Random.Range(0 , _missing.Count)];
	 				}
	 				_lstopt[0]=_valor;
					_lstopt[2]=0;
				}else{
					_lstopt[1]=_valor;
					_lstopt[2]=1;
				}
				_g_lines[_line]._gems[_valor].GetComponent<SpriteRenderer>().sprite = GetComponent<_stage_design>().changecolor(false);
				_g_lines[_line]._gems[_valor].position = new Vector3(_g_lines[_line]._gems[_valor].position.x  , _gem.position.y , 0 );
				_g_lines[_line]._gems[_valor].tag = "_gem";
			}

	}
	void _breakchain(){
		_add_tap = 1;
		_count_chain = 0;
		// Setting this to -1 makes updatechain start again from the first chain entry.
		_next_chain = -1;
		if(_use_chains){
			updatechain();
		}
		if(_use_chains && _chain_obj.gameObject.activeSelf){
			StartCoroutine(_hiddenchain()); //si el HUD de chains no esta activado , evitar gastar en corutina
		}
	}
}
