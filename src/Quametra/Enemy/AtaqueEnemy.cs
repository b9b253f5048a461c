/*
 * Runs one enemy's attack cycle. When the area reports the hero inside, a coroutine waits
 * delayAtaque and rechecks. If the hero is still inside, it damages the hero and starts the attack
 * animation. It then waits frequenciaAtaque before another cycle may start. EnemyController calls
 * Update every frame, and Init must run before that.
 */
using Quametra.Player;
using System;
using System.Collections;
using UnityEngine;

namespace Quametra.Enemy
{
    [Serializable]
    public class AtaqueEnemy
    {
        public int valorDano;
        public float delayAtaque = 0.2f;
        public float frequenciaAtaque = 2f;

        public bool empurrarPlayer;

        [HideInInspector]
        public bool PlayerAreaAtaque = false;

        AnimacaoEnemy _animacao;

        EnemyController _enemy;

        EnemyAreaAtaque _area;

        /// <summary>
        /// This flag stays true for the whole cycle. With delayAtaque 0.2 and frequenciaAtaque 2, a
        /// hero who stays in the area is hit at most once every 2.2 seconds.
        /// </summary>
        bool iniciouProcessoAtaque;

        public void Init(AnimacaoEnemy animacao, EnemyController enemy, EnemyAreaAtaque area)
        {
            _animacao = animacao;
            _enemy = enemy;
            _area = area;
            _area.ataque = this;
        }

        public void Update()
        {
            if (_animacao.Atacando || iniciouProcessoAtaque ) return;

            if (PlayerAreaAtaque)
            {
                iniciouProcessoAtaque = true;
                _enemy.IniciarCorotina(DelayAtaque());
            }
        }

        IEnumerator DelayAtaque()
        {
            yield return new WaitForSeconds(delayAtaque);

            // Checked again after the delay, so the hero can dodge by leaving the area in time, and
            // an enemy that died meanwhile does not hit.
            if (PlayerAreaAtaque && !_enemy._caractesristicas.Morto)
            {
                // Damage lands before the animation starts, and the push uses the enemy's last
                // walking direction.
                PlayerController.Instance.caracteristica.LevarDano(valorDano,empurrarPlayer, _enemy._animacoes.Direcao);
                _animacao.atacar(_animacao.Direcao ,() =>
                {
                });
            }

            yield return new WaitForSeconds(frequenciaAtaque);   
          
            iniciouProcessoAtaque = false;
        }

        public bool Atacando => _animacao.Atacando;
    }
}
