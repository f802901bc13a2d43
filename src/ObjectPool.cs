/*
 * Preallocates fixed numbers of stone, log and particle objects from Resources prefabs, all
 * inactive, and reuses them: each Activate method revives the first inactive one and hands it a
 * spawn position. Pooled objects return to the pool by deactivating themselves. Start must have
 * filled the arrays before any Activate call.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour {

    GameObject[] stones;
    GameObject[] logs;
    GameObject[] particles;

    public int numberOfStones;
    public int numberOfLogs;
    public int numberOfParticles;

	// Use this for initialization
	void Start () {
        stones = new GameObject[numberOfStones];
        logs = new GameObject[numberOfLogs];
        particles = new GameObject[numberOfParticles];

        InstantiateObjects();
	}

    public void InstantiateObjects()
    {
        for (int i = 0; i < numberOfStones; i++)
        {
            // The stone and log prefabs must carry an Obstacle component and the particle prefab a
            // Particle component, or the matching Activate call throws.
            stones[i] = Instantiate(Resources.Load("prefabs/stone")) as GameObject;
            stones[i].SetActive(false);
        }

        for (int i = 0; i < numberOfLogs; i++)
        {
            logs[i] = Instantiate(Resources.Load("prefabs/log")) as GameObject;
            logs[i].SetActive(false);
        }

        for (int i = 0; i < numberOfParticles; i++)
        {
            particles[i] = Instantiate(Resources.Load("prefabs/particle")) as GameObject;
            particles[i].SetActive(false);
        }
    }

    public void ActivateStone(Vector2 spawnPosition)
    {
            // Linear scan; if every stone is active the request is dropped silently, so
            // numberOfStones caps how many stones are active at once.
            for (int i = 0; i < numberOfStones; i++)
                if (!stones[i].activeSelf)
                {
                    stones[i].SetActive(true);
                    stones[i].GetComponent<Obstacle>().Activate(spawnPosition);
                    return;
                }
    }

    public void ActivateLog(Vector2 spawnPosition)
    {
        for (int i = 0; i < numberOfLogs; i++)
            if (!logs[i].activeSelf)
            {
                logs[i].SetActive(true);
                logs[i].GetComponent<Obstacle>().Activate(spawnPosition);
                return;
            }
    }

    public void ActivateParticle(Vector3 spawnPos)
    {
        for (int i = 0; i < numberOfParticles; i++)
            if (!particles[i].activeSelf)
            {
                particles[i].SetActive(true);
                particles[i].GetComponent<Particle>().Activate(spawnPos);
                return;
            }
    }
}
