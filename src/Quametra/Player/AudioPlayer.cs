using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quametra.Player
{
    /// <summary>
    /// Plays one random clip per action through a single shared AudioSource. Only one clip plays at
    /// a time across all actions.
    /// </summary>
    [System.Serializable]
    public class AudioPlayer
    {
        public AudioClip[] caminhada;
        public AudioClip[] ataque;
        public AudioClip[] levandoDano;
        public AudioClip[] morrendo;
        public AudioClip[] pescando;

        AudioSource Fonte;
        /// <summary>
        /// While true, every request is dropped, including requests for other actions, until the
        /// current clip's length has passed or LiberarAudio is called.
        /// </summary>
        bool esperarAudio;

        public void Init(AudioSource fonte)
        {
            Fonte = fonte;
        }

        public void Caminhada()
        {
            // An empty clip array makes the call do nothing. Init must have set Fonte before any
            // call.
            if (!esperarAudio && caminhada.Length != 0)
            {
                esperarAudio = true;
               
                AudioClip clip = caminhada[Random.Range(0, caminhada.Length)];

                Fonte.clip = clip;
                Fonte.Stop();
                Fonte.Play();

                //Esperar o audio finalizar para rerproduzir outro
                PlayerController.Instance.StartCoroutine(EsperarAudioFinalizar(clip.length, () =>
                {
                    esperarAudio = false;
                }));
            }              
        }

        public void Ataque()
        {
            if (!esperarAudio && ataque.Length != 0)
            {
                esperarAudio = true;

                AudioClip clip = ataque[Random.Range(0, ataque.Length)];

                Fonte.clip = clip;
                Fonte.Stop();
                Fonte.Play();

                //Esperar o audio finalizar para rerproduzir outro
                PlayerController.Instance.StartCoroutine(EsperarAudioFinalizar(clip.length, () =>
                {
                    esperarAudio = false;
                }));
            }
        }

        public void LevandoDano()
        {
            if (!esperarAudio && levandoDano.Length != 0)
            {
                esperarAudio = true;

                AudioClip clip = levandoDano[Random.Range(0, levandoDano.Length)];

                Fonte.clip = clip;
                Fonte.Stop();
                Fonte.Play();

                //Esperar o audio finalizar para rerproduzir outro
                PlayerController.Instance.StartCoroutine(EsperarAudioFinalizar(clip.length, () =>
                {
                    esperarAudio = false;
                }));
            }
        }

        public void Morrendo()
        {
            if (!esperarAudio && morrendo.Length != 0)
            {
                esperarAudio = true;

                AudioClip clip = morrendo[Random.Range(0, morrendo.Length)];

                Fonte.clip = clip;
                Fonte.Stop();
                Fonte.Play();

                //Esperar o audio finalizar para rerproduzir outro
                PlayerController.Instance.StartCoroutine(EsperarAudioFinalizar(clip.length, () =>
                {
                    esperarAudio = false;
                }));
            }
        }

        public void Pescando()
        {
            if (!esperarAudio && pescando.Length != 0)
            {
                esperarAudio = true;

                AudioClip clip = pescando[Random.Range(0, pescando.Length)];

                Fonte.clip = clip;
                Fonte.Stop();
                Fonte.Play();

                //Esperar o audio finalizar para rerproduzir outro
                PlayerController.Instance.StartCoroutine(EsperarAudioFinalizar(clip.length, () =>
                {
                    esperarAudio = false;
                }));
            }
        }

        /// <summary>
        /// Frees the gate at once, for when the coroutine that would free it was stopped.
        /// </summary>
        public void LiberarAudio()
        {
            esperarAudio = false;
        }

        //Corotina que espera o tempo finalizar para chamar o callback
        IEnumerator EsperarAudioFinalizar(float time, System.Action callback)
        {
            yield return new WaitForSeconds(time);

            callback();
        }
    }
}
