/*
 * Moves a pill dispenser back and forth at height 3 between x 0.1 and 9.5. It drops a
 * weighted-random pill at its current position every few seconds and destroys itself 30 seconds
 * after Start. Timing uses wall-clock DateTime, so pill release and the lifetime ignore
 * Time.timeScale.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PillDispenserBehaviour : MonoBehaviour
{
    private ScoreManager sm;
    public GameObject speedPill;
    public GameObject jumpPill;
    public GameObject misteryPill;
    private DateTime lastPillReleasedTime;
    private DateTime bornTime;
    private Animator anim;
    private System.Collections.ArrayList elements;
    private bool isMovingLeft;
    private int intervallo = 5;
    private int livello;
    private Vector2 posizioneDispenser;

    // Use this for initialization
    private void Start()
    {
        sm = ScoreManager.GetInstance();
        anim = this.gameObject.GetComponent<Animator>();
        lastPillReleasedTime = bornTime = DateTime.Now;
        elements = new System.Collections.ArrayList();
        // 40 jump, 50 speed, 10 crazy
        elements.Add(new KeyValuePair<string, double>("J", 40));
        elements.Add(new KeyValuePair<string, double>("S", 50));
        elements.Add(new KeyValuePair<string, double>("C", 10));
        posizioneDispenser = new Vector2(0.3f, 3f);
        isMovingLeft = false;
        anim.SetBool("volaSX", false);
    }

    /// <summary>
    /// Cumulative pick over J 40, S 50, C 10: val 35 gives J, 85 gives S, 95 gives C. A val of
    /// exactly 100 matches nothing and returns the default J.
    /// </summary>
    public string EstraiConProbabilita(double val)
    {
        double limite = 0;
        string ritorna = "J";
        for (int i = 0; i < elements.Count; i++)
        {
            limite = limite + ((KeyValuePair<string, double>) elements[i]).Value;
            if (val < limite)
            {
                ritorna = ((KeyValuePair<string, double>) elements[i]).Key;
                break;
            }
        }
        return ritorna;
    }
    
	// Update is called once per frame
	void Update () {

        livello = sm.GetLevel();
        // Only levels 5 and 6 release a pill every 3 seconds; every other level uses 5.
        if (livello > 4 && livello < 7) 
        {
            intervallo = 3;
        } else {
            intervallo = 5;
        }
        if (DateTime.Now.Subtract(lastPillReleasedTime) > new TimeSpan(0, 0, intervallo)) {
            // rilascio di una pillola
            float val = UnityEngine.Random.value*100;
            // The timer resets before the draw, so a release happens at most once per interval.
            lastPillReleasedTime = DateTime.Now;
            string cosa = this.EstraiConProbabilita(val);
            if (cosa.Equals("J")) {
                Instantiate(jumpPill, this.transform.position, Quaternion.identity);
            } else if (cosa.Equals("S")) {
                Instantiate(speedPill, this.transform.position, Quaternion.identity);
            } else if (cosa.Equals("C")) {
                Instantiate(misteryPill, this.transform.position, Quaternion.identity);
            }
        }
        
        if (!isMovingLeft) {
            if (posizioneDispenser.x <= 9.5f) {
                // At 0.8 units per second, one full crossing of about 9.4 units takes roughly 12
                // seconds.
                posizioneDispenser.x += 0.8f * Time.deltaTime;
            }
            else {
                anim.SetBool("volaSX", true);  
                isMovingLeft = true;
            }
        } else {
            if (posizioneDispenser.x > 0.1f) {
                posizioneDispenser.x -= 0.8f * Time.deltaTime;
            }
            else {   
                isMovingLeft = false;
                anim.SetBool("volaSX", false);
            }
        }

        if (DateTime.Now.Subtract(bornTime) > new TimeSpan(0, 0, 30)) {
            Destroy(this.gameObject);
        }
        
        // Pills are spawned from the transform before this assignment, so they appear at the
        // previous frame's position.
        this.gameObject.transform.position = posizioneDispenser;
	}
}
