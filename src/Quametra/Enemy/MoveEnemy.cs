/*
 * Moves an enemy every physics step by setting its transform directly. It first finishes any
 * knockback toward a target point. The enemy then stands still while attacking, while being
 * pushed, or while the hero is in the attack area. Otherwise it chases the hero when the hero is
 * within DistanciaPerseguirPlayer. The walk direction comes from comparing the new position with
 * the previous chase step. Empurrar sets the point and the flag that later FixedUpdate steps use.
 */
using Quametra.Player;
using System;
using UnityEngine;

namespace Quametra.Enemy
{
    [Serializable]
    public class MoveEnemy
    {
        public float Velocidade = 2f;
        public float DistanciaPerseguirPlayer = 5f;

        public float DistanciaRecuo = 1f;
        public float VelocidadeRecuo = 5f;

        [HideInInspector]
        public Rigidbody2D _rb;

        EnemyController _enemy;

        Vector2 movimentoAnterior;
        /// <summary>
        /// Each enemy gets one scene GameObject, made in Init, which serves only as the knockback
        /// target.
        /// </summary>
        private Transform pontoRecuo;

        private bool empurrando;

        public void Init(Rigidbody2D rb, EnemyController enemy)
        {
            _rb = rb;
            _enemy = enemy;
            pontoRecuo = new GameObject("Ponto Recuo Inimigo: " + enemy.name).transform;
        }

        public void FixedUpdate()
        {
            if (empurrando)
            {
                // MoveTowards never overshoots. With DistanciaRecuo 1, VelocidadeRecuo 5 and a
                // 0.02 s fixed step, the enemy moves 0.1 per step and reaches the point in 10
                // steps.
                if (Vector2.Distance(_enemy.transform.position, pontoRecuo.position) > 0.05f)
                {
                    _enemy.transform.position = Vector2.MoveTowards(_enemy.transform.position, pontoRecuo.position, VelocidadeRecuo * Time.deltaTime);
                }
                else
                {
                    empurrando = false;
                }
            }



            if (_enemy._animacoes.Atacando || _enemy._ataque.PlayerAreaAtaque || empurrando)
            {
                _enemy._animacoes.Caminhar(DirecaoEnemy.NONE);
            }
            else if (Vector2.Distance(_enemy.transform.position, PlayerController.Instance.transform.position) <= DistanciaPerseguirPlayer) // inimigos pode seguir
            {
                _enemy.transform.position = Vector2.MoveTowards(_enemy.transform.position, PlayerController.Instance.transform.position, Velocidade * Time.deltaTime); // anda até o player

                // The checks run in the order up, right, down, left, so diagonal motion with
                // rising y shows UP, and no motion at all falls to LEFT. movimentoAnterior starts
                // at (0,0) and is updated only while chasing. A first chase step from (3,-2) is
                // therefore compared with the origin: y stays below 0 but x is above it, so it
                // shows RIGHT.
                if (_enemy.transform.position.y > movimentoAnterior.y)
                {
                    _enemy._animacoes.Caminhar(DirecaoEnemy.UP);

                }else if(_enemy.transform.position.x > movimentoAnterior.x)
                {
                    _enemy._animacoes.Caminhar(DirecaoEnemy.RIGHT);
                }
                else if (_enemy.transform.position.y < movimentoAnterior.y)
                {
                    _enemy._animacoes.Caminhar(DirecaoEnemy.DOWN);
                }
                else // esquerda
                {
                    _enemy._animacoes.Caminhar(DirecaoEnemy.LEFT);
                }

                movimentoAnterior = _enemy.transform.position;
            }
            else // inimigos parado
            {
                _enemy._animacoes.Caminhar(DirecaoEnemy.NONE);
            }
        }


        /// <summary>
        /// Places the target DistanciaRecuo units from the current position along the hero's facing
        /// axis. For example, RIGHT from (2,1) with distance 1 gives (3,1).
        /// </summary>
        public void Empurrar(DirecaoPlayer direcao)
        {
            Vector2 posicaoAtual = _enemy.transform.position;

            switch (direcao)
            {
                case DirecaoPlayer.UP:
                    pontoRecuo.position = new Vector2(posicaoAtual.x, posicaoAtual.y + DistanciaRecuo);
                    break;
                case DirecaoPlayer.RIGHT:
                    pontoRecuo.position = new Vector2(posicaoAtual.x + DistanciaRecuo, posicaoAtual.y);
                    break;
                case DirecaoPlayer.DOWN:
                    pontoRecuo.position = new Vector2(posicaoAtual.x, posicaoAtual.y - DistanciaRecuo);
                    break;
                case DirecaoPlayer.LEFT:
                    pontoRecuo.position = new Vector2(posicaoAtual.x - DistanciaRecuo, posicaoAtual.y);
                    break;
            }

            empurrando = true;
        }
    }
}
