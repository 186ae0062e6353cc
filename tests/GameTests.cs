/*
 * One test a job of ../shared/JOBS.md, each through the example's scenes, then the cases that
 * the jobs' rules and branches rest on, beside the job they belong to.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {
	/// <summary>
	/// These are style A's pingpong colours as Scenes.Game gives them, and updatestyle copies them
	/// onto the background.
	/// </summary>
	static readonly Color[] PingPongA = { new Color(0, 0, 0.5f), new Color(0, 0.5f, 0.5f) };

	[Fact]
	public void Splash_loads_the_game_after_its_delay(){
		Host.Wait(1.9f);
		Assert.Equal(0, Application.loadedLevel);
		Host.Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("_Game"));
	}

	[Fact]
	public void Ads_at_launch_are_requested_and_hidden_and_logged_into_the_text(){
		Host.Frame();
		Assert.True(Admob.bannerView.loaded);
		Assert.False(Admob.bannerView.shown);
		Assert.True(Admob.interstitial.IsLoaded());
		Assert.Contains("banner test-banner-unit hidden", Said);
		ToGame();
		// Within one frame, the controller copies the static logAds into the _adlog text.
		AdmobController.logAds = "status";
		Host.Frame();
		Assert.Equal("status", GameObject.Find("_adlog").GetComponent<Text>().text);
	}

	[Fact]
	public void Ad_choices_of_a_scene_are_applied_at_its_start(){
		ToGame();
		Assert.True(Admob.bannerView.shown);
		Assert.Contains("native ads null", Said);
		var first = Admob.interstitial;
		// AddComponent during play wakes the new controller at once, and its Start runs on the
		// next frame with the choices set here.
		var all = new GameObject("_ads").AddComponent<AdmobController>();
		all.requestInterstitial = all.showNativeAds = all.showInterstitial = true;
		all.showBanner = false;
		Host.Frame();
		// Showing spends the stub's interstitial, so a different instance is expected after the
		// show.
		Assert.NotSame(first, Admob.interstitial);
		Assert.Contains("interstitial test-interstitial-unit shown", Said);
		Assert.False(Admob.bannerView.shown);
		Assert.True(Admob.nativeExpressAdView.shown);
		Assert.Contains("native express test-native-unit shown", Said);
		Assert.Equal("sukses show interstitial", AdmobController.logAds);
	}

	[Fact]
	public void Native_view_of_an_earlier_scene_is_hidden_where_native_ads_are_off(){
		ToGame();
		new GameObject("_ads").AddComponent<AdmobController>().showNativeAds = true;
		Host.Frame();
		Assert.True(Admob.nativeExpressAdView.shown);
		Assert.Equal("native loaded", AdmobController.logAds);
		// The new scene's controller leaves native ads off, so the static view from before the
		// load gets hidden.
		Host.LoadScene(1);
		Host.Frame();
		Assert.False(Admob.nativeExpressAdView.shown);
	}

	[Fact]
	public void Other_ad_calls(){
		Host.Frame();
		Admob.RequestNativeAd();
		Assert.True(Admob.adLoader.loaded);
		Admob.showBanner();
		Assert.True(Admob.bannerView.shown);
		Assert.Equal("sukses show banner", AdmobController.logAds);
		Admob.hideBanner();
		Assert.False(Admob.bannerView.shown);
		Admob.destroyBanner();
		Assert.Contains("banner test-banner-unit destroyed", Said);
		Admob.HandleNativeExpresseAdFailedToLoad(null, new AdFailedToLoadEventArgs { Message = "no fill" });
		Assert.EndsWith("with message: no fill", AdmobController.logAds);
	}

	[Fact]
	public void Interstitial_not_loaded_is_not_shown(){
		Host.Frame();
		// The first call spends the single-use ad, so the second finds it not loaded and logs the
		// not-ready line. That leaves exactly one shown line.
		Admob.ShowInterstitial();
		Admob.ShowInterstitial();
		Assert.Single(Said.Split('\n'), l => l.StartsWith("interstitial") && l.Contains("shown"));
		Assert.Contains("Interstitial is not ready yet.", Said);
	}

	[Fact]
	public void Play_hides_the_menu_after_a_second_and_starts_the_gems(){
		ToGame();
		var first = Admob.interstitial;
		Host.Press("play");
		Assert.True(Named("_menu").GetComponent<Animator>().enabled);
		// 0.9 s after play, the menu root is still active and no gem is live. By 1.1 s the root is
		// gone, and the interstitial has been shown and replaced.
		Host.Wait(0.9f);
		Assert.True(Named("_menuroot").activeSelf);
		Assert.DoesNotContain(gc._gems, g => g.tag == "_gem");
		Host.Wait(0.2f);
		Assert.False(Named("_menuroot").activeSelf);
		Assert.Contains("interstitial test-interstitial-unit shown", Said);
		Assert.True(Admob.interstitial.IsLoaded() && Admob.interstitial != first);
		Host.Wait(1);
		Assert.Contains(gc._gems, g => g.tag == "_gem");
	}

	[Fact]
	public void Rows_fall_and_come_back_on_top_with_one_good_gem_each(){
		StartGame();
		st._penalize_no_touch_gem = _stage_design._penalize.No_Penalize;
		Assert.Equal(0.05f, Speed(), 4);
		// This is the first gem of the lowest row. Half a second later it is above 25, back on
		// top, and with no penalty the game goes on for 14 more seconds.
		var row = gc._g_lines.OrderBy(l => l._gems[0].position.y).First()._gems[0];
		Host.Wait(0.5f);
		Assert.True(row.position.y > 25);
		Host.Wait(14);
		Assert.All(gc._g_lines, l => Assert.Single(l._gems, g => g.tag == "_gem"));
	}

	[Fact]
	public void Speed_rises_every_three_seconds_up_to_the_next_stage_speed(){
		StartGame();
		st._penalize_no_touch_gem = _stage_design._penalize.No_Penalize;
		// Style B's speed is lowered to 0.053, three steps of 0.001 above style A's 0.05. After 2
		// s, one step has come, giving 0.051.
		st._styles_stage[1]._speed_gems = 0.053f;
		Host.Wait(2);
		Assert.Equal(0.051f, Speed(), 4);
		Host.Wait(15);
		float top = Speed();
		Host.Wait(6);
		Assert.Equal(top, Speed(), 5);
		// The check comes before the step, so the last step may pass the cap by less than 0.001.
		Assert.InRange(top, 0.053f, 0.054f);
	}

	[Fact]
	public void Good_tap_scores_and_bad_tap_costs_a_life(){
		StartGame();
		// TapGood returns the tapped gem, which turns into a bad sprite. A bad tap then takes one
		// of three lives and leaves the score at 1.
		var gem = TapGood();
		Host.Wait(0.2f);
		Assert.Equal("1", gc._ui_score.text);
		Assert.StartsWith("bad", gem.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("play good", Said);
		TapBad();
		Assert.Equal(2, Lives);
		Assert.Equal(1, gc._score);
		Assert.Contains("play bad", Said);
	}

	[Fact]
	public void Chain_multiplies_from_the_tap_that_reaches_it_and_the_last_entry_stays(){
		StartGame();
		// Each tap's gain is read after 0.35 s. Taps 3 and 6 reach Chain x2 and Chain x3 and
		// already count double and triple, so the seven taps total 14.
		var gains = Enumerable.Range(0, 7).Select(i => { int s = gc._score; TapGood(); Host.Wait(0.35f); return gc._score - s; }).ToArray();
		Assert.Equal(new[]{ 1, 1, 2, 2, 2, 3, 3 }, gains);
		Assert.Equal("Chain x3", GameObject.Find("_chaintxt").GetComponent<Text>().text);
		Assert.Equal(new Color(1, 0, 0), GameObject.Find("_chaintxt").GetComponent<Text>().color);
		var gem = TapGood();
		Assert.Equal(new Color(1, 0, 0), gem.Find("iconchain").GetComponent<SpriteRenderer>().color);
		// A bad tap drops the chain: the bar hides and the next good tap gains 1 again.
		TapBad();
		Host.Wait(0.3f);
		Assert.False(Named("_chainbar").activeSelf);
		int before = gc._score;
		TapGood();
		Host.Wait(0.3f);
		Assert.Equal(before + 1, gc._score);
	}

	[Theory]
	[InlineData(_stage_design._penalize.No_Penalize, 4, 3, true)]
	[InlineData(_stage_design._penalize.Remove_Score, 3, 3, true)]
	[InlineData(_stage_design._penalize.Remove_Chain, 4, 3, false)]
	[InlineData(_stage_design._penalize.Remove_Attempts, 4, 2, false)]
	[InlineData(_stage_design._penalize.Remove_Attempts_and_Chain, 4, 2, false)]
	[InlineData(_stage_design._penalize.Remove_Score_and_Chain, 3, 3, false)]
	public void Missed_good_gem_is_penalized(_stage_design._penalize penalize, int score, int lives, bool chain){
		// Three good taps score 1 + 1 + 2 = 4 and reach Chain x2, then one good gem is missed.
		// Remove_Score takes the score back to 3, the Attempts kinds take lives from 3 to 2, and
		// the bar stays only where the chain is kept.
		StartGame();
		st._penalize_no_touch_gem = penalize;
		for(int i = 0; i < 3; i++) TapGood();
		Host.Wait(0.3f);
		MissGood();
		Host.Wait(0.3f);
		Assert.Equal(score, gc._score);
		Assert.Equal(lives, Lives);
		Assert.Equal(chain, Named("_chainbar").activeSelf);
	}

	[Fact]
	public void Score_goal_loads_the_next_style_once(){
		StartGame();
		// 9 plus one tap gives 10, style A's goal, so style 1 loads and recolours the gems, lines,
		// camera, HUD and background list.
		gc._score = 9;
		TapGood();
		Host.Frame();
		Assert.Equal(1, st._style_selected);
		Assert.Equal("goodB", gc._color.sprite.name);
		Assert.All(gc._gems, g => Assert.EndsWith("B", g.GetComponent<SpriteRenderer>().sprite.name.TrimEnd('1', '2', '3')));
		Assert.Equal(new Color(1, 1, 0), st._lines[0].GetComponent<Renderer>().sharedMaterial.color);
		Assert.Equal(new Color(0.2f, 0, 0), Camera.main.backgroundColor);
		Assert.Equal(new Color(1, 0.5f, 0), Named("_topbar").GetComponent<Image>().color);
		Assert.Equal(st._styles_stage[1]._Background_color_pingpong, st._backpingpong._color_list);
		Assert.True(Named("_levelup").activeSelf);
		// After 3.5 s, the level-up banner is back at x -1500 or less, and the speed has reached
		// B's 0.06.
		Host.Wait(3.5f);
		Assert.Contains("play levelup", Said);
		Assert.True(Named("_levelup").GetComponent<Image>().rectTransform.localPosition.x <= -1500);
		Assert.Equal(0.06f, Speed(), 2);
		TapGood();
		Host.Wait(0.2f);
		Assert.Equal(11, gc._score);
		Assert.Equal(1, st._style_selected);
		// 24 plus one tap reaches B's goal of 25. Style C has no pingpong colours, so the
		// background goes off.
		gc._score = 24;
		TapGood();
		Host.Frame();
		Assert.Equal(2, st._style_selected);
		Assert.False(Named("_background").activeSelf);
		Host.Wait(3.5f);
		// On the last style, a miss under Remove_Score followed by a tap must neither change the
		// style nor throw.
		st._penalize_no_touch_gem = _stage_design._penalize.Remove_Score;
		gc._score = 25;
		MissGood();
		TapGood();
		Host.Wait(0.3f);
		Assert.Equal(2, st._style_selected);
		Assert.DoesNotContain("Exception", Said);
	}

	[Theory]
	[InlineData(null, 5, true, 5)]
	[InlineData(8, 5, false, 8)]
	[InlineData(5, 5, true, 5)]
	[InlineData(3, 5, true, 5)]
	public void Game_over_shows_the_score_and_the_best(int? saved, int score, bool newbest, int best){
		// Each row saves a best, or none, then ends a game at score 5 with three bad taps. The
		// best becomes the larger of the two, and a tie counts as new, so only the saved 8 keeps
		// the banner hidden.
		if(saved.HasValue) PlayerPrefs.SetInt("bestscore", saved.Value);
		StartGame();
		gc._score = score;
		for(int i = 0; i < 3; i++) TapBad();
		Assert.True(Named("_gameover").activeSelf);
		Assert.Contains("interstitial test-interstitial-unit shown", Said);
		Assert.Equal(best, PlayerPrefs.GetInt("bestscore"));
		Assert.Equal(new[]{ score.ToString(), best.ToString(), best.ToString() }, st._HUD.Select(t => t.text));
		var banner = Named("_newbestscore").GetComponent<Image>();
		Assert.Equal(newbest, banner.gameObject.activeSelf);
		Host.Wait(1);
		// Within a second, a shown banner slides right to x -477 or more.
		Assert.Equal(newbest, banner.rectTransform.localPosition.x >= -477);
	}

	[Fact]
	public void Lives_stop_at_zero_while_missed_rows_follow(){
		StartGame();
		// Five misses against three lives: the later misses leave lives at 0 and must not throw.
		for(int i = 0; i < 5; i++) MissGood();
		Assert.True(Named("_gameover").activeSelf);
		Assert.Equal(0, Lives);
		Assert.DoesNotContain("Exception", Said);
	}

	[Fact]
	public void Retry_from_game_over_and_from_pause_starts_over(){
		StartGame();
		TapGood();
		for(int i = 0; i < 3; i++) TapBad();
		// Retry runs the game reset and then the music reset, which plays the theme once more.
		int themes = Count("play theme");
		Host.Press("retry");
		Assert.False(Named("_gameover").activeSelf);
		Assert.Equal("0", gc._ui_score.text);
		Assert.Equal(3, Lives);
		Assert.Equal(themes + 1, Count("play theme"));
		TapGood();
		Host.Press("pause");
		// Restart from pause resets the score and the style, and puts timeScale back to 1 from the
		// pause's 0.
		Host.Press("restart");
		Assert.Equal(0, gc._score);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Named("_pausehud").activeSelf);
		Assert.Equal(0, st._style_selected);
		TapGood();
	}

	[Fact]
	public void Pause_stops_time_and_resume_goes_on_and_exit_quits(){
		StartGame();
		Host.Press("pause");
		// With timeScale 0, the stub's deltaTime is 0, so Speed() reads 0 until resume.
		Assert.Equal(0, Time.timeScale);
		Assert.True(mc._theme.mute);
		Assert.False(gc.enabled);
		Assert.True(Named("_pausehud").activeSelf);
		Assert.Equal(0, Speed());
		Host.Press("resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(mc._theme.mute);
		Assert.False(Named("_pausehud").activeSelf);
		Assert.True(Speed() > 0);
		Host.Press("pause");
		Host.Press("exit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void Music_and_effects_toggles(){
		ToGame();
		// Press hits the first active music button, the menu's, yet both music buttons switch
		// sprites.
		Host.Press("music");
		Assert.Equal(0, mc._theme.volume);
		Assert.All(mc._bt.Take(2), b => Assert.Equal("music off", b.GetComponent<Image>().sprite.name));
		// With music off, _resetmusic plays nothing, so only the play at scene build is counted.
		// With music back on at 0.8, it plays again.
		mc._resetmusic();
		Assert.Equal(1, Count("play theme"));
		Host.Press("music");
		Assert.Equal(0.8f, mc._theme.volume);
		Assert.Equal("music on", mc._bt[1].GetComponent<Image>().sprite.name);
		mc._resetmusic();
		Assert.Equal(2, Count("play theme"));
		Host.Press("effects");
		Assert.All(mc._bt.Skip(2), b => Assert.Equal("effects off", b.GetComponent<Image>().sprite.name));
		// With effects off, good and bad taps play no sound.
		Host.Press("play");
		Host.Wait(1);
		TapGood();
		TapBad();
		Assert.DoesNotContain("play good", Said);
		Assert.DoesNotContain("play bad", Said);
	}

	[Fact]
	public void Stage_builder_builds_and_recolours(){
		ToGame();
		// There are four stage lines and 20 rows of three gems each. The lives are the one
		// _attemp_icon plus two clones, each 100 wide.
		Assert.Equal(4, st._lines.Count);
		Assert.Equal(20, gc._g_lines.Count);
		Assert.All(gc._g_lines, l => Assert.Equal(3, l._gems.Count(g => g != null)));
		Assert.Equal(new[]{ "_attemp_icon", "_attemp_icon_clone", "_attemp_icon_clone" }, gc._attempts.Select(a => a.name));
		Assert.All(gc._attempts, a => Assert.Equal(100, a.GetComponent<Image>().rectTransform.sizeDelta.x));
		st._style_selected = 2;
		// Rebuilding at style C keeps 20 × 3 = 60 gems tagged _badgem and still three life icons,
		// now in C's green.
		st.updatestyle(true);
		Assert.Equal(60, GameObject.FindGameObjectsWithTag("_badgem").Length);
		Assert.Equal(3, gc._attempts.Count);
		Assert.Equal(new Color(0, 1, 0), gc._attempts[2].GetComponent<Image>().color);
		Assert.Equal(new Color(0, 0.2f, 0), Camera.main.backgroundColor);
		Assert.False(Named("_background").activeSelf);
		st._style_selected = 1;
		// updatestyle(false) at style B recolours the lines and gems, and B's pingpong colours
		// turn the background back on.
		st.updatestyle(false);
		Assert.Equal(new Color(1, 1, 0), st._lines[3].GetComponent<Renderer>().sharedMaterial.color);
		Assert.All(gc._gems, g => Assert.StartsWith("badB", g.GetComponent<SpriteRenderer>().sprite.name));
		Assert.Equal(st._styles_stage[1]._Background_color_pingpong, st._backpingpong._color_list);
		Assert.True(Named("_background").activeSelf);
	}

	[Fact]
	public void Touch_zone_draws_its_band_and_ignores_taps_outside_it(){
		StartGame();
		var zone = GameObject.Find("_touchzone").GetComponent<_touch_zone>();
		// The band's lines lie at y -4 and 0, that is, -2 ± 4 / 2, and end at x ±2.92, inside the
		// camera's -3 to 3.
		Assert.Equal(new Vector3(-2.92f, -4, -0.5f), zone._lines[0].GetPosition(1));
		Assert.Equal(new Vector3(2.92f, 0, -0.5f), zone._lines[1].GetPosition(0));
		Assert.Equal(zone._Color_Touch_Zone, zone._lines[1].sharedMaterial.color);
		Assert.Equal(new Vector3(1, 2, 0), zone._center.localScale);
		Assert.Equal(0.5f, zone._center.Find("_sprite").GetComponent<SpriteRenderer>().color.a);
		Transform above = null;
		// This looks for a live gem between y 0.5 and 4.5, above the band. Clicking it must
		// neither take it nor score.
		Until(() => (above = Lowest("_gem", g => g.position.y > 0.5f && g.position.y < 4.5f)) != null);
		Click(above);
		Assert.Equal("_gem", above.tag);
		Assert.Equal(0, gc._score);
	}

	[Fact]
	public void Background_spins_and_ping_pongs_its_colour(){
		ToGame();
		var back = st._backpingpong;
		Assert.Equal(PingPongA, back._color_list);
		var material = back.GetComponent<Renderer>().material;
		Host.Frame();
		float turn = back.transform.eulerAngles.y;
		var colour = material.GetColor("_EmissionColor");
		Host.Wait(1);
		Assert.True(back.transform.eulerAngles.y > turn);
		var now = material.GetColor("_EmissionColor");
		Assert.NotEqual(colour, now);
		// Both style A colours have blue 0.5 and green 0 or 0.5, so the ping-pong keeps blue at
		// 0.5 and green in that range.
		Assert.InRange(now.g, 0, 0.5f);
		Assert.Equal(0.5f, now.b);
	}
}
