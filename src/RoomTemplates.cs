/*
 * Holds the room prefabs grouped by the door they need, plus the list of rooms built so far. Once
 * waitTime has run down it places the boss at the last room in the list, a single time. R reloads
 * the active scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoomTemplates : MonoBehaviour
{
	public GameObject[] bottomRooms;
	public GameObject[] topRooms;
	public GameObject[] leftRooms;
	public GameObject[] rightRooms;

	public GameObject closedRoom;

	/// <summary>
	/// Filled by AddRoom in start order, so the boss goes to the room that started last.
	/// </summary>
	public List<GameObject> rooms;

	public float waitTime;
	private bool spawnedBoss;
	public GameObject boss;
    private bool reiniciado;

	void Update()
	{
		// With an empty list no boss is placed, and the check repeats every frame.
		if(waitTime <= 0 && spawnedBoss == false)
		{
			for (int i = 0; i < rooms.Count; i++)
			{
				if(i == rooms.Count - 1)
				{
					Instantiate(boss, rooms[i].transform.position, Quaternion.identity);
					spawnedBoss = true;
				}
			}
		}
		else
		{
			// The countdown stops once the boss is placed.
			if(spawnedBoss == false)
				waitTime -= Time.deltaTime;
		}

        if(Input.GetKeyDown(KeyCode.R) && !reiniciado)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name); // reiniciar o jogo
            // Set after the load call, which takes effect on a later frame, so a second R press
            // before then reloads nothing more.
            reiniciado = true;
        }
    }

}
