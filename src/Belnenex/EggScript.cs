/*
 * Runs an egg laid by a crow. While the game is unpaused, its point value drains from 360, and
 * after 30 unpaused seconds it is removed and a new crow spawns. A descending player smashes it
 * for its remaining points. Start registers each egg in a static list and counter that every
 * removal path updates.
 */
using System;
using UnityEngine;

namespace Belnenex
{
    /// <summary>
    /// Callback for score display changes; in puntiScript the int picks what to refresh: 0
    /// everything, 1 lives, 2 level, 3 score.
    /// </summary>
    public delegate void ValoreAggiornato(int quale, string Valore);

    public class EggScript : MonoBehaviour
    {
        public AudioClip splatSound;
        public AudioClip newBornSound;
        public static GameObject crowTemplate;

        public GameObject particleTemplate;
        private DateTime bornTime;

        private int _generazione;
        private ScoreManager scoreManager;
        private static System.Collections.ArrayList uovaDepositate = new System.Collections.ArrayList();
        private static int numeroDiUova = 0;
        private float puntiCheAttribuisce;
        private Animator animatorController;

        // Use this for initialization
        private void Start()
        {
            puntiCheAttribuisce = 360;
            bornTime = DateTime.Now;
            scoreManager = ScoreManager.GetInstance();
            uovaDepositate.Add(this.gameObject);
            numeroDiUova++;
        }

        // Update is called once per frame
        private void Update()
        {
            if (scoreManager.getIsInPause())
            {
                // Restarting the clock on every paused frame makes a pause restart the whole
                // 30-second hatch wait, while the points stay where they were.
                bornTime = DateTime.Now;
                return;
            }

            // Drain is per second: after 10 unpaused seconds the egg is worth 360 - 100 = 260, so
            // one left alone hatches worth about 60.
            puntiCheAttribuisce -= (10f*Time.deltaTime);
            if (puntiCheAttribuisce < 0)
            {
                puntiCheAttribuisce = 0;
            }

            if (DateTime.Now.Subtract(bornTime) > new TimeSpan(0, 0, 30))
            {
                numeroDiUova--;
                uovaDepositate.Remove(this.gameObject);
                // Destroy takes effect at the end of the frame, so the position is still readable
                // for the sound below.
                Destroy(this.gameObject);
                AudioSource.PlayClipAtPoint(newBornSound, this.transform.position);

                // nuovo corvo
                SpawnCrow();
            }
        }

        public static void Strage()
        {
            // Keeps the last registered egg. Entries for the eggs it destroys stay in the list.
            for (int i = 0; i < uovaDepositate.Count - 1; i++)
            {
                var go = uovaDepositate[i] as GameObject;
                Destroy(go);
            }
            numeroDiUova = 1;
        }

        public static void SpawnCrow()
        {
            float spawnX = UnityEngine.Random.value*10;
            float height = UnityEngine.Random.value*4;
            height = height + 0.1f;
            // Height is random in 0.1–4.1, raised to at least 2.5, then clamped to 3–4.5, so the
            // row lies between 3 and 4.1; e.g. Random.value 0.2 gives 0.9, then 3.
            if (height < 2.5f)
            {
                height = 2.5f;
            }
            var crowObj = Instantiate(Resources.Load("Corvo", typeof (GameObject)),
                new Vector3(spawnX, Mathf.Clamp(height, 3, 4.5f)), Quaternion.identity) as GameObject;
            // This runs before the new crow's Start, so Start keeps this row instead of its
            // default of 4.
            crowObj.GetComponent<CrowBehaviour>().setYCoord(Mathf.Clamp(height, 3, 4.5f));
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            var pcont = other.gameObject.GetComponent<PlayerController>();
            if (pcont != null)
            {
                if (pcont.getStaScendendo() == false)
                {
                    return;
                }

                AudioSource.PlayClipAtPoint(splatSound, this.transform.position);
                numeroDiUova--;
                uovaDepositate.Remove(this.gameObject);
                Destroy(this.gameObject);
                // Sparisce con una figura pixellata
                Instantiate(particleTemplate, this.transform.position, Quaternion.identity);
		        // The cast truncates, e.g. 259.7 remaining points score 259.
		        scoreManager.AddPoints((int)this.puntiCheAttribuisce );

		        PlayerController pc = GameObject.Find("4Taja").GetComponent<PlayerController>();
		        if (pc != null)
		        {
			        pc.RestituisciEnergia();
		        }
            }
        }
    }
}
