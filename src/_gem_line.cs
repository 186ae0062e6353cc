/*
 * One row of gem transforms with one slot per column, filled by _stage_design.creategems.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class _gem_line{
	public Transform[] _gems;
	public _gem_line(Transform[] a){
		_gems=a;
	}
}
