/*
 * The build list's scenes and the prefabs, built in code as the editor would have saved them:
 * scene files and prefabs are engine assets that are not written here, and this file stands in
 * for them. The editor steps that a saved scene holds, _stage_design.updatestyle(true) and
 * _touch_zone._update_zone(), run once while the game scene is built. Sprites are blank
 * placeholders known by their names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Host.LoadScene while Host.playing is false, so its objects join the new
/// scene without waking; LoadScene wakes the active ones once the builder returns.
/// </summary>
public static class Scenes {
	/// <summary>Scene 0, the splash, then scene 1, the game.</summary>
	public static void Register(){
		// LoadScene(i) and Application.LoadLevel(i) run the entry at index i, so the order of this
		// list is the build order.
		Host.scenes = new List<Action>{ Splash, Game };
	}
	/// <summary>
	/// With ui the object's transform is a RectTransform, which Graphic.rectTransform casts to, so
	/// every Image and Text has to be made this way.
	/// </summary>
	static GameObject Obj(string name, Transform parent=null, float x=0, float y=0, bool ui=false){
		var g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		g.transform.parent = parent;
		// The parent setter keeps the world position, so localPosition set after it is the offset
		// from the parent: _attemp_icon at -120, 0 under _lives at 200, 450 sits at 80, 450.
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}
	static T Ui<T>(string name, Transform parent, float x=0, float y=0) where T : Component, new(){
		return Obj(name, parent, x, y, true).AddComponent<T>();
	}
	static Image Img(string name, Transform parent, string sprite=null, float x=0, float y=0){
		var i = Ui<Image>(name, parent, x, y);
		if(sprite != null) i.sprite = Art(sprite);
		return i;
	}
	static Text Txt(string name, Transform parent, string text, float x=0, float y=0){
		var t = Ui<Text>(name, parent, x, y);
		t.text = text;
		return t;
	}
	/// <summary>
	/// Listeners run in the order given. Host.Press finds a button by its object name, so of two
	/// buttons with the same name, the first active one made is pressed.
	/// </summary>
	static Button Btn(string name, Transform parent, string sprite, params UnityAction[] calls){
		var b = Img(name, parent, sprite).gameObject.AddComponent<Button>();
		foreach(var c in calls) b.onClick.AddListener(c);
		return b;
	}
	static Sprite Art(string name){
		return new Sprite{ name = name };
	}
	/// <summary>
	/// With the stub's 1000-pixel-high screen and orthographicSize 5, a pixel is 2 × 5 / 1000 =
	/// 0.01 units, so the 600 by 1000 view spans x -3 to 3 and y -5 to 5.
	/// </summary>
	static void MainCamera(){
		var c = Obj("Main Camera");
		c.transform.position = new Vector3(0, 0, -10);
		c.AddComponent<Camera>().orthographicSize = 5;
	}
	/// <summary>
	/// The tests check sprite names such as badB2 and goodB. pingpong may be empty, as it is for
	/// style C.
	/// </summary>
	static _custom_design Style(string n, float speed, Color line, Color back, Color hud, int max, params Color[] pingpong){
		return new _custom_design{
			_bad_gems_colors = new[]{ Art("bad" + n + "1"), Art("bad" + n + "2"), Art("bad" + n + "3") },
			_good_gem_color = Art("good" + n), _speed_gems = speed, _line_color = line,
			_background_color = back, _HUD_color = hud, _max_score_level = max, _Background_color_pingpong = pingpong
		};
	}

	static void Splash(){
		MainCamera();
		var ads = Obj("_admob").AddComponent<Admob>();
		ads.bannerId = "test-banner-unit";
		ads.interstitialId = "test-interstitial-unit";
		ads.nativeId = "test-native-unit";
		Obj("_splash").AddComponent<Splashscreen>().delayTime = 2;
	}

	static void Game(){
		MainCamera();
		// Host.Prefab takes each prefab out of the scene and keeps it under its object name for
		// Resources.Load. Clones copy the tag, so gems made from _backgem start tagged _badgem.
		var gem = Obj("_backgem");
		gem.tag = "_badgem";
		gem.AddComponent<SpriteRenderer>();
		gem.AddComponent<BoxCollider2D>();
		Host.Prefab(gem);
		var line = Obj("_line");
		line.AddComponent<LineRenderer>().sharedMaterial = new Material();
		Host.Prefab(line);
		var icon = Obj("_chain_icon");
		icon.AddComponent<SpriteRenderer>().sprite = Art("chain");
		Host.Prefab(icon);

		var back = Obj("_background");
		back.AddComponent<Renderer>().material = new Material();
		var pingpong = back.AddComponent<_background_color>();
		// updatestyle(true) below replaces this pair, and the tests find style A's colours here
		// instead.
		pingpong._color_list = new[]{ new Color(0.1f, 0.1f, 0.3f), new Color(0.3f, 0.1f, 0.1f) };

		var game = Obj("_Game");
		var st = game.AddComponent<_stage_design>();
		var gc = game.AddComponent<_gamecontroll>();
		var mc = game.AddComponent<music_control>();
		var pause = game.AddComponent<_pause>();
		var sounds = new List<AudioSource>();
		// Index 0 becomes the theme, and indices 1 to 4 go to the controller as good, bad, chain
		// and levelup. The stub's Play logs play and the name, and the tests count those lines.
		foreach(var n in new[]{ "theme", "good", "bad", "chain", "levelup" }) sounds.Add(Obj(n, game.transform).AddComponent<AudioSource>());
		mc._theme = sounds[0];
		mc._theme.volume = 0.8f;
		gc._sounds = sounds.GetRange(1, 4).ToArray();

		// In the tests, scores of 10 and 25 move play from style A to B and then to C.
		st._styles_stage = new List<_custom_design>{
			Style("A", 0.05f, new Color(1, 1, 1), new Color(0, 0, 0.2f), new Color(0, 1, 1), 10, new Color(0, 0, 0.5f), new Color(0, 0.5f, 0.5f)),
			Style("B", 0.06f, new Color(1, 1, 0), new Color(0.2f, 0, 0), new Color(1, 0.5f, 0), 25, new Color(0.5f, 0, 0), new Color(0.5f, 0.5f, 0)),
			Style("C", 0.08f, new Color(1, 0, 1), new Color(0, 0.2f, 0), new Color(0, 1, 0), 0)
		};
		st._total_cells = 3;
		st._width_cells = 2;
		st._attempts = 3;
		st._penalize_no_touch_gem = _stage_design._penalize.Remove_Attempts_and_Chain;
		st._speed_control = _stage_design._speedcontrol.Add_Speed_Time;
		st._backpingpong = pingpong;
		// Taps 3 and 6 reach the two chains, so seven good taps gain 1, 1, 2, 2, 2, 3 and 3.
		st._chains_combo = new[]{
			new _chains{ _chain_name = "Chain x2", _chain_color = new Color(0, 1, 0), _taps_to_chain = 3, _multiplicate_tap = 2 },
			new _chains{ _chain_name = "Chain x3", _chain_color = new Color(1, 0, 0), _taps_to_chain = 6, _multiplicate_tap = 3 }
		};

		var canvas = Obj("Canvas", null, 0, 0, true).transform;
		gc._attempts = new List<GameObject>();
		gc._ui_score = Txt("_score", canvas, "0", 0, 450);
		gc._color = Img("_goodgem", canvas, null, -250, 450);
		gc._hud_colors = new[]{ Img("_topbar", canvas, null, 0, 470) };
		var lives = Img("_lives", canvas, null, 200, 450);
		lives.rectTransform.sizeDelta = new Vector2(340, 60);
		Img("_attemp_icon", lives.transform, "life", -120, 0);
		Txt("_chaintxt", Img("_chainbar", canvas, null, -1500, -450).transform, "");
		Txt("uptxt", Img("_levelup", canvas).transform, "Level up");
		var best = Txt("_best", canvas, "0", 0, 400);
		Btn("pause", canvas, "pause", pause._pause_game);

		// The panel is inactive from the start, so its gameover script wakes only when
		// SetActive(true) is called.
		var over = Obj("_gameover", canvas, 0, 0, true);
		over.SetActive(false);
		gc._GameOverHUD = over.AddComponent<gameover>();
		gc._GameOverHUD._newbestscore = Img("_newbestscore", over.transform, "new best", -1500, 200);
		// At game over these texts get score, best and best, in this order.
		st._HUD = new[]{ Txt("_overscore", over.transform, "0", 0, 100), Txt("_overbest", over.transform, "0", 0, 0), best };
		Btn("retry", over.transform, "retry", gc._retrygame, mc._resetmusic);

		var pausehud = Obj("_pausehud", canvas, 0, 0, true);
		pausehud.SetActive(false);
		pause._pausehud = pausehud;
		Btn("resume", pausehud.transform, "resume", pause._resume);
		Btn("restart", pausehud.transform, "restart", pause._retrygame);
		Btn("exit", pausehud.transform, "exit", pause._exitgame);

		var menuroot = Obj("_menuroot", canvas, 0, 0, true);
		var menu = Obj("_menu", menuroot.transform, 0, 0, true);
		// Pressing play enables this Animator, and about a second later the menu root goes
		// inactive.
		menu.AddComponent<Animator>().enabled = false;
		var start = menuroot.AddComponent<startgame>();
		start._startmenu = menu;
		Btn("play", menu.transform, "play", start.playgame);

		mc._textbuttons = new[]{ Art("music off"), Art("music on"), Art("effects off"), Art("effects on") };
		// Two music buttons come first, then two effects buttons, matching the off and on sprite
		// pairs above.
		mc._bt = new[]{
			Btn("music", menu.transform, "music on", mc._music_change), Btn("music", pausehud.transform, "music on", mc._music_change),
			Btn("effects", menu.transform, "effects on", mc._fx_change), Btn("effects", pausehud.transform, "effects on", mc._fx_change)
		};

		var adlog = Txt("_adlog", canvas, "", 0, -480);
		// Its showBanner makes the banner show when the game starts, and it copies the static
		// logAds into this text.
		var ads = adlog.gameObject.AddComponent<AdmobController>();
		ads.guiText = adlog.gameObject;
		ads.showBanner = true;

		var zone = Obj("_touchzone").AddComponent<_touch_zone>();
		// The tests find the band's lines at y -4 and 0, that is, -2 ± 4 / 2.
		zone._position_zone = -2;
		zone._height_zone = 4;
		zone._Color_Touch_Zone = new Color(0, 0.6f, 1);
		var zonematerial = new Material();
		zone._lines = new LineRenderer[2];
		for(int i = 0; i < 2; i++){
			zone._lines[i] = Obj("_zoneline" + i, zone.transform).AddComponent<LineRenderer>();
			zone._lines[i].sharedMaterial = zonematerial;
		}
		zone._center = Obj("_center", zone.transform).transform;
		Obj("_sprite", zone._center).AddComponent<SpriteRenderer>().sprite = Art("zone");

		// These run after every object exists but before any Awake. The theme's Play logs the
		// first play theme line.
		st.updatestyle(true);
		zone._update_zone();
		mc._theme.Play();
	}
}
