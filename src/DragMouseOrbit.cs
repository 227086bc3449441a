/*
 * Orbits the camera around target each LateUpdate: a moving touch adds to yaw and pitch velocities
 * from the Mouse X and Y axes, and without one the car picked by countSelection.count spins at
 * rotationSpeed degrees per second. The velocities are added to the stored angles, pitch is
 * clamped, the camera is placed distance behind target along the new rotation, and the velocities
 * then decay toward zero.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse drag Orbit with zoom")]
public class DragMouseOrbit : MonoBehaviour
{
	
	public Transform target;
	public float distance = 5.0f;

	public float xSpeed = 120.0f;
	public float ySpeed = 120.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	
	public float distanceMin = .5f;
	public float distanceMax = 15f;
	
	public float smoothTime = 2f;

	public float rotationSpeed = 10f;
	
	float rotationYAxis = 0.0f;
	float rotationXAxis = 0.0f;
	
	float velocityX = 0.0f;
	float velocityY = 0.0f;
	SelectionCar countSelection; 
	
	void Start () {
		Vector3 angles = transform.eulerAngles;
		rotationYAxis = angles.y;
		rotationXAxis = angles.x;
		countSelection = GameObject.Find ("code").GetComponent<SelectionCar> ();
		
		// Make the rigid body not change rotation
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	}
	
	void LateUpdate ()
	{
		if (target)
		{
						                        if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved) {
								// Yaw gain grows with distance: xSpeed 120, axis 0.5 and distance
								// 5 add 120 * 0.5 * 5 * 0.02 = 6 degrees.
								velocityX += xSpeed * Input.GetAxis ("Mouse X") * distance * 0.02f;
								velocityY += ySpeed * Input.GetAxis ("Mouse Y") * 0.02f;
						} else {
								if (countSelection.count == 1) {
										GameObject.Find ("car1").transform.Rotate (Vector3.up, rotationSpeed * Time.deltaTime);
								} else if (countSelection.count == 2) {
										GameObject.Find ("car2").transform.Rotate (Vector3.up, rotationSpeed * Time.deltaTime);
								} else if (countSelection.count == 3) {
										GameObject.Find ("car3").transform.Rotate (Vector3.up, rotationSpeed * Time.deltaTime);
								}
						}
			
			rotationYAxis += velocityX;
			rotationXAxis -= velocityY;
			
			rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);
			
			Quaternion fromRotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
			Quaternion toRotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);
			Quaternion rotation = toRotation;
			
			RaycastHit hit;
			if (Physics.Linecast (target.position, transform.position, out hit))
			{
				// The shortened distance is kept in the field, so later frames start from it.
				distance -= hit.distance;
			}
			
			Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
			Vector3 position = rotation * negDistance + target.position;
			
			transform.rotation = rotation;
			transform.position = position;
			
			// With smoothTime 2 and a 0.02 s frame, the factor is 0.04, so each velocity keeps 96%
			// of itself per frame.
			velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
			velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);
		}
	}
	
	/// <summary>
	/// Wraps once by 360 and then clamps: -370 becomes -10, which lies within -20..80 and is kept,
	/// while 400 becomes 40.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if(angle < -360)
			angle += 360;
		
		if (angle > 360)
			angle -= 360;
		
		return Mathf.Clamp(angle, min, max);
	}
}
