/*
 * Keeps a single tagged table object alive across scene loads, destroying any extra copy as it
 * wakes.
 */
using UnityEngine;

public class DiceRollTable_DontDestroyScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {	
		GameObject[] objects =
			GameObject.FindGameObjectsWithTag("DiceRollTable");
		if (objects.Length > 1) {

			Destroy(this.gameObject);
		}
		else {
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	void Start () {
		
	}

	void Update () {
		
	}
}
