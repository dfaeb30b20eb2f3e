/*
 * Works like GimmicGroup but for item close-ups. Each direct child is one item view, hidden at
 * Start, and GimmicItemDisp shows the view whose name matches an item box name. ObjGroup holders
 * on children and grandchildren are gathered for handler lookup by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GimmicItemGroup : MonoBehaviour
{
	private GameObject GameManager;
	
	public GameObject[] GimmicObj;

	private string GimmicUpName = string.Empty;

	private string StageName = string.Empty;
	
	private List<ObjGroup> obj_group = new List<ObjGroup>();

	public List<ObjGroup> eventlist
	{		
		get {return obj_group;}
	}
	
	public void GimmicItemDisp(string ItemBoxName){		
		
		// The previous item view is closed and reported first, so at most one view is open. Every
		// child is then inactive, so the first child with a matching name is shown; if none
		// matches, all stay hidden.
		GimmicItemUnDisp();

		for (int i = 0; i < GimmicObj.Length; i++) {
			if(!GimmicObj[i].activeSelf){				
				if(ItemBoxName == GimmicObj[i].name){
					GimmicObj[i].SetActive(true);
					break;
				}
			} 
		}		
	}

	/// <summary>
	/// Reports each closed item view name to NGUIManager and GM_Base.
	/// </summary>
	public void GimmicItemUnDisp(){		
		for (int i = 0; i < GimmicObj.Length; i++) {			
			if(GimmicObj[i].activeSelf){
				GimmicObj[i].SetActive(false);						
				Singleton <NGUIManager>.Instance.GimmicItemName(GimmicObj[i].name);
				Singleton <GM_Base>.Instance.GimmicItemUnDisp(GimmicObj[i].name);
			}
		}		
	}
		
	private void Awake()
	{					
		foreach (Transform t in transform.Cast<Transform>().OrderBy(t => t.name))
		{			
			ObjGroup grp = t.GetComponent<ObjGroup>();
			if (grp != null && !obj_group.Contains(grp)) {obj_group.Add(grp);}					

			foreach (Transform t2 in t.Cast<Transform>().OrderBy(t2 => t2.name))
			{				
				grp = t2.GetComponent<ObjGroup>();
				if (grp != null && !obj_group.Contains(grp)) {obj_group.Add(grp);}				
			}			
		}
	}		
	
	private void Start(){
		
		GimmicObj = new GameObject[transform.childCount];		
		for (int i = 0; i < GimmicObj.Length; i++) {
			GimmicObj[i] = transform.GetChild(i).gameObject;
			GimmicObj[i].SetActive(false);
		}
	}		

	/// <summary>
	/// Searches by GameObject name through the name-ordered groups and returns null when nothing
	/// matches.
	/// </summary>
	public GimmicEventBase GetGimmicEvent(string name){
		
		for (int i = 0; i < obj_group.Count; i++) {
			for (int j = 0; j < obj_group[i].eventlist.Count; j++) {
				if(obj_group[i].eventlist[j].name == name){
					return obj_group[i].eventlist[j];
				}
			}
		}		
		return	null;
	}
}
