/*
 * Spawns spike obstacles at this object's height at timed intervals. Start sets
 * GameController.spawnWait from the loaded level and launches SpawnWaves after 5 s. On each tick,
 * if scroll allows spawning and the speed is at least half the cap, it picks a prefab and its x
 * offset by the same random index. It mirrors x when side is -1, then randomly chooses the side
 * for the next spawn.
 */
using UnityEngine;
using System.Collections;

public class spikespawn : MonoBehaviour {
    public static spikespawn instance;
    private int randNum;
    private float spawnSide;
    private GameObject spikeRand;
    private GameObject clone;
    [SerializeField]
    public GameObject[] spikeArray;
    private float[] spikePos;
    private int side;
    // Use this for initialization
    void Start () {
        // Each entry is the x offset for the spikeArray prefab at the same index.
        spikePos = new float[5] { -1f, -2f, -4f, -2.5f,-3f };
        side = 1;
		// setting the particular screen from the start point
		if (instance == null)
		{
			instance = this;
		}

		// Higher levels spawn more often, e.g. level 20 gives 1.25 s.
		if (LevelManager.instance.LoadedLevelNumber < 17)
            GameController.instance.spawnWait = 1.5f;
        else if (LevelManager.instance.LoadedLevelNumber < 28)
            GameController.instance.spawnWait = 1.25f;
        else if (LevelManager.instance.LoadedLevelNumber < 38)
            GameController.instance.spawnWait = 0.8f;
        else
            GameController.instance.spawnWait = 0.5f;
        StartCoroutine("startSpawning");
    }
    IEnumerator startSpawning()
    {
        yield return new WaitForSeconds(5);
        StartCoroutine("SpawnWaves");
    }

    IEnumerator SpawnWaves()
    {
        while (true)
        {
            if (scroll.instance.canSpawn)
            {
                if(scroll.instance.Scrollingspeed >= scroll.instance.totalScrollingSpeed/2)
                {
                // Random.Range with integers excludes the upper bound, so up to a score of 15 only
                // prefabs 0 and 1 appear.
                if (GameController.instance.score <= 15)
                {
                    randNum = Random.Range(0, 2);
                }
                else
                {
                    randNum = Random.Range(0, 5);
                }

                // side was chosen on the previous pass; the first spawn uses the 1 set in Start.
                if (side == 1)
                {
                    spawnSide = spikePos[randNum];
                }
                else
                {
                    spawnSide = spikePos[randNum] * -1;
                }

                spikeRand = spikeArray[randNum];
                int r = Random.Range(0, 2);
                if (r == 0)
                {
                    side = -1;
                }
                else
                {
                    side = 1;
                }
                Vector2 spawnPos = new Vector2(spawnSide, transform.position.y);
                clone = (GameObject)Instantiate(spikeRand, spawnPos, Quaternion.Euler(0, 0, 0));
                }
            }
            // spawnWait is read again on each pass, so a change to it applies to the next wait.
            yield return new WaitForSeconds(GameController.instance.spawnWait);
        }

    }
}
