/*
 * Shows up to three collectible cards and the picture each one unlocks, and keeps progress in
 * PlayerPrefs. Each earned card N is stored under key "CardN" with value N, and the running total
 * is stored under "CardGetCnt". Start restores the earned card sprites from these keys, and
 * CardGetAction adds the next card. A touch that ends on a picture collider opens that picture's
 * enlarged view, and PictureUpOff and PicturePopUpOff close the views again and restore the
 * colliders that were turned off.
 */
using UnityEngine;

public class MoviePopUp : MonoBehaviour {

	public GameObject MoviePopUpObj;
	public GameObject MovieAllCollider;
	
	public tk2dSprite[] CardSprite;
	
	private int CardGetCnt;
	
	public GameObject PictureUpObj;
	public GameObject[] PictureObj;
	public GameObject PicturePopUpObj;
	
	public tk2dSprite MovieBtn;
	
	public Camera PictureCamera;
	public Camera PicturePopUpCamera;
	
	// Use this for initialization
	void Start () {
		// Cached here only for the guard in CardGetAction; a missing key reads as 0, so a fresh
		// install starts with no cards.
		CardGetCnt = PlayerPrefs.GetInt("CardGetCnt");
		
		if(PlayerPrefs.GetInt("Card1")==1)
		{
			CardSprite[0].collider.enabled = true;
			CardSprite[0].SetSprite("movie_card_1");
		}		
		if(PlayerPrefs.GetInt("Card2")==2)
		{
			CardSprite[1].collider.enabled = true;
			CardSprite[1].SetSprite("movie_card_2");
		}		
		if(PlayerPrefs.GetInt("Card3")==3)
		{
			CardSprite[2].collider.enabled = true;
			CardSprite[2].SetSprite("movie_card_3");
		}
		// Deactivates the whole object right after restoring; Update does not run until something
		// activates it again.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0)
		{
			// タッチ状態が取得できた時
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// Only the first touch is tested, and only on the frame it ends, so a touch that
				// began elsewhere and lifts off over a picture still opens it.
				Ray r = PictureCamera.ScreenPointToRay((Vector3)Input.GetTouch(0).position);
				RaycastHit hp;
				if (Physics.Raycast(r, out hp))
				{
					if(hp.transform.name=="picture_1")
					{
						PictureUp1On();
					}
					
					if(hp.transform.name=="picture_2")
					{
						PictureUp2On();
					}
					
					if(hp.transform.name=="picture_3")
					{
						PictureUp3On();
					}
				}
			}
		}
	}
	
	public void MoviePopUpOn()
	{
		MoviePopUpObj.SetActive(true);
	}
	
	public void MoviePopUpOff()
	{
		MoviePopUpObj.SetActive(false);
	}
	
	public void PicturePopUpOn()
	{
		PicturePopUpObj.SetActive(true);
		MovieAllCollider.collider.enabled = true;
	}
	
	public void PicturePopUpOff()
	{
		PicturePopUpObj.SetActive(false);
		for(int i=0; i<PictureObj.Length; i++)
		{
			PictureObj[i].collider.enabled = true;
		}
	}
	
	public void PictureUpOff()
	{
		PictureUpObj.SetActive(false);
		MovieAllCollider.collider.enabled = false;
		for(int i=0; i<PictureObj.Length; i++)
		{
			PictureObj[i].SetActive(false);
		}
	}
	
	public void PictureUp1On()
	{
		
		PictureUpObj.SetActive(true);
		PictureObj[0].SetActive(true);
		// Turning off the shown picture's collider keeps the next raycast in Update from hitting
		// it again; PicturePopUpOff turns all of them back on.
		PictureObj[0].collider.enabled = false;
		PicturePopUpObj.SetActive(true);
	}
	
	public void PictureUp2On()
	{
		
		PictureUpObj.SetActive(true);
		PictureObj[1].SetActive(true);
		PictureObj[1].collider.enabled = false;
		PicturePopUpObj.SetActive(true);
	}
	
	public void PictureUp3On()
	{
		
		PictureUpObj.SetActive(true);
		PictureObj[2].SetActive(true);
		PictureObj[2].collider.enabled = false;
		PicturePopUpObj.SetActive(true);
	}
	
	public void CardGetAction()
	{
		// The count stops at the number of cards, so only "Card1" to "Card3" are written.
		if(CardGetCnt<CardSprite.Length)
		{
			// Example: with the stored count at 1, it becomes 2 and "Card2" is set to 2.
			CardGetCnt = PlayerPrefs.GetInt("CardGetCnt");
			CardGetCnt++;
			PlayerPrefs.SetInt("CardGetCnt",CardGetCnt);
			PlayerPrefs.SetInt("Card"+CardGetCnt,CardGetCnt);
		}
		
		// The checks run from the highest card down, so only the newest earned card is shown, and
		// once all three are earned each call shows card 3 again.
		if(PlayerPrefs.GetInt("Card3")==3)
		{
			CardSprite[2].collider.enabled = true;
			CardSprite[2].SetSprite("movie_card_3");
			
			PictureUpObj.SetActive(true);
			PictureObj[2].SetActive(true);
			
			PicturePopUpObj.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("Card2")==2)
		{
			CardSprite[1].collider.enabled = true;
			CardSprite[1].SetSprite("movie_card_2");
			
			PictureUpObj.SetActive(true);
			PictureObj[1].SetActive(true);
			
			PicturePopUpObj.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("Card1")==1)
		{
			CardSprite[0].collider.enabled = true;
			CardSprite[0].SetSprite("movie_card_1");
			
			PictureUpObj.SetActive(true);
			PictureObj[0].SetActive(true);
			
			PicturePopUpObj.SetActive(true);
		}
	}
}
