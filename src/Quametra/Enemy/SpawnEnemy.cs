/*
 * At Start, spawns one prefab picked at random from enemys at this position, unrotated; enemys
 * must not be empty.
 */
using UnityEngine;

namespace Quametra.Enemy
{
    public class SpawnEnemy : MonoBehaviour
    {
        public GameObject[] enemys;

        private void Start()
        {
            GameObject enemy = enemys[Random.Range(0,enemys.Length)];

            Instantiate(enemy, transform.position, Quaternion.identity);
        }
    }
}
