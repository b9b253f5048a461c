/*
 * Gives 1000 damage to a player or enemy that enters this trigger. After tempoParamatar seconds it
 * hides that object's sprite and turns off its box collider. The player branch passes the facing
 * of PlayerController.Instance, cast to the enemy direction enum. The enemy branch passes the
 * enemy's own facing, cast to DirecaoPlayer.
 */
using Quametra.Player;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CairBuraco : MonoBehaviour
{
    /// <summary>
    /// Seconds between the damage and hiding the victim.
    /// </summary>
    public float tempoParamatar;

    void OnTriggerEnter2D(Collider2D collision)
    {
       if(collision.CompareTag("Player"))
        {
            collision.GetComponent<PlayerController>().caracteristica.LevarDano(1000, false, (Quametra.Enemy.DirecaoEnemy)PlayerController.Instance.animacao.Direcao);
            StartCoroutine(Matar(() =>
            {
                collision.GetComponent<SpriteRenderer>().enabled = false;
                collision.GetComponent<BoxCollider2D>().enabled = false;
            }));
        }
       else if(collision.CompareTag("Enemy"))
        {
            collision.GetComponent<Quametra.Enemy.EnemyController>()._caractesristicas.LevarDano(1000, (DirecaoPlayer)collision.GetComponent<Quametra.Enemy.EnemyController>()._animacoes.Direcao);
            StartCoroutine(Matar(() => {
                collision.GetComponent<SpriteRenderer>().enabled = false;
                collision.GetComponent<BoxCollider2D>().enabled = false;
            }));
        }
    }

    /// <summary>
    /// Runs on this hole, so disabling or destroying the hole before the wait ends means the victim
    /// is never hidden.
    /// </summary>
    IEnumerator Matar(Action callback)
    {
        yield return new WaitForSeconds(tempoParamatar);

        callback();
    }
}
