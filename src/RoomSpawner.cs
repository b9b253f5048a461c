using UnityEngine;

/// <summary>
/// Spawns one random room whose door faces back toward the room that owns this spawner.
/// </summary>
public class RoomSpawner : MonoBehaviour
{
	//1 --> Need bottom door
	//2 --> Need top door
	//3 --> Need left door
	//4 --> Need right door
	public int openingDirection;

	private RoomTemplates templates;
	private int rand;
	public bool spawned = false;
    public float waitTime = 4f;

	void Start()
	{
        // The spawner removes itself after waitTime seconds whether it spawned a room or not.
        Destroy(gameObject, waitTime);
		templates = GameObject.FindGameObjectWithTag("Rooms").GetComponent<RoomTemplates>();
		// The 0.1 s delay lets overlapping spawners meet in OnTriggerEnter2D first, so they can
		// mark each other as spawned before any room is built.
		Invoke("Spawn", 0.1f);
	}


	void Spawn()
	{
        if (spawned == false)
		{         
			// A spawner nested two levels under a room links the new room and that room as each
			// other's neighbours. Without a parent's parent, the room is built but linked to nothing.
			if(transform.parent.parent != null)
			{
                MoveRoom salas = transform.parent.parent.GetComponent<MoveRoom>();

                //Ira salvar a sala caso ela esta criada em uma posição
                if (openingDirection == 1)
                {
                    rand = Random.Range(0, templates.bottomRooms.Length);
                    salas.SalasVizinhas[0] = Instantiate(templates.bottomRooms[rand], transform.position, templates.bottomRooms[rand].transform.rotation);
                    salas.SalasVizinhas[0].GetComponent<MoveRoom>().SalasVizinhas[2] = salas.gameObject;
				}
				else if (openingDirection == 2)
				{
                    rand = Random.Range(0, templates.topRooms.Length);
                    // Direction 2 builds a room below this one, which goes in slot 2 (down).
                    salas.SalasVizinhas[2] = Instantiate(templates.topRooms[rand], transform.position, templates.topRooms[rand].transform.rotation);
                    salas.SalasVizinhas[2].GetComponent<MoveRoom>().SalasVizinhas[0] = salas.gameObject;
                }
				else if (openingDirection == 3)
				{
                    rand = Random.Range(0, templates.leftRooms.Length);
                    // Direction 3 needs a left door, so the new room lies to the right and goes in
                    // slot 1.
                    salas.SalasVizinhas[1] = Instantiate(templates.leftRooms[rand], transform.position, templates.leftRooms[rand].transform.rotation);
                    salas.SalasVizinhas[1].GetComponent<MoveRoom>().SalasVizinhas[3] = salas.gameObject;
                }
				else if (openingDirection == 4)
				{
                    rand = Random.Range(0, templates.rightRooms.Length);
                    // Direction 4 needs a right door, so the new room lies to the left and goes in
                    // slot 3.
                    salas.SalasVizinhas[3] = Instantiate(templates.rightRooms[rand], transform.position, templates.rightRooms[rand].transform.rotation);
                    salas.SalasVizinhas[3].GetComponent<MoveRoom>().SalasVizinhas[1] = salas.gameObject;
                }
            }
			else
			{
                if (openingDirection == 1)
                {
                    rand = Random.Range(0, templates.bottomRooms.Length);
                    Instantiate(templates.bottomRooms[rand], transform.position, templates.bottomRooms[rand].transform.rotation);
                }
                else if (openingDirection == 2)
                {
                    rand = Random.Range(0, templates.topRooms.Length);
                    Instantiate(templates.topRooms[rand], transform.position, templates.topRooms[rand].transform.rotation);
                }
                else if (openingDirection == 3)
                {
                    rand = Random.Range(0, templates.leftRooms.Length);
                    Instantiate(templates.leftRooms[rand], transform.position, templates.leftRooms[rand].transform.rotation);
                }
                else if (openingDirection == 4)
                {
                    rand = Random.Range(0, templates.rightRooms.Length);
                    Instantiate(templates.rightRooms[rand], transform.position, templates.rightRooms[rand].transform.rotation);
                }
            }
			// Set even when openingDirection is outside 1 to 4, so this spawner never tries again.
			spawned = true;
		}
	}


	void OnTriggerEnter2D(Collider2D other)
	{  
        //Caso colida com um Spawner, verifica se ele esta vazio, caso esteja, coloca uma sala padrão fechada
        if(other.CompareTag("SpawnPoint"))
		{
			// When two spawners that have not yet spawned meet, a closed room fills the spot, so
			// neither of them builds a room that might overlap.
			if(other.GetComponent<RoomSpawner>().spawned == false && spawned == false)
			{
                //Sala padrão sem saida
                Instantiate(templates.closedRoom, transform.position, Quaternion.identity);
				Destroy(gameObject);
			}
			// Marks this spawner as spawned after any overlap with another spawner, so a later
			// Spawn call does nothing.
			spawned = true;
		}
	}
}
