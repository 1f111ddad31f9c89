using UnityEngine;

//This class receives the platform's replay recording results
public class PlatformCallback : MonoBehaviour {

	//those buttons will switch their status according to the result of start recording.
	public  GameObject StartRecord;
	public  GameObject StopRecord;

	/// <summary>
	/// Each callback sets RecordState and swaps the buttons so only the action that is possible is
	/// shown.
	/// </summary>
	public void StartRecordingSuccess ()
	{
		ReplayManager.RecordState = true;

		//UI behaviors:
		StartRecord.SetActive (false);
		StopRecord.SetActive (true);
	}

	public void StartRecordingFail ()
	{
		ReplayManager.RecordState = false;

		//UI behaviors:
		StartRecord.SetActive (true);
		StopRecord.SetActive (false);
	}

	public void StopRecordingSuccess ()
	{
		ReplayManager.RecordState = false;

		//UI behaviors:
		StartRecord.SetActive (true);
		StopRecord.SetActive (false);
	}

	/// <summary>
	/// If stopping fails, recording is still treated as running, so the stop button stays
	/// available.
	/// </summary>
	public void StopRecordingFail ()
	{
		ReplayManager.RecordState = true;

		//UI behaviors:
		StartRecord.SetActive (false);
		StopRecord.SetActive (true);
	}	
}
