/*
 * A trigger collider on the enemy or one of its children that tells its AtaqueEnemy whether an
 * object tagged Player is inside.
 */
using UnityEngine;

namespace Quametra.Enemy
{
    public class EnemyAreaAtaque : MonoBehaviour
    {
        /// <summary>
        /// AtaqueEnemy.Init fills this field during the enemy's Start.
        /// </summary>
        [HideInInspector]
        public AtaqueEnemy ataque;

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if(collision.CompareTag("Player"))
            {
                ataque.PlayerAreaAtaque = true;            
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.CompareTag("Player"))
            {
                ataque.PlayerAreaAtaque = false;
            }
        }
    }
}
