/*
 * Carries the egg at a fixed offset from the object named Hero until a touch on the right half of
 * the screen tosses it. Update then either flies it under its own gravity or keeps snapping it
 * back to the hero. Hitting an Obstacle-tagged collider disables the egg and sets the shared dead
 * flag.
 */
using UnityEngine;

public class Egg : MonoBehaviour {
	private bool isFalling;
	private bool click;

    public float jumpImpulse;
    public float gravityForce;
    public float grabX;
    public float grabY;
    public AudioClip throwSound;

	private GameObject owner;
	private float jumpSpeed;
	private Animator animator;
    /// <summary>
    /// Static, so Hero and every Obstacle read it through IsDead and stop once the egg dies.
    /// </summary>
    private static bool isDead;

	// Use this for initialization
	void Start () {
		click = false;

        isDead = false;
		owner = GameObject.Find ("Hero");
		animator = gameObject.GetComponent<Animator> ();

		Grab (grabX, grabY);
	}

	void OnGUI () {
		Event e = Event.current;

		if (e.isMouse) {
			if(Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began) {
					if(Input.GetTouch(0).position.x >= Screen.width/2)
						click = true;
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (click && !isFalling && !isDead)
			Toss ();

		Fall ();
	}

	void OnTriggerEnter2D(Collider2D other){
		// Catches the egg only once it is no longer rising, so it passes through the hero on the
		// way up.
		if (other.gameObject.name == "Hero" && jumpSpeed <= 0f)
			Grab (grabX, grabY);

		if (other.gameObject.tag == "Obstacle")
			Die ();
	}

	void Grab(float x, float y){
		Vector3 position	= transform.position;
		position.x	= owner.transform.position.x + grabX;
		position.y	= owner.transform.position.y + grabY;

		gameObject.transform.position	= position;

		isFalling	= false;
		jumpSpeed	= 0f;
	}

	void Toss(){
		click 		= false;
		isFalling 	= true;

        audio.PlayOneShot(throwSound);
        animator.SetInteger("state", 1);
        jumpSpeed = jumpImpulse;
    }

	void Fall(){
		if(isFalling){
			gameObject.transform.Translate(jumpSpeed * Time.deltaTime * Vector2.up);

			// With jumpImpulse 10 and gravityForce 20, jumpSpeed reaches zero after 0.5 s, and the
			// egg switches to its falling state.
			jumpSpeed 	-= gravityForce * Time.deltaTime;

			if(jumpSpeed < 0f)
				animator.SetInteger("state",2);
		}else{
			Grab(grabX, grabY);
			animator.SetInteger("state", 0);
		}

	}

	void Die(){
		jumpSpeed 	= 0f;
		gravityForce 	= 0f;
		jumpImpulse		= 0f;
        isDead  = true;
		gameObject.SetActive (false);
	}

    public static bool IsDead{
        get{
            return isDead;
        }
    }
}
