/*
 * Drives one enemy's Animator from walk, attack, hurt and death events, and asks AudioEnemy for
 * the matching sound on each event. Directions go to the Animator as the integers 1 to 4 in the
 * 'caminhar', 'atacar' and 'morto' parameters, which are the same values as DirecaoEnemy. An
 * attack, and a death that is given a callback, start a timer coroutine on the owning
 * EnemyController. That timer clears 'atacar' or runs the callback once the clip's length has
 * passed. Init must run first, because every method uses the animators and the controller it
 * stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quametra.Enemy
{
    [Serializable]
    public class AnimacaoEnemy
    {
        [Header("Clips de Animacoes")]
        public AnimationClip Ataque;
        public AnimationClip Caminhada;

        public AnimationClip damage;

        public AnimationClip morte;

        [Header("Ajustes de velocidade Animacoes")]
        public float multiplicadorWalk = 1;
        public float multiplicadorIdle = 1;
        public float multiplicadorAtaque = 1;

        Animator _animador;
        /// <summary>
        /// Only the 'dano' trigger goes to this parent Animator; every other parameter goes to
        /// _animador.
        /// </summary>
        Animator _parent;
        /// <summary>
        /// 1 to 4 match UP to LEFT in DirecaoEnemy. It starts at 2 (RIGHT), as the hero's does, so
        /// an enemy that never walked still attacks and dies facing a direction.
        /// </summary>
        int ultimaDirecao = 2;
        EnemyController _enemy;

        public void Init(Animator animador, Animator parent, EnemyController enemy)
        {
            _animador = animador;
            _parent = parent;
            _enemy = enemy;

            _animador.SetFloat("mul-walk", multiplicadorWalk);
            _animador.SetFloat("mul-ataque", multiplicadorAtaque);
            _animador.SetFloat("mul-idle", multiplicadorIdle);
        }

        public void TomarDano()
        {
            _parent.SetTrigger("dano");

            _enemy._audio.LevandoDano();
        }

        /// <summary>
        /// NONE writes 0 but keeps ultimaDirecao, so a stopped enemy still attacks and dies toward
        /// where it last walked. The walk sound is requested on every call, NONE included, and
        /// AudioEnemy's own flag lets only one clip play at a time.
        /// </summary>
        public void Caminhar(DirecaoEnemy caminhada)
        {
            switch (caminhada)
            {
                case DirecaoEnemy.UP:
                    _animador.SetInteger("caminhar", 1);
                    ultimaDirecao = 1;
                    break;
                case DirecaoEnemy.RIGHT:
                    _animador.SetInteger("caminhar", 2);
                    ultimaDirecao = 2;
                    break;
                case DirecaoEnemy.DOWN:
                    _animador.SetInteger("caminhar", 3);
                    ultimaDirecao = 3;
                    break;
                case DirecaoEnemy.LEFT:
                    _animador.SetInteger("caminhar", 4);
                    ultimaDirecao = 4;
                    break;
                default:
                    _animador.SetInteger("caminhar", 0);
                    break;
            }

            _enemy._audio.Caminhada();
        }

        /// <summary>
        /// This is true from atacar until the timer started there sets 'atacar' back to 0,
        /// Ataque.length seconds later. AtaqueEnemy and MoveEnemy read it to keep the enemy still.
        /// </summary>
        public bool Atacando => _animador.GetInteger("atacar") != 0;
        public bool Pescando => _animador.GetBool("pescando");

        /// <summary>
        /// Each direction case writes its value and schedules the reset together with the caller's
        /// callback. NONE matches no case, so nothing is scheduled and the callback never runs, but
        /// the attack sound is still requested.
        /// </summary>
        public void atacar(DirecaoEnemy direcao, Action esperarAtaqueFinalizar)
        {
            switch (direcao)
            {
                case DirecaoEnemy.UP:
                    _animador.SetInteger("atacar", 1);
                    _enemy.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));
                    break;
                case DirecaoEnemy.RIGHT:
                    _animador.SetInteger("atacar", 2);
                    _enemy.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));

                    break;
                case DirecaoEnemy.DOWN:
                    _animador.SetInteger("atacar", 3);
                    _enemy.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));

                    break;
                case DirecaoEnemy.LEFT:
                    _animador.SetInteger("atacar", 4);
                    _enemy.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));

                    break;
            }

            _enemy._audio.Ataque();
        }

        /// <summary>
        /// Direcao comes from ultimaDirecao, which only ever holds 1 to 4, so one case always
        /// matches here.
        /// </summary>
        public void Morrer(Action esperarAnimacao = null)
        {
            // Walk and attack are cleared and the Animator is rebound before 'morto' is written,
            // so the reset cannot wipe the death value.
            ResetarParametrosAnimator();

            switch (Direcao)
            {
                case DirecaoEnemy.UP:
                    _animador.SetInteger("morto", 1);
                    if (esperarAnimacao != null) _enemy.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    break;
                case DirecaoEnemy.RIGHT:
                    _animador.SetInteger("morto", 2);
                    if (esperarAnimacao != null) _enemy.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    break;
                case DirecaoEnemy.DOWN:
                    _animador.SetInteger("morto", 3);
                    if (esperarAnimacao != null) _enemy.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    break;
                case DirecaoEnemy.LEFT:
                    _animador.SetInteger("morto", 4);
                    if (esperarAnimacao != null) _enemy.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    break;
            }


            _enemy._audio.Morrendo();
        }

        /// <summary>
        /// WaitForSeconds counts scaled game time, so a change to Time.timeScale stretches or
        /// shrinks these waits.
        /// </summary>
        IEnumerator esperarAcaoAnimacao(float time, Action callback)
        {
            yield return new WaitForSeconds(time);
            callback();
        }

        public void ResetarParametrosAnimator()
        {
            _animador.SetInteger("caminhar", 0);
            _animador.SetInteger("atacar", 0);          
            _animador.Rebind();
        }

        /// <summary>
        /// This cast depends on the order of DirecaoEnemy; for example, 3 becomes DOWN.
        /// </summary>
        public DirecaoEnemy Direcao => (DirecaoEnemy)ultimaDirecao;
    }
}
