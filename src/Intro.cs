/*
 * Marks the intro as finished on load and loads the scene at build index 245.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	void Awake () {
        GameData.IntroFinished = true;
        Application.LoadLevel(245);
	}
	
	void Update () {
    }

    void OnGUI() {
    }
}
