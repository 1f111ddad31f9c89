// Stand-in for the screen-recording plugin (ReplayManager): nothing is recorded here. Recording is
// supported, and starting or stopping answers the object named PlatformCallback with success.
using UnityEngine;

public static class ReplayManager
{
	public static bool RecordState;

	public static bool IsSupportReplay () { return true; }
	public static void StartRecording () { Answer ("StartRecordingSuccess"); }
	public static void StopRecording () { Answer ("StopRecordingSuccess"); }

	static void Answer (string method)
	{
		var receiver = GameObject.Find ("PlatformCallback");
		if (receiver != null) receiver.SendMessage (method);
	}
}
