/*
 * Drives the player's Animator through integer and trigger parameters and asks AudioPlayer for the
 * matching sound. Directions are coded 1 up, 2 right, 3 down, 4 left. Caminhar stores the last
 * one, and that value picks the death and fishing animations, and through AtaquePlayer the attack
 * too. Timed actions start a coroutine on PlayerController that waits a clip length or a given
 * time, then resets the parameter and calls back. That callback is how AtaquePlayer and
 * PescarPlayer learn an action has ended. Init must run first, since every method uses the
 * animators it stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quametra.Player
{
    [System.Serializable]
    public class AnimacaoPlayer
    {
        /// <summary>
        /// _animador plays walking, attack, death and fishing; _parent receives only the damage
        /// trigger.
        /// </summary>
        Animator _animador, _parent;

        [Header("Ajustes de velocidade Animacoes")]
        public float multiplicadorWalk = 1;
        public float multiplicadorIdle = 1;
        public float multiplicadorAtaque = 1;

        [Header("Clips de Animacoes")]
        public AnimationClip Ataque;
        public AnimationClip Caminhada;
        public AnimationClip damage;
        public AnimationClip morte;
        public AnimationClip startPeca;

        /// <summary>
        /// The last walked direction as 1 to 4, kept when the walk stops. It starts at 2, the code
        /// Caminhar stores for RIGHT.
        /// </summary>
        int ultimaDirecao = 2;

        /// <summary>
        /// True while atacar is non-zero, that is, until the attack clip's length has passed or the
        /// parameters are reset.
        /// </summary>
        public bool Atacando => _animador.GetInteger("atacar") != 0;
        /// <summary>
        /// Casts the stored code straight to DirecaoPlayer, so the enum must use the same numbers
        /// Caminhar writes.
        /// </summary>
        public DirecaoPlayer Direcao => (DirecaoPlayer)ultimaDirecao;

        /// <summary>
        /// Copies the speed multipliers into animator floats once; changing the fields later has no
        /// effect until Init runs again.
        /// </summary>
        public void Init(Animator animador, Animator parent)
        {
            _animador = animador;
            _parent = parent;

            _animador.SetFloat("mul-walk", multiplicadorWalk);
            _animador.SetFloat("mul-ataque", multiplicadorAtaque);
            _animador.SetFloat("mul-idle", multiplicadorIdle);
        }

        /// <summary>
        /// Resets the other parameters first, so walking or attack states don't override death. It
        /// then sets morto to 1 to 4 by facing and, if a callback is given, calls it after the
        /// death clip's length.
        /// </summary>
        public void Morrer(System.Action esperarAnimacao = null)
        {
            ResetarParametrosAnimator();

            switch (Direcao)
            {
                case DirecaoPlayer.UP:
                    _animador.SetInteger("morto", 1);

                    if (esperarAnimacao != null)
                        PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(morte.length, esperarAnimacao));
                    break;

                case DirecaoPlayer.RIGHT:
                    _animador.SetInteger("morto", 2);

                    if (esperarAnimacao != null)
                        PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(morte.length, esperarAnimacao));
                    break;

                case DirecaoPlayer.DOWN:
                    _animador.SetInteger("morto", 3);

                    if (esperarAnimacao != null)
                        PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(morte.length, esperarAnimacao));
                    break;

                case DirecaoPlayer.LEFT:
                    _animador.SetInteger("morto", 4);

                    if (esperarAnimacao != null)
                        PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(morte.length, esperarAnimacao));
                    break;
            }

            PlayerController.Instance._audio.Morrendo();
        }

        /// <summary>
        /// INIT holds fish-start at the facing code for time seconds, then clears it. WHILE and
        /// FINISH fire one-shot triggers. Each stage calls back after time, which PescarPlayer uses
        /// to chain its steps. Any other value only plays the sound.
        /// </summary>
        public void Pescar(PescaPlayer pesca, float time = 0, System.Action callback = null)
        {
            switch (pesca)
            {
                case PescaPlayer.INIT:
                    // Using the facing code as the value makes the fishing pose match the last
                    // walk direction.
                    _animador.SetInteger("fish-start", ultimaDirecao);

                    PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(time, () =>
                    {
                        _animador.SetInteger("fish-start", 0);

                        if (callback != null)
                            callback();
                    }));
                    break;
                case PescaPlayer.WHILE:

                    _animador.SetTrigger("fish-atencao");

                    PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(time, () =>
                    {
                        //Repete o processo
                        if (callback != null)
                            callback();
                    }));
                    break;
                case PescaPlayer.FINISH:
                    _animador.SetTrigger("fish-get");

                    PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(time, () =>
                    {
                        if (callback != null)
                            callback();
                    }));

                    break;
            }

            // The sound is asked for at every stage, but AudioPlayer drops it while another player
            // clip is still playing.
            PlayerController.Instance._audio.Pescando();
        }

        public void TomarDano(System.Action esperarAnimacao = null)
        {
            // Sent to _parent, not to _animador.
            _parent.SetTrigger("dano");

            //Esperar o tempo da animação par aentão retirar o dano
            if (esperarAnimacao != null)
                PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(damage.length, esperarAnimacao));

            PlayerController.Instance._audio.LevandoDano();
        }

        /// <summary>
        /// A value other than the four directions sets caminhar to 0 and keeps ultimaDirecao, so
        /// the player keeps facing the last way.
        /// </summary>
        public void Caminhar(DirecaoPlayer caminhada)
        {
            //1 - up, 2 - right, 3 - down, 4 - left
            switch (caminhada)
            {
               case DirecaoPlayer.UP:
                    _animador.SetInteger("caminhar", 1);
                    ultimaDirecao = 1;
                    break;
               case DirecaoPlayer.RIGHT:
                    _animador.SetInteger("caminhar", 2);
                    ultimaDirecao = 2;
                    break;
               case DirecaoPlayer.DOWN:
                    _animador.SetInteger("caminhar", 3);
                    ultimaDirecao = 3;
                    break;
               case DirecaoPlayer.LEFT:
                    _animador.SetInteger("caminhar", 4);
                    ultimaDirecao = 4;
                    break;
                default:
                    _animador.SetInteger("caminhar", 0);
                    break;
            }

            // Asked for on every call, also when stopping; AudioPlayer's gate lets only one clip
            // through at a time.
            PlayerController.Instance._audio.Caminhada();
        }

        /// <summary>
        /// Sets atacar to the direction code for the attack clip's length, then clears it and calls
        /// esperarAtaqueFinalizar, which must not be null. A direction outside the four sets
        /// nothing, so Atacando stays false.
        /// </summary>
        public void atacar(DirecaoPlayer direcao, System.Action esperarAtaqueFinalizar)
        {
            //1 - up, 2 - right, 3 - down, 4 - left
            switch (direcao)
            {
                case DirecaoPlayer.UP:
                    _animador.SetInteger("atacar", 1);

                    PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));

                    break;
                case DirecaoPlayer.RIGHT:
                    _animador.SetInteger("atacar", 2);

                    PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));

                    break;
                case DirecaoPlayer.DOWN:
                    _animador.SetInteger("atacar", 3);

                    PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));

                    break;
                case DirecaoPlayer.LEFT:
                    _animador.SetInteger("atacar", 4);

                    PlayerController.Instance.IniciarCorotina(EsperarTempoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));

                    break;
            }

            PlayerController.Instance._audio.Ataque();
        }

        /// <summary>
        /// Clears walking, attack and fishing, then Rebind returns the animator to its default
        /// state, so a running clip is dropped at once.
        /// </summary>
        public void ResetarParametrosAnimator()
        {
            _animador.SetInteger("caminhar", 0);
            _animador.SetInteger("atacar", 0);
            _animador.SetInteger("fish-start", 0);

            _animador.Rebind();
        }

        /// <summary>
        /// Runs on PlayerController. A StopAllCoroutines there, as in CancelarPesca, drops the
        /// callback, and a parameter such as atacar stays set until ResetarParametrosAnimator
        /// clears it.
        /// </summary>
        IEnumerator EsperarTempoAnimacao(float time, System.Action callback)
        {
            yield return new WaitForSeconds(time);

            callback();
        }
    }
}
