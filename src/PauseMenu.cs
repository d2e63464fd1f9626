/*
 * Runs one gameplay button whose action is chosen by btn. Touches on Android, or the mouse
 * elsewhere, highlight it and call ActionUp. ActionUp returns to scene 0, reloads the current
 * level, pauses or resumes by swapping windows and setting the time scale, or records an unlocked
 * level and leaves. The static press flag is shared by all instances and gates the mouse release
 * and the Escape quit.
 */
using UnityEngine;  
using System.Collections;  
[System.Serializable]  

public class PauseMenu:MonoBehaviour  
{
	public sPause btn = sPause.Mainmenu;
	public static bool is_btn_press;
	public Texture2D normal_texture ;
	public Texture2D selectr_texture ;
	public AudioSource audio_source;
	public GameObject Play_window;
	public GameObject Loaing_window;
	public GameObject window_Pause;
	/// <summary>
	/// Builds the reload scene name, so 3 gives "Level 3", and sets the unlock count.
	/// </summary>
	public int Level_no;
    public virtual void Start ()  
   {
      }
	
	public virtual void Pause ()  
   {
		   is_btn_press= false;
      }

	public virtual void play_btn_sound(){
		if(PlayerPrefs.GetInt("sound")==1) {
		audio_source.Play();
		}
	}

   public virtual void Update ()  
   {  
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
				// ActionUp runs only when the lift lands inside the button; the normal texture
				// comes back either way.
				if(touch.phase == TouchPhase.Ended)
				{	
				    if(guiTexture.HitTest(touch.position))
						ActionUp();
					guiTexture.texture=normal_texture;
				}
				
			}
		}
		if (btn == sPause.Mainmenu && !is_btn_press && Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		
      }
   public virtual void OnMouseEnter ()  
   {
      if(!IsMobile())
	      guiTexture.texture = selectr_texture ; 
      }
   public virtual void OnMouseExit ()  
   {  
   if(!IsMobile())
      guiTexture.texture = normal_texture ;
	}  
   public virtual void OnMouseUp ()  
   {
      if(!is_btn_press && !IsMobile())
      {ActionUp();
	play_btn_sound();
      	}
   }  
   public virtual void ActionUp ()  
   {              
      switch(btn)
      {
            case   sPause.Mainmenu :
				// The time scale is reset before leaving because Pause sets it to zero, and that
				// value carries into the next loaded scene.
				Time.timeScale = 1.0f;
				Application.LoadLevel(0);
               break;        
            case   sPause.Replay :
                Time.timeScale = 1.0f;
                Application.LoadLevel("Level "+Level_no);
               break;    
            case   sPause.Pause :
	    		Play_window.active = false;
				window_Pause.active = true;
                // A zero time scale halts physics and deltaTime-based motion, but Update still
                // reads input, so Resume can still be pressed.
                Time.timeScale = 0.0f;
               break;  
            case   sPause.Resume :
	    		Play_window.active = true;
				window_Pause.active = false;
                Time.timeScale = 1.0f;
               break;  
               
             // For example, Level_no 3 with 2 stored writes 4; with 6 stored, 6 stays.
             case   sPause.Next :
				// Stores unlocked count as this level plus one, unless more are already unlocked.
				PlayerPrefs.SetInt("Total_unlock_levels",Mathf.Max(PlayerPrefs.GetInt("Total_unlock_levels"),Level_no+1));
				Application.LoadLevel(0);
                 Time.timeScale = 1.0f;
               break;   
            
      }
	  
   }  	  
   public virtual bool IsMobile ()  
   {  
   return Application.platform == RuntimePlatform.Android;  
   }  
     public virtual IEnumerator reset ()  
   {  
    			yield return new WaitForSeconds(0.2f);
	is_btn_press = false;
   }    
   
   
}  
