/*
 * A singleton that fades the alpha of a UI Image, or of a SpriteRenderer when no Image is set,
 * between minimo and maximo. _fade records the start time and direction and starts a timer
 * coroutine. Update then eases the alpha each frame with SmoothStep. When duracao has passed, the
 * coroutine stops the updates, sets the exact end alpha and runs the caller's callback. Starting a
 * new fade stops the running one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quametra
{
    public class FadeImage : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; if several FadeImage objects exist, the last to wake is the one other
        /// scripts reach.
        /// </summary>
        public static FadeImage Instance;

        [SerializeField] Image imagem;
        [SerializeField] SpriteRenderer sprite;

        /// <summary>
        /// Alpha bounds: fade-in eases from minimo to maximo, fade-out from maximo to minimo.
        /// </summary>
        [SerializeField] float minimo = 0, maximo = 1;
        [SerializeField] float duracao = 2;

        private float startTime;
        private float finishTime;

        /// <summary>
        /// True eases toward maximo, false toward minimo.
        /// </summary>
        private bool madeFadeIn;
        /// <summary>
        /// While true, Update changes the alpha every frame; finalizarOperacaoFade turns it off.
        /// </summary>
        private bool fadeOparation;

        private void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            definirTempo();
        }

        void Update()
        {
            if (fadeOparation)
            {
                if (madeFadeIn)
                    realizarFadeIn();
                else
                    realizarFadeOut();
            }
        }

        void realizarFadeIn()
        {
            // Progress from 0 to 1 over duracao. One second into a 2-second fade gives 0.5, and
            // SmoothStep(0, 1, 0.5) gives 0.5. Half a second in gives 0.25 and about 0.156. Values
            // past 1 are clamped.
            float pos = (Time.time - startTime) / duracao;
            if (imagem != null)
            {
                imagem.color = new Color(imagem.color.r, imagem.color.g, imagem.color.b, Mathf.SmoothStep(minimo, maximo, pos));
            }
            else
            {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.SmoothStep(minimo, maximo, pos));
            }
        }

        void realizarFadeOut()
        {
            float pos = (Time.time - startTime) / duracao;
            if (imagem != null)
            {
                imagem.color = new Color(imagem.color.r, imagem.color.g, imagem.color.b, Mathf.SmoothStep(maximo, minimo, pos));
            }
            else
            {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.SmoothStep(maximo, minimo, pos));
            }
        }

        void definirTempo()
        {
            startTime = Time.time;
        }

        /// <summary>
        /// Sets the exact end alpha after the wait, because the last Update frame may stop short of
        /// it.
        /// </summary>
        IEnumerator finalizarOperacaoFade(Action callback)
        {
            yield return new WaitForSeconds(duracao);

            fadeOparation = false;

            if (madeFadeIn)
            {
                if (imagem != null)
                {
                    imagem.color = new Color(imagem.color.r, imagem.color.g, imagem.color.b, maximo);
                }
                else
                {
                    sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, maximo);
                }
            }
            else
            {
                if (imagem != null)
                {
                    imagem.color = new Color(imagem.color.r, imagem.color.g, imagem.color.b, minimo);
                }
                else
                {
                    sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, minimo);
                }
            }

            // The callback runs only after the final alpha is set, so a caller such as PortRoom
            // acts while the image is fully faded in.
            if(callback != null)
                callback();

        }

        public void _fade(float duracao, bool fade, Action callback = null)
        {
            // Zero keeps the previous duration. Any other value stays as the duration for later
            // fades too, including those from the one-argument overload.
            if (duracao != 0)
                this.duracao = duracao;

            definirTempo();
            madeFadeIn = fade;
            fadeOparation = true;

            // Stops an earlier fade's finalizarOperacaoFade, so it can't end this fade early or run
            // its callback.
            StopAllCoroutines();
            StartCoroutine(finalizarOperacaoFade(callback));
        }


        /// <summary>
        /// Behaves like the other overload with a duration of 0 and no callback, so it keeps
        /// whatever duration was last set.
        /// </summary>
        public void _fade(bool fade)
        {
            definirTempo();
            madeFadeIn = fade;
            fadeOparation = true;

            StopAllCoroutines();
            StartCoroutine(finalizarOperacaoFade(null));
        }
    }
}
