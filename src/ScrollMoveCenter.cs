using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The role carousel: the role whose item is nearest the centre is the one that the menu's choose
/// and unlock buttons act on. Setting IsMove snaps the content onto it and refreshes them.
/// </summary>
public class ScrollMoveCenter : MonoBehaviour
{
	[HideInInspector]
	public bool IsMove = false;

	void Start ()
	{
		MoveTo (UserDataManager.Instance.CurrentRole);
		IsMove = true;
	}

	void Update ()
	{
		if (IsMove) {
			var main     = MainManager.Instance;
			var roleId   = GetRoleID ();
			var unlocked = UserDataManager.Instance.GetUnlockRoleList ().Contains (roleId);
			MoveTo (roleId);
			main.roleCreate.RoleGameObjList[roleId - 1].GetComponent<RoleUIShow> ().SetShowState ();
			main.bot_choose.GetComponent<Button> ().interactable = unlocked;
			main.bot_unlock.GetComponent<Button> ().interactable = !unlocked;
			IsMove = false;
		}
	}

	/// <summary>
	/// The 1-based id of the role nearest the centre: role n sits there when the content is at
	/// x = -(n - 1) * ItemSpacing.
	/// </summary>
	public int GetRoleID ()
	{
		var content = MainManager.Instance.roleCreate;
		var id      = (int)Math.Round (-content.transform.localPosition.x / content.ItemSpacing) + 1;
		return Math.Clamp (id, 1, UserDataManager.RoleCoin.Length);
	}

	private void MoveTo (int roleId)
	{
		var content = MainManager.Instance.roleCreate;
		var y       = content.transform.localPosition.y;
		content.transform.localPosition = new Vector3 (-(roleId - 1) * content.ItemSpacing, y, 0);
	}
}
