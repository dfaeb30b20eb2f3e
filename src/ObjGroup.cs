/*
 * Gathers the GimmicEventBase components of its children and grandchildren into one list, sorted
 * by object name at each level, and the eventlist property hands that list out directly.
 */
using UnityEngine;
using System.Collections.Generic;  //System.Collection.Generic名前空間の明示
using System.Linq;

/// <summary>
/// 子GroupのGimmicEventBaseを格納するクラス
/// </summary>
public class ObjGroup : MonoBehaviour
{
	private List<GimmicEventBase>gimmic_group = new List<GimmicEventBase>();
	
	
	public List<GimmicEventBase> eventlist{
		get{return this.gimmic_group;}
	}
	
	/// <summary>
	/// The order is depth-first: a child, then its own children, then the next child. Contains
	/// keeps a component from being listed twice, and deeper descendants are not scanned.
	/// </summary>
	void Awake()
	{
		 //並び替え
		 foreach(Transform parenttransform in transform.Cast<Transform>().OrderBy(t => t.name))
		 {
		 	 GimmicEventBase _event = parenttransform.GetComponent<GimmicEventBase>();
		 	 
		 	 //親にEventBase系コンポーネントがある場合は登録
		 	 if(_event != null && gimmic_group.Contains(_event) == false){
		 	 	gimmic_group.Add(_event);
		 	 }
		 	 
		 	 //子供に対する並び替え
		 	 foreach(Transform childtransform in parenttransform.Cast<Transform>().OrderBy(t => t.name)){
		 	 	_event = childtransform.GetComponent<GimmicEventBase>();
		 	 	
		 	 	if(_event != null && gimmic_group.Contains(_event) == false){
		 	 		gimmic_group.Add(_event);
		 	 	}
		 	 }
		 }
	}
}
