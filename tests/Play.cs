/*
 * What every test starts from: the example's build list loaded at scene 0, with the printed log
 * kept, and the few moves a player makes (wait, tap a gem inside the touch zone, press a button).
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable {
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();
	protected _gamecontroll gc;
	protected _stage_design st;
	protected music_control mc;

	protected Play(){
		Console.SetOut(log);
		Time.timeScale = 1;
		Host.quit = false;
		PlayerPrefs.DeleteAll();
		Admob.nativeExpressAdView = null;
		Scenes.Register();
		Host.LoadScene(0);
	}
	public void Dispose(){
		Console.SetOut(console);
	}
	/// <summary>Waits out the splash.</summary>
	protected void ToGame(){
		Host.Wait(2.1f);
		var game = GameObject.Find("_Game");
		gc = game.GetComponent<_gamecontroll>();
		st = game.GetComponent<_stage_design>();
		mc = game.GetComponent<music_control>();
	}
	/// <summary>The splash, then play pressed and the menu gone.</summary>
	protected void StartGame(){
		ToGame();
		Host.Press("play");
		Host.Wait(1.1f);
	}
	protected static GameObject Named(string name){
		return Host.objects.First(g => g.name == name);
	}
	protected int Lives { get { return gc._attempts.Count(a => a.activeSelf); } }
	protected string Said { get { return log.ToString(); } }
	protected int Count(string line){
		return Said.Split('\n').Count(l => l.Trim() == line);
	}
	protected bool InZone(Transform gem){
		return gem.position.y < -0.5f && gem.position.y > -3.5f;
	}
	/// <summary>The lowest gem with that tag that the filter takes, if any.</summary>
	protected Transform Lowest(string tag, Func<Transform, bool> where){
		return gc._gems.Where(g => g.tag == tag && where(g)).OrderBy(g => g.position.y).FirstOrDefault();
	}
	protected void Click(Transform gem){
		var p = Camera.main.WorldToScreenPoint(gem.position);
		Host.Click(p.x, p.y);
	}
	/// <summary>Waits for a good gem inside the zone and taps it until the game takes the tap.</summary>
	protected Transform TapGood(){
		for(int i = 0; i < 1500; i++){
			var gem = Lowest("_gem", InZone);
			if(gem == null){ Host.Frame(); continue; }
			Click(gem);
			if(gem.tag == "_badgem") return gem;
		}
		throw new Exception("no good gem came into the zone");
	}
	protected void TapBad(){
		Click(Lowest("_badgem", InZone));
	}
	/// <summary>Runs frames until done, for a minute of game time at most.</summary>
	protected static void Until(Func<bool> done){
		for(int i = 0; !done(); i++){
			if(i == 3600) throw new Exception("a minute of game time went by in vain");
			Host.Frame();
		}
	}
	/// <summary>Runs frames until the row of the lowest good gem leaves the bottom.</summary>
	protected void MissGood(){
		Transform gem = null;
		Until(() => (gem = Lowest("_gem", g => true)) != null);
		float y = gem.position.y;
		Until(() => { bool back = gem.position.y > y; y = gem.position.y; return back; });
	}
	/// <summary>How far the rows move in one frame.</summary>
	protected float Speed(){
		var gem = gc._gems.First(g => g.position.y > 0 && g.position.y < 20);
		float y = gem.position.y;
		Host.Frame();
		return y - gem.position.y;
	}
}
