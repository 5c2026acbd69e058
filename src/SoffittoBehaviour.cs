/*
 * Keeps at most one pill from this ceiling at a time, spawning one after
 * IntervalloProduzionePillole seconds whenever none is held. The ceiling starts to fall under
 * physics once ScoreManager reports it is collapsing.
 */
using UnityEngine;
using System;

public class SoffittoBehaviour : MonoBehaviour
{
	public int IntervalloProduzionePillole;
	public GameObject jumpPillTemplate ;
	public GameObject speedPillTemplate;
	public GameObject crazyPillTemplate;
	
	private GameObject currentPill;
	private ScoreManager sm;
	
	private DateTime lastPillTime;
	
	// Use this for initialization
	void Start ()
	{
		lastPillTime= DateTime.Now;
        sm = ScoreManager.GetInstance();
	}

    public void ConsumaPillola()
    {
        // The timer restarts only when a pill spawns, so if the interval has already passed, a new
        // pill appears on the next frame.
        currentPill = null;
    }
    // Update is called once per frame
    void Update()
    {
        // A destroyed pill also compares equal to null in Unity, which frees the slot without
        // ConsumaPillola.
        if (currentPill == null)
        {
            if (DateTime.Now.Subtract(lastPillTime) > new TimeSpan(0, 0, IntervalloProduzionePillole))
            {

                SpawnPill();
                lastPillTime = DateTime.Now;
            }
        }

        if (sm.GetStaCrollandoSoffitto())
        {
            Rigidbody2D thisRigidBody = this.GetComponent<Rigidbody2D>();
            thisRigidBody.isKinematic = false;
        }
    }
 


    private void SpawnPill()
    {
        // One of the three pills, each with a third of the chance.
        float val = UnityEngine.Random.value * 3;
        GameObject template = jumpPillTemplate;
        if (val > 2)
        {
            template = crazyPillTemplate;
        }
        else if (val > 1)
        {
            template = speedPillTemplate;
        }
        currentPill = Instantiate(template, this.transform.position, Quaternion.identity) as GameObject;
    }

}
