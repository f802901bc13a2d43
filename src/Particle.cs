/*
 * Simulates one pooled spark: Activate places it, picks a random launch direction and colour, and
 * starts a lifetime timer. Update moves it under gravity and disables it when the time runs out.
 */
using UnityEngine;

public class Particle : MonoBehaviour {

    public float emitSpeed;
    public float gravityForce;
    public float lifeTime;
    public Sprite whiteSprite;
    public Sprite yellowSprite;

    private float timeToDie;
    private float xSpeed;
    private float ySpeed;
    private float tmpGrav;

	
	// Update is called once per frame
	void Update () {
        CountDown();
        Simulate();
	}

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Hitting anything other than another particle or the egg stops the spark in place; it
        // still vanishes when its lifetime ends.
        if(collider.gameObject.tag != "Particle" && collider.gameObject.tag != "Egg")
        {
            xSpeed = 0;
            ySpeed = 0;
            tmpGrav = 0;
        }
    }

    public void Activate(Vector3 spawnPos)
    {
        transform.position = spawnPos;

        tmpGrav = gravityForce;
        timeToDie = Time.time + lifeTime;


        // An angle from 0 to π gives a sine of zero or more, so ySpeed never starts negative.
        float a = Random.Range(0f, Mathf.PI);
        xSpeed = emitSpeed*Mathf.Cos(a);
        ySpeed = emitSpeed*Mathf.Sin(a);

        // The integer range yields 0, 1 or 2, so the spark is yellow two times in three.
        if (Random.Range(0, 3) > 0)
            GetComponent<SpriteRenderer>().sprite = yellowSprite;
        else
            GetComponent<SpriteRenderer>().sprite = whiteSprite;
    }

    void Deactivate()
    {
        gameObject.SetActive(false);
    }

    void CountDown()
    {
        if(Time.time > timeToDie)
            Deactivate();

    }

    void Simulate()
    {     
        transform.Translate((xSpeed * Vector3.right + ySpeed*Vector3.up) * Time.deltaTime);
        ySpeed -= tmpGrav * Time.deltaTime;
    }
}
