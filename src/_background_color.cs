/*
 * Each physics step spins the object about its up axis and fades its emission colour between the
 * two listed colours, _color_change_time seconds each way.
 */
using UnityEngine;

public class _background_color : MonoBehaviour {
	public Color[] _color_list = new Color[2];
	public float _color_change_time = 5F;
	public float _rotation_speed = 5F;

	// Update is called once per frame
	void FixedUpdate () {
		transform.Rotate (Vector3.up * _rotation_speed * Time.deltaTime);
		this.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.Lerp (_color_list [0], _color_list [1], Mathf.PingPong(Time.time / _color_change_time, 1)));
	}
}
