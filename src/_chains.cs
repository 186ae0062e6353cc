/*
 * Serializable combo settings with a name, colour, tap count and multiplier, listed in
 * _stage_design._chains_combo.
 */
using UnityEngine;

[System.Serializable]
public class _chains{
	public string _chain_name;
	public Color _chain_color;
	public int _taps_to_chain;
	public int _multiplicate_tap;
}
