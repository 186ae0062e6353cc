/*
 * The start: plays the engine's part. It loads scene 0 of the build list (Scenes.cs), then reads
 * one command a line from standard input:
 *   wait S      runs S seconds of frames, 60 a second
 *   click X Y   a mouse click at screen pixel X, Y (origin bottom left) in the next frame
 *   press NAME  presses the active button of that name, then runs one frame
 *   show        prints what the screen shows
 * End of input, or the game's exit button, ends it. Debug.Log lines print as they happen.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main(){
		Scenes.Register();
		Host.LoadScene(0);
		string line;
		while(!Host.quit && (line = Console.ReadLine()) != null){
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(w.Length == 0) continue;
			if(w[0] == "wait" && w.Length == 2) Host.Wait(Number(w[1]));
			else if(w[0] == "click" && w.Length == 3) Host.Click(Number(w[1]), Number(w[2]));
			else if(w[0] == "press" && w.Length == 2){
				if(!Host.Press(w[1])) Console.WriteLine("no active button " + w[1]);
			}
			else if(w[0] == "show") Show();
			else Console.WriteLine("commands: wait S | click X Y | press NAME | show");
		}
	}
	static float Number(string s){
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
	static void Show(){
		var active = Host.objects.Where(g => g.activeInHierarchy).ToList();
		foreach(var t in active.Select(g => g.GetComponent<Text>()).Where(t => t != null)) Console.WriteLine("text " + t.name + ": " + t.text);
		foreach(var i in active.Select(g => g.GetComponent<Image>()).Where(i => i != null && i.sprite != null)) Console.WriteLine("image " + i.name + ": " + i.sprite.name);
		var cam = Camera.main;
		foreach(var s in active.Select(g => g.GetComponent<SpriteRenderer>()).Where(s => s != null && s.sprite != null)){
			var p = cam.WorldToScreenPoint(s.transform.position);
			if(p.x >= 0 && p.x <= cam.pixelWidth && p.y >= 0 && p.y <= cam.pixelHeight) Console.WriteLine(string.Format("sprite {0} at {1:F0} {2:F0}", s.sprite.name, p.x, p.y));
		}
		if(Admob.bannerView != null && Admob.bannerView.shown) Console.WriteLine("ad banner shown");
		if(Admob.nativeExpressAdView != null && Admob.nativeExpressAdView.shown) Console.WriteLine("ad native express shown");
		Console.WriteLine("background " + cam.backgroundColor);
	}
}
