/*
 * Keeps its GameObject alive across scene loads, starting from Awake.
 */
using UnityEngine;

public class DontDestroyObject : MonoBehaviour {
	
	public DontDestroyObject () {}

	void Awake () {
		// ゲーム移行でも破棄されないようにする
		DontDestroyOnLoad(gameObject);
	}
}
