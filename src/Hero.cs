/*
 * A touch on the left half of the screen makes the hero jump, but only while it is grounded and
 * the egg is alive. It counts as grounded again after colliding with an Obstacle-tagged object.
 */
using UnityEngine;

public class Hero : MonoBehaviour {
	private bool isFalling;
	private bool click;

    public float jumpImpulse;
    public float lockPosition;
    public AudioClip jumpSound;

	private Animator animator;

	// Use this for initialization
	void Start () {
		animator 	= gameObject.GetComponent<Animator> ();
		click 		= false;
		isFalling 	= false;
	}

	void OnGUI () {
		Event e = Event.current;
		if (e.isMouse) {
			if(Input.touchCount >= 1) {
					if(Input.GetTouch(0).phase == TouchPhase.Began) {
						if(Input.GetTouch(0).position.x < Screen.width/2)
							click = true;
				}
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (!isFalling) {
			// Spring pull back toward lockPosition on x while grounded; for example lockPosition 0
			// and x -0.5 give a force of +5.
			Vector3 positionAdjust = new Vector3 (10 * (lockPosition - transform.position.x), 0f, 0f);
			rigidbody2D.AddForce (positionAdjust);
		}

		if (click && !isFalling && !Egg.IsDead) {
            audio.PlayOneShot(jumpSound);
            rigidbody2D.AddForce (Vector2.up*jumpImpulse);
            isFalling 	= true;
			animator.SetInteger("state",1);
			click		= false;
		}

		if (Egg.IsDead)
			animator.enabled = false;
	}

	void OnCollisionEnter2D(Collision2D collision){
		if (collision.collider.gameObject.tag == "Obstacle") {
			isFalling = false;
			animator.SetInteger("state",0);
		}
	}




}
