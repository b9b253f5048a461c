/*
 * Holds an enemy's health and applies the hero's hits. Each hit subtracts from Vida, may push the
 * enemy, plays the hurt animation, and starts the death animation once Vida is 0 or below.
 * EnemyController and AtaqueEnemy read Morto to stop the enemy.
 */
using Quametra.Player;
using System;
using UnityEngine;

namespace Quametra.Enemy
{
    [Serializable]
    public class CaractesristicaEnemy
    {
        public int Vida;

        public bool PodeSerEmpurrado;

        EnemyController _enemy;

        public void Init(EnemyController enemy)
        {
            _enemy = enemy;
        }

        public void LevarDano(int valor, DirecaoPlayer direcao)
        {
            // Vida is not clamped: an enemy with Vida 3 hit for 5 ends at -2, which still counts
            // as dead.
            Vida = Vida - valor;

            if (PodeSerEmpurrado)
            {
                _enemy._move.Empurrar(direcao);
                _enemy._animacoes.TomarDano();
            }
            else
            {
                _enemy._animacoes.TomarDano();
            }


            Debug.Log("Vida do Inimigo " + _enemy.name + " esta em: "+Vida);

            if (Vida <= 0)
            {
                Debug.Log("Player Morto");
                _enemy._animacoes.Morrer(() =>
                {
                    Debug.Log("Corpo do inimigo " + _enemy.name+"Vai ficar no chão");
                });
            }


        }
        public bool Morto { get => Vida <= 0; }

    }
}
