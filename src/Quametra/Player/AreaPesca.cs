/*
 * A trigger on the player that marks when it is inside a fishing spot tagged Pesca. It stores that
 * spot's transform as the place the player is moved to when fishing starts.
 */
using UnityEngine;

namespace Quametra.Player
{
    public class AreaPesca : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("Pesca"))
            {
                PlayerController.Instance.pesca.AreaPesca = true;
                PlayerController.Instance.pesca.posicaoPesca = collision.transform;
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.CompareTag("Pesca"))
            {
                PlayerController.Instance.pesca.AreaPesca = false;
                // Leaving clears Cancelado, so a player who cancelled can fish again by entering a
                // spot anew.
                PlayerController.Instance.pesca.Cancelado = false;
            }
        }
    }
}
