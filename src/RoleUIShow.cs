using UnityEngine;

/// <summary>
/// One role's item in the carousel: its lock shows while the role is locked.
/// </summary>
public class RoleUIShow : MonoBehaviour
{
	public int        RoleID;
	public GameObject Lock;

	public void SetShowState ()
	{
		Lock.SetActive (!UserDataManager.Instance.GetUnlockRoleList ().Contains (RoleID));
	}
}
