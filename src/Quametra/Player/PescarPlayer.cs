/*
 * Runs fishing as a chain of timed callbacks. Space inside a fishing area moves the player to the
 * spot and plays the cast for a random time. Then a window opens in which Space hooks the fish.
 * After the attention animation, a hooked fish plays the catch and ends fishing; otherwise the
 * cast starts again. P cancels at any point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quametra.Player
{
    [System.Serializable]
    public class PescarPlayer
    {
        public bool AreaPesca;
        public Transform posicaoPesca;

        public bool pescando;

        /// <summary>
        /// Bounds for the cast time in whole seconds; the maximum itself is never drawn.
        /// </summary>
        public int minTempoPescando = 5;
        public int maxTempoPescando = 10;

        /// <summary>
        /// Length of the wait before the attention animation, and of that animation.
        /// </summary>
        public float tempoEmAtencao = 1;
        private bool fisgarPeixe;

        public bool Cancelado;

        private bool habilitarPegarPeixe;

        public void Init() { }

        public void Update()
        {
            // While Cancelado, every key here is ignored, including Space to start.
            if (PlayerController.Instance.caracteristica.Morto || Cancelado)
                return;

            if (AreaPesca && !pescando)
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pescando = true;

                    IniciarPesca();
                }

            // Counts only while the window is open. The press that starts fishing can't hook,
            // because the window opens later.
            if (Input.GetKeyDown(KeyCode.Space) && habilitarPegarPeixe)
            {
                fisgarPeixe = true;
            }

            // P is read even outside a fishing area.
            if (Input.GetKeyDown(KeyCode.P))
            {
                Cancelado = true;

                CancelarPesca();
            }
        }

        private void IniciarPesca()
        {
            PlayerController.Instance.transform.position = posicaoPesca.position;

            // The int overload excludes the max, so with 5 and 10 the cast lasts 5 to 9 seconds.
            float tempoP = Random.Range(minTempoPescando, maxTempoPescando);
            PlayerController.Instance.animacao.Pescar(PescaPlayer.INIT, tempoP, AtencaoPesca);
        }

        private void AtencaoPesca()
        {
            PlayerController.Instance.StartCoroutine(EsperarTempoAtencao());
        }

        /// <summary>
        /// The window opens here and stays open through the WHILE animation. With the default of 1
        /// second, the player has about 2 seconds to press Space.
        /// </summary>
        IEnumerator EsperarTempoAtencao()
        {
            //Tempo que o player tem para apertar espaço na animção de atenção
            habilitarPegarPeixe = true;

            yield return new WaitForSeconds(tempoEmAtencao);

            PlayerController.Instance.animacao.Pescar(PescaPlayer.WHILE, tempoEmAtencao, () =>
            {
                //verifica se o player apertou a tecla para pescar o peixe
                if (!fisgarPeixe)
                {
                    // No hook: casts again with a new random time, so fishing loops until a catch
                    // or a cancel.
                    IniciarPesca();
                    fisgarPeixe = false;
                    habilitarPegarPeixe = false;
                }
                else
                {
                    PegarPeixe();
                    fisgarPeixe = false;
                    habilitarPegarPeixe = false;
                }
            });
        }

        private void PegarPeixe()
        {
            PlayerController.Instance.animacao.Pescar(PescaPlayer.FINISH, 2, FinalizarPesca);
        }

        private void FinalizarPesca()
        {
            pescando = false;
        }

        public void CancelarPesca()
        {
            pescando = false;

            // Stops every coroutine on the player, including attack, damage and audio timers, not
            // only the fishing ones; the audio gate that its timer would have freed is freed here.
            PlayerController.Instance.StopAllCoroutines();
            PlayerController.Instance._audio.LiberarAudio();
            // Drops the fishing pose at once instead of waiting for its timer.
            PlayerController.Instance.animacao.ResetarParametrosAnimator();
        }

    }
}
