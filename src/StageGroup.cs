/*
 * Collects the ObjGroup components of its children and grandchildren in the same name-sorted,
 * depth-first way that ObjGroup uses for events, and lets callers find a GimmicEventBase by object
 * name across all those groups.
 */
using UnityEngine;
using System.Collections.Generic;  //System.Collection.Generic名前空間の明示
using System.Linq;

/// <summary>
/// 子に存在するGroupObjを管理するシーン上のオブジェクトにつけてください
/// </summary>
public class StageGroup : MonoBehaviour
{
	private List<ObjGroup>obj_group = new List<ObjGroup>();

	//連想配列
	private Dictionary<string ,GimmicEventBase> _eventlist 
		= new Dictionary<string ,GimmicEventBase>();
	
	public List<ObjGroup> eventlist{
		get{return this.obj_group;}
	}

	public Dictionary<string ,GimmicEventBase> EventList
	{
		get { return _eventlist; }
	}
	
	void Awake()
	{
		 //並び替え
		 foreach(Transform parenttransform in transform.Cast<Transform>().OrderBy(t => t.name))
		 {
		 	 ObjGroup _group = parenttransform.GetComponent<ObjGroup>();

		 	 if(_group != null && obj_group.Contains(_group) == false){
		 	 	obj_group.Add(_group);
		 	 }
		 	 
		 	 //子供に対する並び替え
		 	 foreach(Transform childtransform in parenttransform.Cast<Transform>().OrderBy(t => t.name)){
		 	 	_group = childtransform.GetComponent<ObjGroup>();

		 	 	if(_group != null && obj_group.Contains(_group) == false){
		 	 		obj_group.Add(_group);
		 	 	}
		 	 }
		 }
	}

	/// <summary>
	/// 名前からGimmicEventbaseを取得
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public GimmicEventBase GetGimmicEvent(string name)
	{
		// Searches the groups in list order and returns the first event whose object name matches,
		// or null when none does.
		for (int i = 0; i < obj_group.Count; i++)
		{
			// This local is the group's event list, not the dictionary field of the same name.
			var _eventlist = this.obj_group[i].eventlist;

			for (int j = 0; j < _eventlist.Count; j++)
				if (_eventlist[j].name == name)
				{
					return this.obj_group[i].eventlist[j];
				}
		}

		return null;
	}

	public GimmicEventBase _GetGimmicEvent(string name)
	{
		// The dictionary indexer throws KeyNotFoundException for a name that is not in it, rather
		// than returning null.
		return _eventlist[name];
	}
}
