/*
 * Reads J or K each update. Unless an attack is already running, it starts the attack animation in
 * the facing direction and deals valorDano to every enemy PlayerAreaAtaque has put in _enemys. It
 * then empties the list.
 */
using Quametra.Enemy;
using System.Collections.Generic;
using UnityEngine;

namespace Quametra.Player
{
    [System.Serializable]
    public class AtaquePlayer
    {
        public int valorDano;

        public List<EnemyController> _enemys;

        public void Init() { _enemys = new List<EnemyController>(); }

        public bool Atacando => PlayerController.Instance.animacao.Atacando;

        public void Update()
        {
            // Keys are ignored until the attack clip ends, so holding or mashing keys gives one
            // hit per clip.
            if (PlayerController.Instance.animacao.Atacando)
                return;

            if (Input.GetKeyDown(KeyCode.J) || Input.GetKeyDown(KeyCode.K))
            {
                PlayerController.Instance.animacao.atacar(PlayerController.Instance.animacao.Direcao, () =>
                {
                    //Atacou
                });

                //Batendo nos inimigos que estão na lista
                for (int i = 0; i < _enemys.Count; i++)
                {
                    // Damage is dealt on the key press, not when the animation ends.
                    _enemys[i]._caractesristicas.LevarDano(valorDano , PlayerController.Instance.animacao.Direcao);
                }

                //Limpa a lista
                _enemys.Clear();
            }
        }
    }
}
