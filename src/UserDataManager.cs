using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Saved player data: read from PlayerPrefs when Instance is first used, written back by Save.
/// Unlocked roles are stored at once by UnlockRole and UnlockAllRole.
/// </summary>
public class UserDataManager
{
	private static UserDataManager instance;

	// Role prices by role id - 1: coins below 10000; 10000 + n marks the paid role sold as "role_n".
	public static int[]    RoleCoin = new int[]{0,100,200,400,600,800,1000,1500,2000,10001,10002,10003};
	public static string[] AIds     = new string[]{"ACHIEVEMENT_ID_1","ACHIEVEMENT_ID_2","ACHIEVEMENT_ID_3","ACHIEVEMENT_ID_4","ACHIEVEMENT_ID_5","ACHIEVEMENT_ID_6"};
	// The UI's reference width.
	public static float    width    = 640;

	public int    LastScore;
	public int    GameCount;
	public int    MaxScore;
	public int    GameCoin;
	public int    CurrentRole;
	public bool   SoundOnOff;
	public int    ADTime;
	public int    ADCount;
	public string Language;

	public static UserDataManager Instance
	{
		get {
			if (instance == null) {
				instance = new UserDataManager ();
			}
			return instance;
		}
	}

	private UserDataManager ()
	{
		LastScore   = PlayerPrefs.GetInt ("LastScore", 0);
		GameCount   = PlayerPrefs.GetInt ("GameCount", 0);
		MaxScore    = PlayerPrefs.GetInt ("MaxScore", 0);
		GameCoin    = PlayerPrefs.GetInt ("GameCoin", 0);
		CurrentRole = PlayerPrefs.GetInt ("CurrentRole", 1);
		SoundOnOff  = PlayerPrefs.GetInt ("SoundOnOff", 1) == 1;
		ADTime      = PlayerPrefs.GetInt ("ADTime", 0);
		ADCount     = PlayerPrefs.GetInt ("ADCount", 0);
		Language    = PlayerPrefs.GetString ("Language", "");
	}

	public void Save ()
	{
		PlayerPrefs.SetInt ("LastScore", LastScore);
		PlayerPrefs.SetInt ("GameCount", GameCount);
		PlayerPrefs.SetInt ("MaxScore", MaxScore);
		PlayerPrefs.SetInt ("GameCoin", GameCoin);
		PlayerPrefs.SetInt ("CurrentRole", CurrentRole);
		PlayerPrefs.SetInt ("SoundOnOff", SoundOnOff ? 1 : 0);
		PlayerPrefs.SetInt ("ADTime", ADTime);
		PlayerPrefs.SetInt ("ADCount", ADCount);
		PlayerPrefs.SetString ("Language", Language);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Role 1 is unlocked from the first start.
	/// </summary>
	public List<int> GetUnlockRoleList ()
	{
		return ReadList ("UnlockRoleList", "1");
	}

	public void UnlockRole (int id)
	{
		StoreRoleList (GetUnlockRoleList ().Union (new int[] { id }));
	}

	public void UnlockAllRole ()
	{
		StoreRoleList (GetUnlockRoleList ().Union (Enumerable.Range (1, RoleCoin.Length)));
	}

	private static void StoreRoleList (IEnumerable<int> list)
	{
		PlayerPrefs.SetString ("UnlockRoleList", string.Join (",", list));
		PlayerPrefs.Save ();
	}

	public int GetRoleCoin (int id)
	{
		return RoleCoin[id - 1];
	}

	/// <summary>
	/// The achievement numbers that the game scene has saved.
	/// </summary>
	public List<int> GetUnlockAchievementList ()
	{
		return ReadList ("UnlockAchievementList", "");
	}

	private static List<int> ReadList (string key, string first)
	{
		return PlayerPrefs.GetString (key, first).Split (new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select (int.Parse).ToList ();
	}
}
