/*
 * Holds a stage's close-up views as direct children, hides them all at Start and shows one by
 * name. It also collects the ObjGroup event holders beneath it so stage code can look up tap
 * handlers by name. RedisplayCheck and Redisplay together remember the open view and reopen it, or
 * a mapped view.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GimmicGroup : MonoBehaviour
{
	public GameObject[] GimmicObj;

	public string GimmicUpName = string.Empty;

	private string StageName = string.Empty;
			
	private List<ObjGroup> obj_group = new List<ObjGroup>();

	public List<ObjGroup> eventlist
	{		
		get {return obj_group;}
	}

	/// <summary>
	/// Takes the name of the last active child. DrawerBottom and ShelfTenkey map to DrawerShelf and
	/// BoxTenkey maps to BoxTenkeyUp, returning true; any other name returns false with
	/// GimmicUpName left as found.
	/// </summary>
	public bool RedisplayCheck(){		
		for (int i = 0; i < GimmicObj.Length; i++) {			
			if(GimmicObj[i].activeSelf){
				GimmicUpName = GimmicObj[i].name;				
			}
		}
		
		if(GimmicUpName == "DrawerBottom" 
		   || GimmicUpName == "ShelfTenkey"){
			GimmicUpName = "DrawerShelf";
			return	true;
		}
		
		if(GimmicUpName == "BoxTenkey"){
			GimmicUpName = "BoxTenkeyUp";
			return	true;
		}
		return	false;
	}
	
	public void Redisplay(){
		for (int i = 0; i < GimmicObj.Length; i++) {			
			if(GimmicObj[i].name == GimmicUpName){
				GimmicObj[i].SetActive(true);
				Singleton <GM_Base>.Instance.GimmicName = GimmicUpName;								
				GimmicUpName = string.Empty;				
			} 
		}
		// NGUIManager is notified even when no child matched.
		Singleton <NGUIManager>.Instance.GimmicDisp();
	}
	
	public void GimmicDisp(string Name){
		for (int i = 0; i < GimmicObj.Length; i++) {			
			if(GimmicObj[i].name == Name){				
				GimmicObj[i].SetActive(true);				
				break;
			} 
		}		
	}

	public void GimmicUnDisp(){		
		for (int i = 0; i < GimmicObj.Length; i++) {			
			if(GimmicObj[i].activeSelf){
				GimmicObj[i].SetActive(false);
			} 
		}
	}
		
	private void Awake()
	{					
		// Children and then grandchildren are visited in name order, so GetGimmicEvent returns the
		// first match in that order; the Contains check keeps each ObjGroup only once.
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
		
		StageName = Application.loadedLevelName.Substring(2);
	}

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
