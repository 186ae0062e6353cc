/*
 * Serializable settings for one level style, holding gem sprites, gem speed, colours, a score
 * value and ping-pong background colours, edited as entries of _stage_design._styles_stage.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class _custom_design{
	[Header ("Level Style")]
	public Sprite[] _bad_gems_colors;
	public Sprite _good_gem_color;
	[Range(0.05f,0.15f)]
	public float _speed_gems;
	public Color _line_color;
	public Color _background_color;
	public int _max_score_level;
	public Color _HUD_color;
	public Color[] _Background_color_pingpong;
}
