// Stand-in for the scene-manager asset, not the asset itself: screens and levels load as scenes of the
// same name, and the next level is the one after the current one in the host's ordered list.
using System;
using UnityEngine;

public class SMGameEnvironment {

	public static SMGameEnvironment Instance = new SMGameEnvironment();

	public SMSceneManager SceneManager = new SMSceneManager();
}

public class SMSceneManager {

	// The levels in order, set by the host.
	public string[] levels = new string[0];

	public void LoadScreen(string screenId) {
		Application.LoadLevel(screenId);
	}

	public void LoadLevel(string levelId) {
		Application.LoadLevel(levelId);
	}

	public void LoadNextLevel() {
		Application.LoadLevel(levels[Array.IndexOf(levels, Application.loadedLevelName) + 1]);
	}
}

public interface SMILevelProgress {
}
