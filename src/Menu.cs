/*
 * Runs one menu button whose action is chosen by btn. On Android, touches highlight it and play a
 * click; elsewhere, mouse enter, exit and release do the same, with the click only when the saved
 * sound setting is 1. Both paths call ActionUp, which loads a scene, opens a web page or swaps the
 * car and scene panels. Start clears the shared press flag, then after 1.5 seconds sets the
 * button's z to 6.
 */
using UnityEngine;  
using System.Collections;  
[System.Serializable]  

public class Menu:MonoBehaviour  
{
	public Status btn = Status.select_car;
	/// <summary>
	/// Static, so one press on any Menu button blocks mouse presses and the Escape quit on all of
	/// them; the scene-loading cases set it.
	/// </summary>
	public static bool is_btn_press;
	public Texture2D normal_texture ;
	public Texture2D selectr_texture ;
public AudioSource audio_source;
public GameObject Loaing_window;
public GameObject select_cars;
public GameObject select_scene;
   public virtual IEnumerator Start ()  
   {
	   is_btn_press= false;
		yield return new WaitForSeconds (1.5f);
		Vector3 pos = transform.position;
		pos.z = 6;
		transform.position = pos;
      }
	public virtual void play_btn_sound(){
		if(PlayerPrefs.GetInt("sound")==1) {
			audio_source.Play();
		}
	}

   public virtual void Update ()  
   {  
		// The highlight and click come when a touch starts inside the button, the action runs only
		// if that touch lifts inside it, and any lift restores the normal texture.
		if(Input.touchCount >0)
		{
			for (int i =0 ;i < Input.touchCount ;i++)
			{
				Touch touch =Input.GetTouch(i);
				if(touch.phase == TouchPhase.Began)
				{
					if(guiTexture.HitTest(touch.position))
				    	{ guiTexture.texture=selectr_texture;
					play_btn_sound();
					}
				}
				if(touch.phase == TouchPhase.Ended)
				{	
				    if(guiTexture.HitTest(touch.position))
						ActionUp();
					guiTexture.texture=normal_texture;
				}
				
			}
		}
// Escape quits only through the select_car button, and only while no scene load has begun.
if (btn == Status.select_car && !is_btn_press && Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		
      }
   public virtual void OnMouseEnter ()  
   {Debug.Log("Mainmenu");
      if(!IsMobile())
      {
		       play_btn_sound();
	     guiTexture.texture = selectr_texture ; 
      }
      }
   public virtual void OnMouseExit ()  
   {  
   if(!IsMobile())
      guiTexture.texture = normal_texture ;
	}  
   public virtual void OnMouseUp ()  
   {
      // Mouse release is ignored on Android, where touches drive the button.
      if(!is_btn_press && !IsMobile())
      {ActionUp();
	play_btn_sound();}
   }  
   /// <summary>
   /// Scene-changing cases set the shared flag and show the loading window before LoadLevel; the
   /// panel cases only swap select_cars and select_scene.
   /// </summary>
   public virtual void ActionUp ()  
   {              
      switch(btn)
      {
		    case   Status.select_car :
				is_btn_press = true;
				Loaing_window.active = true;
				Application.LoadLevel("b select car");
      			break;
            case   Status.Rate :
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
               break;    
            case   Status.More:
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
               break;  
            case   Status.Facebook:
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
               break;  
              
			case Status.Start:
				GameObject.Find("AdmobVNTISObject").SendMessage("hideBanner");
				is_btn_press = true;
				Loaing_window.active = true;
				Application.LoadLevel("beach 4");	
				break;

			case Status.Back_Mainmenu:
				is_btn_press = true;
				Loaing_window.active = true;
				Application.LoadLevel("B mainmeny");
				break;
			case Status.Back_selectlevel:
				select_cars.SetActive(true);
				select_scene.SetActive(false);
				
				break;
			case Status.Select_scene:
				select_cars.SetActive(false);
				select_scene.SetActive(true);
				break;
			case Status.city_envirnment:
				is_btn_press = true;
				Loaing_window.active = true;
				Application.LoadLevel("cityscene");
				break;
			case Status.highway_envirnment:
				is_btn_press = true;
				Loaing_window.active = true;
				Application.LoadLevel("highWayGameplay");
				break;
			case Status.Share:
				break;
      }
   }  	  
   public virtual bool IsMobile ()  
   {  
   return Application.platform == RuntimePlatform.Android;  
   }  
     public virtual IEnumerator reset ()  
   {  
    yield return new WaitForSeconds(0.5f);
	is_btn_press = false;
   }    
   
   
}  
