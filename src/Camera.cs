using UnityEngine;

/// <summary>
/// This class moves the camera
/// </summary>
public class Camera : MonoBehaviour {
	/// <summary>
	/// Target object that camera wants to follow
	/// </summary>
	public Transform target;
	
	/// <summary>
	/// Camera dragging speed
	/// </summary>
	public float followingSpeed;

	/// <summary>
	/// Initial x position of the camera
	/// </summary>
	public float initX;

	/// <summary>
	/// Initial y position of the camera
	/// </summary>
	public float initY;

	/// <summary>
	/// Initial z position of the camera
	/// </summary>
	public float initZ;


	/// <summary>
	/// Run first!
	/// </summary>
	private void Start () {
		// Update the position of the camera
		Vector3 newPosition = transform.position;
		// All three axes come from the inspector, so wherever the camera sits in the scene is
		// overwritten when play starts.
		newPosition.x = initX;
		newPosition.y = initY;
		newPosition.z = initZ;
		transform.position = newPosition;
	}
}
