/*
 * Spins the object by speed degrees per second on each axis, after a random starting offset.
 */
using UnityEngine;  
[System.Serializable]  

public class Rotate:MonoBehaviour  
{
  public  Vector3 speed;
   public virtual void Start ()  
   {  
      transform.Rotate(speed*Random.Range(0.0f, 1.0f));
   }  
   public virtual void Update ()  
   
   {  
      transform.Rotate(speed*Time.deltaTime);
   }  
}  
