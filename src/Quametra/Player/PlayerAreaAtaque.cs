/*
 * Keeps AtaquePlayer's _enemys in step with the enemies that overlap the player's attack area.
 * Enemies are added on enter, re-added each physics step while they stay, and removed on exit.
 */
using Quametra.Enemy;
using System.Collections.Generic;
using UnityEngine;

namespace Quametra.Player
{
    //Script utilizado para saber qual os inimigos estão na área de ataque do player
    public class PlayerAreaAtaque : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("Enemy"))
            {
                // Adds without a Contains check, unlike the stay callback.
                PlayerController.Instance.ataque._enemys.Add(collision.gameObject.GetComponent<EnemyController>());
            }
        }

        void OnTriggerStay2D(Collider2D collision)
        {
            if (collision.CompareTag("Enemy"))
            {
                // Needed because AtaquePlayer clears the list after each attack. Without it, an
                // enemy standing still in range could be hit only once.
                if (!PlayerController.Instance.ataque._enemys.Contains(collision.gameObject.GetComponent<EnemyController>()))
                    PlayerController.Instance.ataque._enemys.Add(collision.gameObject.GetComponent<EnemyController>());
            }
        }

        void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.CompareTag("Enemy"))
            {
                // Remove takes out one matching entry; an enemy not in the list is ignored.
                PlayerController.Instance.ataque._enemys.Remove(collision.gameObject.GetComponent<EnemyController>());
            }
        }
    }
}
