// Stand-in for the ad SDK's LSApi component: no ads are served here. Once initialised, a video is
// playable while none shows or loads; a shown video ends a few seconds later in the frame loop and
// pays the reward callback, then the next one loads for a few seconds.
using System;
using UnityEngine;

public class LSApi : MonoBehaviour
{
	const float VideoSeconds = 3, LoadSeconds = 2;
	bool initialised;
	float showing, loading;
	Action rewardCallback;

	public void InitSdk () { initialised = true; }

	public bool isAdPlayable (int placement) { return initialised && showing <= 0 && loading <= 0; }

	public void ShowVideoAd (int placement)
	{
		if (isAdPlayable (placement)) {
			Debug.Log ("LSApi: video " + placement + " shows");
			showing = VideoSeconds;
		}
	}

	public void SetRewardCallback (Action callback) { rewardCallback = callback; }

	void Update ()
	{
		loading -= Time.deltaTime;
		if (showing > 0 && (showing -= Time.deltaTime) <= 0) {
			loading = LoadSeconds;
			rewardCallback?.Invoke ();
		}
	}
}
