/*
 * Toggles sound through the saved "sound" key, where 1 means on and 0 means off, and that key is
 * also read by the menu scripts before they play click sounds. The button shows texture 0 when
 * sound is on and texture 1 when it is off. Background music starts or stops with the setting. The
 * mouse path runs off Android, and the touch path runs on a release inside the button.
 */
using UnityEngine;  
using System.Collections;  
[System.Serializable]  

public class btns_sound:MonoBehaviour  
{
	public Texture2D[] btns_texture;
	public GUITexture btns_gui;
	public AudioSource  audio_source;
	public AudioSource audio_backsound;
   
   public virtual void OnMouseUp ()  
   {
    if(!IsMobile()){if(PlayerPrefs.GetInt("sound")==1) 
			{  	PlayerPrefs.SetInt("sound",  0);
				btns_gui.guiTexture.texture=btns_texture[1];
			audio_backsound.Stop();
			} else
      {  	PlayerPrefs.SetInt("sound",  1);
			btns_gui.guiTexture.texture=btns_texture[0];
			audio_source.Play();
			audio_backsound.Play();
	}
      }
      }
   public virtual IEnumerator Start ()  
   {
	   // A missing key counts as sound on, so a first run starts with music.
	   if (!PlayerPrefs.HasKey("sound" ))
	   {PlayerPrefs.SetInt("sound", 1);}
	   
	   	
	   if(PlayerPrefs.GetInt("sound")==1) {
	{ btns_gui.guiTexture.texture=btns_texture[0];    		  
		  	audio_backsound.Play();
	}
	}
	   else 
	   btns_gui.guiTexture.texture=btns_texture[1];  
		  
		yield return new WaitForSeconds (1.5f);
		Vector3 pos = transform.position;
		pos.z = 6;
		transform.position = pos;
		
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
				    	{ 
						
						// On press, the click plays only while sound is off, that is, for a press
						// that will switch it on if released inside.
						if(PlayerPrefs.GetInt("sound")==0) {
			audio_source.Play();
							}
					}
				}
				
				
				if(touch.phase == TouchPhase.Ended)
				{	
				    if(guiTexture.HitTest(touch.position))
					{
							if(PlayerPrefs.GetInt("sound")==1) 
			{  	PlayerPrefs.SetInt("sound",  0);
				btns_gui.guiTexture.texture=btns_texture[1];
			audio_backsound.Stop();
			} else
      {  	PlayerPrefs.SetInt("sound",  1);
			btns_gui.guiTexture.texture=btns_texture[0];
			audio_backsound.Play();
	}
					}
				}
				
			}
		}
		
      }  	  
   public virtual bool IsMobile ()  
   {  
   return Application.platform == RuntimePlatform.Android;  
   }  
 
   
   
   
}  
