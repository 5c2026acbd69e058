/*
 * Shows a grenade that plays a siren, shrinks to a fixed small scale and destroys itself 8 seconds
 * after becoming visible. MostraGranata creates one from the Granata resource at a fixed spot.
 */
using UnityEngine;
using System;

public class GranataBehaviour : MonoBehaviour {
    private DateTime bornTime;
    private bool isVisible;
    private bool IsColpita;
    public AudioClip SirenaSound;
	// Use this for initialization
	void Start () {
        SetVisible(true);
	}

    public void SetVisible(bool visible)
    {
        AudioSource.PlayClipAtPoint(SirenaSound, this.transform.position); 
        this.transform.localScale = new Vector3(0.015f, 0.015f, 1);
        Debug.Log("Chiamata set visible");
        isVisible = visible;
        // A deactivated object gets no Update calls, so a hidden grenade also stops its 8-second
        // timer.
        this.gameObject.SetActive(visible);
        if (isVisible)
        {
            bornTime = DateTime.Now;
        }
    }
    

    public static void MostraGranata() {
        Instantiate(Resources.Load("Granata"  ,typeof(GameObject)),new Vector2(3.4f, 4.2f), Quaternion.identity);
    }
     
    
	
	// Update is called once per frame
	void Update () {
        if (isVisible)
        {
            if (DateTime.Now.Subtract(bornTime) > new TimeSpan(0, 0, 8))
            {

                Destroy(this.gameObject);
            }
      
        } 
	}
}
