/*
 * Circles the camera around the target at a fixed radius. Each frame it eases the camera's height
 * and position toward a point on that circle, then aims the camera at the target's ground-level
 * point.
 */
using UnityEngine;  
[System.Serializable]  
public class CarCamAround:MonoBehaviour  
{  
public Transform target;
private float distance = 5.0f;
private float heightDamping = 2.0f;
private float rotationDamping = 3.0f;
private  Vector3 lastPos = Vector3.zero;
private  Vector3 currentVelocity = Vector3.zero;
private float wantedRotationAngle;
public float rot;

   public virtual void LateUpdate ()  
   {
      if(!target)
      return;
     Vector3 v = (target.position-lastPos) / Time.deltaTime;
     v.y = 0;
      lastPos = target.position;
      
      rot = rot + Time.deltaTime ;
      // rot counts elapsed seconds, so the yaw turns 30 degrees per second starting from -45;
      // after 3 seconds it is -135.
      wantedRotationAngle = -45 - rot * 30;
      float wantedHeight = 1.25f;
      float currentRotationAngle = transform.eulerAngles.y;
      float currentHeight = transform.position.y ;
      currentRotationAngle = wantedRotationAngle;
      currentHeight = Mathf.Lerp ( currentHeight , wantedHeight ,heightDamping*Time.deltaTime) ;
      Quaternion currentRotation = Quaternion.Euler ( 0 ,  currentRotationAngle, 0);
      Vector3 wantedpos = target.position;
      wantedpos = wantedpos-(currentRotation*Vector3.forward)*distance;
      wantedpos.y = currentHeight;
      // A factor of deltaTime*10 closes about a sixth of the remaining gap per frame at 60 fps,
      // which trails the orbit point smoothly.
      transform.position = Vector3.Lerp (transform.position ,  wantedpos , Time.deltaTime*10 );
      
      Vector3 lookat = target.position;
      lookat.y = 0;
      transform.LookAt (lookat);
   }  
}  
