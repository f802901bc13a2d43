/*
 * Slides a pooled obstacle left at speed units per second and deactivates it once its x passes
 * destroyPosition.x, which returns it to the pool; all motion freezes once the egg is dead.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
    public float speed;
    public Vector2 destroyPosition;

	// Update is called once per frame
	void Update () {
        if(!Egg.IsDead)
        {
            CheckPosition();
            AutoMove();
        }
	}

    public void Activate(Vector2 spawnPosition)
    {
        transform.position = spawnPosition;
    }

    void Deactivate()
    {
        gameObject.SetActive(false);
    }

    void CheckPosition()
    {
        if (transform.position.x < destroyPosition.x)
            Deactivate();
    }

    void AutoMove()
    {
        transform.Translate(speed * Time.deltaTime * Vector3.left);
    }
}
