// Stand-in for the in-app billing plugin's InitSingleton component: there is no store here, so every
// purchase answers unpaid: it is logged as refused and no success is sent.
using UnityEngine;

public class InitSingleton : MonoBehaviour
{
	public void Purchase (string productId)
	{
		Debug.Log ("InitSingleton: purchase of " + productId + " refused: not paid");
	}
}
