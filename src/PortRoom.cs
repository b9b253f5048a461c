/*
 * A door trigger that moves the player into the neighbouring room. On enter it opens only if its
 * room has a neighbour on its side. It then holds the player and fades in over 2 seconds. When the
 * fade ends, it places the player at the opposite door of the neighbour, moves the camera there
 * and fades back out. The arrival door is flagged so landing inside it doesn't send the player
 * straight back. The flag clears when the player leaves that door.
 */
using Quametra;
using Quametra.Enemy;
using Quametra.Player;
using UnityEngine;

public class PortRoom : MonoBehaviour
{
    /// <summary>
    /// The side of the room this door is on. It picks the neighbour slot (UP 0, RIGHT 1, DOWN 2,
    /// LEFT 3) and the arrival door on the opposite side.
    /// </summary>
    public DirecaoPlayer direcao;
    [HideInInspector] public bool Aberta;
    [HideInInspector] public MoveRoom room;

    PlayerController player;
    /// <summary>
    /// Set by the door the player leaves through when it places the player here; blocks this door
    /// until the player exits its trigger.
    /// </summary>
    [HideInInspector] public bool PlayerSaiuDestaPorta;
    /// <summary>
    /// True from the start of the fade until the move is done, so extra enters during the fade
    /// start no second transition.
    /// </summary>
    bool realizandoMudanca;

    private void Start()
    {
        Aberta = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Verifica se a porta ta aberta
        VerificarPortaAberta();

        // All four must hold; the Player tag check comes last, so other colliders still refresh
        // Aberta.
        if (Aberta && !realizandoMudanca && !PlayerSaiuDestaPorta && collision.CompareTag("Player"))
        {
            player = collision.GetComponent<PlayerController>();

            realizandoMudanca = true;

            // Cleared again in EsperarPassarPorta once the player has been moved.
            PlayerController.Instance.esperarPassagemSala = true;

            // FadeImage calls EsperarPassarPorta from its own coroutine after the 2-second fade.
            FadeImage.Instance._fade(2, true, EsperarPassarPorta);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if(PlayerSaiuDestaPorta && collision.CompareTag("Player"))
        {
            PlayerSaiuDestaPorta = false;
        }
    }

    void VerificarPortaAberta()
    {
        // Checked on every enter, so a door touched before RoomSpawner linked its neighbour opens
        // once the link is there.
        Aberta = true;
        switch (direcao)
        {
            case DirecaoPlayer.UP:
                if(room.SalasVizinhas[0] == null)
                {
                    Aberta = false;
                }
                break;
            case  DirecaoPlayer.RIGHT:
                if (room.SalasVizinhas[1] == null)
                {
                    Aberta = false;
                }
                break;
            case DirecaoPlayer.DOWN:
                if (room.SalasVizinhas[2] == null)
                {
                    Aberta = false;
                }
                break;
            case DirecaoPlayer.LEFT:
                if (room.SalasVizinhas[3] == null)
                {
                    Aberta = false;
                }
                break;
        }
    }

    /// <summary>
    /// Runs once the fade-in is complete and picks the arrival door on the opposite side of the
    /// neighbour. For example, leaving through UP lands at the DOWN door, index 2, of the room
    /// above.
    /// </summary>
    void EsperarPassarPorta()
    {
        Transform IndexPort = null;
        Transform room = null;

        //Mudar de Sala
        switch (direcao)
        {
            case DirecaoPlayer.UP:
                IndexPort = this.room.SalasVizinhas[0].GetComponent<MoveRoom>().pontosSpawnplayerRoom[2].transform;
                room = this.room.SalasVizinhas[0].transform;              
                break;
            case DirecaoPlayer.RIGHT:
                IndexPort = this.room.SalasVizinhas[1].GetComponent<MoveRoom>().pontosSpawnplayerRoom[3].transform;
                room = this.room.SalasVizinhas[1].transform;
                break;
            case DirecaoPlayer.DOWN:
                IndexPort = this.room.SalasVizinhas[2].GetComponent<MoveRoom>().pontosSpawnplayerRoom[0].transform;
                room = this.room.SalasVizinhas[2].transform;
                break;
            case DirecaoPlayer.LEFT:
                IndexPort = this.room.SalasVizinhas[3].GetComponent<MoveRoom>().pontosSpawnplayerRoom[1].transform;
                room = this.room.SalasVizinhas[3].transform;
                break;
        }

        // This puts the player inside the arrival door's trigger, so that door's enter fires next
        // and must be ignored.
        player.transform.position = IndexPort.position;
        // Set in the same frame as the move, before the next physics step reports the enter on
        // that door.
        IndexPort.GetComponent<PortRoom>().PlayerSaiuDestaPorta = true;
        realizandoMudanca = false;

        // The camera takes the room's x and y but keeps its own z, so the view depth is unchanged.
        Vector3 posCam = room.position;
        posCam.z = Camera.main.transform.position.z;
        Camera.main.transform.position = posCam;

        PlayerController.Instance.esperarPassagemSala = false;

        // Fades back out over the same 2 seconds, with no callback.
        FadeImage.Instance._fade(2, false);
    }
}
