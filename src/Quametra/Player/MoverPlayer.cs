/*
 * Reads the arrow or WASD keys every physics step and sets the hero's Rigidbody2D velocity on one
 * axis at a time. It also tells the animation part which way the hero walks. Attacking, fishing
 * and knockback freeze the input. For knockback, Empurrar stores a target point along the enemy's
 * facing, and later steps move the transform there. PlayerController chooses each step between
 * FixedUpdate and resetarVelocity.
 */
using Quametra.Enemy;
using System;
using UnityEngine;

namespace Quametra.Player
{
    /// <summary>
    /// This enum has the same names and order as DirecaoEnemy, so the two match value for value.
    /// </summary>
    public enum DirecaoPlayer
    {
        NONE,
        UP,
        RIGHT,
        DOWN,
        LEFT,
    }

    [Serializable]
    public class MovePlayer
    {
        [Header("Velocidade de caminhada do Player")]
        public float Velocidade;
        [Header("Configuracao de Empurro do Player por Parte dos Inimigos")]
        public float DistanciaRecuo = 1f;
        public float VelocidadeRecuo = 5f;
        [HideInInspector]
        public Rigidbody2D _rb;
        /// <summary>
        /// One scene GameObject, made in Init, that serves only as the knockback target.
        /// </summary>
        private Transform pontoRecuo;
        private bool empurrando;

        public void Init(Rigidbody2D rb)
        {
            _rb = rb;
            pontoRecuo = new GameObject("Recuo Player").transform;
        }

        public void FixedUpdate()
        {
            if (empurrando)
            {
                // 0.05 is the arrival tolerance. With the defaults, 1 / (5 × 0.02) = 10 steps
                // complete a push.
                if (Vector2.Distance(PlayerController.Instance.transform.position, pontoRecuo.position) > 0.05f)
                {
                    // The push moves the transform while the velocity is held at 0 below, so the
                    // body adds no motion of its own.
                    PlayerController.Instance.transform.position = Vector2.MoveTowards(PlayerController.Instance.transform.position, pontoRecuo.position, VelocidadeRecuo * Time.deltaTime);
                }
                else
                {
                    empurrando = false;
                }
            }

            if(PlayerController.Instance.animacao.Atacando || empurrando || PlayerController.Instance.pesca.pescando)
            {
                _rb.velocity = new Vector2(0, 0);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.NONE);
            }
            else if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
            {
                // The keys are checked up, down, left, right, and the first held key wins. Holding
                // W with D moves the hero only up, so there is no diagonal movement.
                _rb.velocity = new Vector2(0, Velocidade);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.UP);
            }
            else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
            {
                _rb.velocity = new Vector2(0, -Velocidade);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.DOWN);
            }
            else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            {
                _rb.velocity = new Vector2(-Velocidade, 0);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.LEFT);
            }
            else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                _rb.velocity = new Vector2(Velocidade, 0);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.RIGHT);
            }
            else // parado
            {
                _rb.velocity = new Vector2(0, 0);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.NONE);
            }
        }

        public void Empurrar(DirecaoEnemy direcao)
        {
            Vector2 posicaoAtual = PlayerController.Instance.transform.position;

            switch(direcao)
            {
                case DirecaoEnemy.UP:
                    pontoRecuo.position = new Vector2(posicaoAtual.x, posicaoAtual.y + DistanciaRecuo);
                    break;
                case DirecaoEnemy.RIGHT:
                    pontoRecuo.position = new Vector2(posicaoAtual.x + DistanciaRecuo, posicaoAtual.y);
                    break;
                case DirecaoEnemy.DOWN:
                    pontoRecuo.position = new Vector2(posicaoAtual.x, posicaoAtual.y - DistanciaRecuo);
                    break;
                case DirecaoEnemy.LEFT:
                    pontoRecuo.position = new Vector2(posicaoAtual.x - DistanciaRecuo, posicaoAtual.y);
                    break;
            }

            empurrando = true;
        }

        /// <summary>
        /// Runs instead of FixedUpdate while the hero is dead or waiting for a room change, so a
        /// knockback in progress stops where it is.
        /// </summary>
        public void resetarVelocity()
        {
            _rb.velocity = new Vector2(0, 0);
            PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.NONE);
        }
    }
}
