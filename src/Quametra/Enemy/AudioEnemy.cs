/*
 * Plays a random clip from one of four sound lists through one AudioSource. A request that arrives
 * while an earlier clip is still timed as playing is dropped. Each method picks a clip and
 * restarts the source with it. It then starts a coroutine on the EnemyController beside the
 * source, which clears the shared esperarAudio flag after the clip's length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quametra.Enemy
{
    [Serializable]
    public class AudioEnemy
    {
        public AudioClip[] caminhada;
        public AudioClip[] ataque;
        public AudioClip[] levandoDano;
        public AudioClip[] morrendo;

        AudioSource Fonte;

        /// <summary>
        /// All four sounds share this flag. For example, while a 0.8 s walk clip runs, a hit or
        /// death sound requested during that time is skipped, not queued.
        /// </summary>
        bool esperarAudio;

        public void Init(AudioSource fonte)
        {
            Fonte = fonte;
        }

        public void Caminhada()
        {
            // An empty list is skipped. Random.Range with ints excludes its upper bound, so the
            // index runs from 0 to Length-1.
            if(!esperarAudio && caminhada.Length > 0)
            {
                esperarAudio = true;

                AudioClip clip = caminhada[UnityEngine.Random.Range(0, caminhada.Length)];
                Fonte.clip = clip;
                // Calling Stop before Play restarts the source even if it was already playing.
                Fonte.Stop();
                Fonte.Play();

                // The AudioSource must sit on the same GameObject as EnemyController.
                // EnemyController.Start takes the source from itself, which meets this.
                Fonte.GetComponent<EnemyController>().IniciarCorotina(EsperarAudioFinalizar(clip.length, () => {
                    esperarAudio = false;
                }));
            }
        }

        public void Ataque()
        {
            if (!esperarAudio && ataque.Length > 0)
            {
                esperarAudio = true;

                AudioClip clip = ataque[UnityEngine.Random.Range(0, ataque.Length)];
                Fonte.clip = clip;
                Fonte.Stop();
                Fonte.Play();

                Fonte.GetComponent<EnemyController>().IniciarCorotina(EsperarAudioFinalizar(clip.length, () => {
                    esperarAudio = false;
                }));
            }
        }

        public void LevandoDano()
        {
            if (!esperarAudio && levandoDano.Length > 0)
            {
                esperarAudio = true;

                AudioClip clip = levandoDano[UnityEngine.Random.Range(0, levandoDano.Length)];
                Fonte.clip = clip;
                Fonte.Stop();
                Fonte.Play();

                Fonte.GetComponent<EnemyController>().IniciarCorotina(EsperarAudioFinalizar(clip.length, () => {
                    esperarAudio = false;
                }));
            }
        }

        public void Morrendo()
        {
            if (!esperarAudio && morrendo.Length > 0)
            {
                esperarAudio = true;

                AudioClip clip = morrendo[UnityEngine.Random.Range(0, morrendo.Length)];
                Fonte.clip = clip;
                Fonte.Stop();
                Fonte.Play();

                Fonte.GetComponent<EnemyController>().IniciarCorotina(EsperarAudioFinalizar(clip.length, () => {
                    esperarAudio = false;
                }));
            }
        }

        IEnumerator EsperarAudioFinalizar(float time, Action callback)
        {
            yield return new WaitForSeconds(time);

            callback();
        }
    }
}
