using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the carousel content with one item per role, in role order and ItemSpacing apart, each with
/// a lock child and a RoleUIShow for its role id.
/// </summary>
public class RoleCreate : MonoBehaviour
{
	public float ItemSpacing = 200;

	[HideInInspector]
	public List<GameObject> RoleGameObjList = new List<GameObject> ();

	void Start ()
	{
		for (int i = 0; i < UserDataManager.RoleCoin.Length; i++) {
			var item = new GameObject ("Role" + (i + 1));
			item.transform.parent        = transform;
			item.transform.localPosition = new Vector3 (i * ItemSpacing, 0, 0);
			var show  = item.AddComponent<RoleUIShow> ();
			show.RoleID = i + 1;
			show.Lock   = new GameObject ("Lock");
			show.Lock.transform.parent = item.transform;
			show.SetShowState ();
			RoleGameObjList.Add (item);
		}
	}
}
