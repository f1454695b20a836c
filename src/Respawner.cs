/*
 * Hides the target, moves it to a random Respawn-tagged point if there are any, and shows it again
 * after five seconds. Start runs as a coroutine so it can wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Respawner : MonoBehaviour
{

    public GameObject target;
    public float dealy;

    //spawn
    private IEnumerator Start()
    {
        //get spawnpoints 
        GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("Respawn");
        target.SetActive(false);
        // Any spawn point there is serves.
        if (spawnPoints.Length > 0)
        {
            // Int Random.Range excludes its upper bound. For example, three points give index 0, 1
            // or 2.
            target.transform.position = spawnPoints[Random.Range(0, spawnPoints.Length)].transform.position;
        }

        yield return new WaitForSeconds(5f);

        target.SetActive(true);
    }

    private void CreateInstant()
    {

    }
}
