/*
 * Places a horizontal touch band whose bottom is _position_zone minus half of _height_zone and
 * whose top is _position_zone plus half of it. Awake sends these bounds to _gamecontroll on
 * "_Game". _update_zone draws the two border lines and sizes the centre fill.
 */
using UnityEngine;

public class _touch_zone : MonoBehaviour {

	[HideInInspector]
	public LineRenderer[] _lines;
	[Range(-4f,4f)]
	public float _position_zone;
	[Range(0.5f,5f)]
	public float _height_zone;
	[HideInInspector]
	public Transform _center;
	public Color _Color_Touch_Zone;
	// Use this for initialization
	void Awake () {
		// For example, position 1 with height 2 gives a bottom of 0 and a top of 2.
		float _init=_height_zone/2;
		_init=_position_zone-_init;
		float _end=_height_zone/2;
		_end=_position_zone +_end;
		GameObject _padre=GameObject.Find("_Game");
		_padre.GetComponent<_gamecontroll>()._usetouchezone(_end,_init);
	}
	
	

	public void _update_zone () {
		float _init=_height_zone/2;
		_init=_position_zone-_init;
		float _end=_height_zone/2;
		_end=_position_zone +_end;
		// Border lines span x from -2.92 to 2.92 at z -0.5, in front of the gems at z 0.
		_lines[0].SetPosition(0,new Vector3(2.92f,_init,-0.5f));
		_lines[0].SetPosition(1,new Vector3(-2.92f,_init,-0.5f));
		_lines[1].SetPosition(0,new Vector3(2.92f,_end,-0.5f));
		_lines[1].SetPosition(1,new Vector3(-2.92f,_end,-0.5f));

		_lines[0].sharedMaterial.color=_Color_Touch_Zone;
		_lines[1].sharedMaterial.color=_Color_Touch_Zone;
		// The centre is scaled to half the band height and anchored at the top edge.
		_center.localScale=new Vector3(1,_height_zone/2,0);
		_center.position=new Vector3(0,_end,0);
		Color _back=_Color_Touch_Zone;
		// The fill uses the zone colour at half opacity.
		_back.a=0.5f;
		_center.Find("_sprite").GetComponent<SpriteRenderer>().color=_back;
	}
}
