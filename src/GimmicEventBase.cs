/*
 * Routes a tap to the handler that stage code assigned. It can then swap the close-up view to
 * UpObj and report the switch to GM_Base and NGUIManager.
 */
using UnityEngine;
using System;

public class GimmicEventBase : MonoBehaviour
{
	private GimmicGroup gimmic;

	public Action DownEvent{ get; set; }

	public Action UpEvent{ get; set; }

	[SerializeField]
	private GameObject UpObj;
	
	protected virtual void Awake()
	{	
	}

	protected virtual void Start()
	{
		gimmic = GameObject.FindGameObjectWithTag("GimmicGroup").GetComponent<GimmicGroup>();
	}

	public virtual void ButtonDown()
	{
		ButtonTweenScale Scale = this.gameObject.GetComponent<ButtonTweenScale>();
		if(Scale != null) {
			Scale.StarUp();
		}
			
		// With no DownEvent nothing runs, not even the UpObj switch; the handler always runs
		// before the view changes.
		if (DownEvent != null)
		{
			DownEvent();

			if (UpObj != null){
				gimmic.GimmicUnDisp();
				UpObj.SetActive(true);
				Singleton<GM_Base>.Instance.GimmicDisp(UpObj.name);				
				Singleton<NGUIManager>.Instance.GimmicDisp();
			}
		}			
	}

	public virtual void ButtonUp()
	{			
		if (UpEvent != null)
		{
			UpEvent();
		}
	}
}
