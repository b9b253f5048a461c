/*
 * The hero's root component. It registers itself as the static Instance and initializes its parts
 * in Start. Each frame it runs attack and fishing, and each physics step it runs movement. All of
 * this is skipped while the hero is dead or waiting for a room passage.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Quametra.Player
{

    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, which runs before any Start, so other objects can read it from Start
        /// onward; if several heroes exist, the last one to wake wins.
        /// </summary>
        public static PlayerController Instance;

        public MovePlayer move;
        public AnimacaoPlayer animacao;
        public AtaquePlayer ataque;
        public CaractesristicaPlayer caracteristica;
        public PescarPlayer pesca;
        public AudioPlayer _audio;

        [HideInInspector]
        public bool esperarPassagemSala;





        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            move.Init(GetComponent<Rigidbody2D>());
            animacao.Init(GetComponent<Animator>(), transform.parent.GetComponent<Animator>());
            ataque.Init();

            pesca.Init();

            _audio.Init(GetComponent<AudioSource>());

            caracteristica.Init();
        }

        private void Update()
        {
            if(caracteristica.Morto || esperarPassagemSala)
            {
                return;
            }


            // The B key calls the hurt animation part directly, without changing Vida.
            if(Input.GetKeyDown(KeyCode.B))
            {
                animacao.TomarDano(null);
            }

            ataque.Update();
            pesca.Update();
        }

        private void FixedUpdate()
        {
            if(caracteristica.Morto ||esperarPassagemSala)
            {
                // Velocity is zeroed every step so the body does not keep sliding with its last
                // velocity.
                move.resetarVelocity();
            } else
            {
                move.FixedUpdate();
            }
        }

        public void IniciarCorotina(System.Collections.IEnumerator corotina)
        {
            StartCoroutine(corotina);
        }
    }
}
