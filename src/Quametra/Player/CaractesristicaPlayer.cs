/*
 * Holds the hero's health and shows it on a UI Slider. Each enemy hit subtracts from Vida and
 * updates the bar. It may push the hero along the enemy's facing, plays the hurt animation, and
 * starts the death animation at 0 or below.
 */
using Quametra.Enemy;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Quametra.Player
{
    [Serializable]
    public class CaractesristicaPlayer
    {
        public int Vida;

        public Slider VidaSlider;

        public void Init()
        {
            // The bar's maximum is the starting Vida, so it starts full. Init must run before
            // LevarDano, since LevarDano writes to the same slider.
            VidaSlider.maxValue = Vida;
            VidaSlider.value = Vida;
        }

        public void LevarDano(int valor, bool empurrar, DirecaoEnemy direcao)
        {
            Vida = Vida - valor;
            VidaSlider.value = Vida;

            if (empurrar)
            {
                PlayerController.Instance.move.Empurrar(direcao);
                PlayerController.Instance.animacao.TomarDano(null);
            } else
            {
                PlayerController.Instance.animacao.TomarDano(null);
            }           

            Debug.Log("Vida do player " + Vida);

            if (Vida <= 0)
            {
                Debug.Log("Player Morto");
                PlayerController.Instance.animacao.Morrer(() =>
                {
                    Debug.Log("Reiniciar Scene");
                });
            }


        }
        public bool Morto { get => Vida <= 0; }

    }
}
