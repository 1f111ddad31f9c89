using UnityEngine;

/// <summary>
/// The Game scene's manager: holds what the menu and the obstacles hand to the game.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager instance;

	// Set by the menu's StartGame so the Game scene opens with its curtain animation.
	public static bool IsOpenAnim = false;

	public string currentMonsterName;

	public static GameManager Instance
	{
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(GameManager)) as GameManager;
			}
			return instance;
		}
	}
}
