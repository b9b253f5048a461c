/*
 * Root component of an enemy. It holds the five parts, wires them together in Start, and forwards
 * Update to the attack part and FixedUpdate to movement. It also runs their coroutines. Both loops
 * stop once the hero or this enemy is dead.
 */
using Quametra.Player;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



namespace Quametra.Enemy
{
    /// <summary>
    /// Keep this order: AnimacaoEnemy casts the integers 1 to 4 back to these values.
    /// </summary>
    public enum DirecaoEnemy
    {
        NONE,
        UP,
        RIGHT,
        DOWN,
        LEFT,
    }

    public class EnemyController : MonoBehaviour
    {
        public AtaqueEnemy _ataque;

        public AnimacaoEnemy _animacoes;

        public MoveEnemy _move;

        public CaractesristicaEnemy _caractesristicas;

        public AudioEnemy _audio;

        private void Start()
        {
            // The enemy needs a parent transform that carries an Animator.
            _animacoes.Init(GetComponent<Animator>(),transform.parent.GetComponent<Animator>(),this);
            _ataque.Init(_animacoes, this, GetComponentInChildren<EnemyAreaAtaque>());
            _move.Init(GetComponent<Rigidbody2D>(), this);

            _caractesristicas.Init(this);

            _audio.Init(GetComponent<AudioSource>());
        }

        void Update()
        {
            if (PlayerController.Instance.caracteristica.Morto || _caractesristicas.Morto) return;

            _ataque.Update();
        }

        private void FixedUpdate()
        {
            if (PlayerController.Instance.caracteristica.Morto || _caractesristicas.Morto) return;

            _move.FixedUpdate();
        }

        /// <summary>
        /// Lets the plain serializable parts run coroutines on this MonoBehaviour.
        /// </summary>
        public void IniciarCorotina(IEnumerator corotina)
        {
            StartCoroutine(corotina);
        }
    }
}
