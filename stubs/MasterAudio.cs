// Stand-in for Master Audio, not Master Audio itself: the two volumes, and sounds named on standard error.
using System;

public static class MasterAudio {

	public static float MasterVolumeLevel;

	public static float PlaylistMasterVolume;

	public static void PlaySound(string sType) {
		Console.Error.WriteLine("sound: " + sType);
	}
}
