/*
 * Holds a room's four neighbour slots and its door spawn points. Awake reads the doors from the
 * children of the third child and tells each door which room owns it.
 */
using UnityEngine;

public class MoveRoom : MonoBehaviour
{
    public GameObject[] SalasVizinhas;
    public PortRoom[] pontosSpawnplayerRoom;

    private void Awake()
    {
        // Slot order as PortRoom reads it: 0 up, 1 right, 2 down, 3 left.
        SalasVizinhas = new GameObject[4];
        pontosSpawnplayerRoom = new PortRoom[4];

        //Posições criadas na contrução da sala
        for (int i = 0; i < transform.GetChild(2).childCount; i++)
        {
            // The order of the doors under that child sets the index each door is found by.
            pontosSpawnplayerRoom[i] = transform.GetChild(2).GetChild(i).GetComponent<PortRoom>();
            pontosSpawnplayerRoom[i].room = this;
        }
    }
}
