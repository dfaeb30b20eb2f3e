/*
 * Turns mouse presses into gimmick taps. Once InitEnd has been called, each frame converts the
 * pointer to world space, finds a collider on taplayers under it and calls ButtonDown on that
 * object's GimmicEventBase. Moves and releases are detected, but their handlers do nothing;
 * DeviceTap applies the same steps to each touch.
 */
using UnityEngine;

public class InputEventTrigger : MonoBehaviour
{
	public LayerMask taplayers;
	
	private Camera viewcamera;
	
	private bool init;
	
	[SerializeField]
	private GameObject tapprefab;

	private void Awake()
	{					
		viewcamera = GameObject.Find("View Camera").GetComponent<Camera>();
	}
			
	/// <summary>
	/// Until this is called, Update ignores all input.
	/// </summary>
	public void InitEnd()
	{
		init = true;
	}
	
	private void Update()
	{
		if (init){
			UpdateButton();
		}		
	}
	
	public void TapEffect()
	{		
		Vector3 v = Vector3.zero;		
		v = viewcamera.ScreenToWorldPoint(Input.mousePosition);		
		// Spawns the TouchBase resource at the pointer's world position as a tap effect.
		GameObject prefab = (GameObject)Instantiate(Resources.Load("TouchBase"),Vector3.zero,Quaternion.identity);
		prefab.transform.position = v;
	}

	private void UpdateButton()
	{		
		MouseTap();
	}

	private void MouseTap()
	{		
		Vector3 pos = viewcamera.ScreenToWorldPoint(Input.mousePosition);
		// OverlapPoint checks any collider first; the raycast then takes the first hit on
		// taplayers, so a tap on an object outside those layers can still trigger a taplayers
		// object under the same point.
		Collider2D col = Physics2D.OverlapPoint(pos);
		
		if (col != null){									
			// A ray with no direction hits only objects that contain the tap point itself.
			RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, Mathf.Infinity, (int)taplayers);		
			if (hit) {											
				// On the press frame GetMouseButton is also true, so the down check must come
				// first for ButtonDown to fire once per press.
				if(Input.GetMouseButtonDown(0)){
					ButtonDown(hit.transform);
				}else if(Input.GetMouseButton(0)){
					ButtonMove(hit.transform);					
				}else if(Input.GetMouseButtonUp(0)){
					ButtonUp(hit.transform);
				}								
			}			
		}		
	}
	
	private void DeviceTap(){		
		int num = Input.touches.Length;

		if (Input.touches.Length == 0) {
			return;
		}
		
		for(int i = 0; i < num; i++){			
			Touch touchInfo = Input.GetTouch(i);
			
			Vector3 pos = viewcamera.ScreenToWorldPoint(touchInfo.position);
			Collider2D col = Physics2D.OverlapPoint(pos);
			
			if(col != null){			
				RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, Mathf.Infinity, (int)taplayers);								
				if (hit) {					
					// Stationary and Canceled touches are ignored.
					if(touchInfo.phase == TouchPhase.Began){
						ButtonDown(hit.transform);
					}else if(touchInfo.phase == TouchPhase.Moved){
						ButtonMove(hit.transform);						
					}else if(touchInfo.phase == TouchPhase.Ended){
						ButtonUp(hit.transform);
					}										
				}							
			}
		}
	}
	
	private void ButtonDown(Transform other){
		// Objects on taplayers that have no GimmicEventBase are ignored.
		if(other.gameObject.GetComponent<GimmicEventBase>()){
			GimmicEventBase b = other.gameObject.GetComponent<GimmicEventBase>();			
			b.ButtonDown();
		}							
	}
	private void ButtonUp(Transform other){
	}
	private void ButtonMove(Transform other){
	}
}
