/*
 * Writes the last score from the scene's preferenceStore object into this object's UI Text once
 * when it starts.
 */
using UnityEngine;

public class ysBehaviour : MonoBehaviour
{
    private PreferenceStore preferenceStore;
    // Use this for initialization
    void Start ()
    {
        preferenceStore = GameObject.Find("preferenceStore").GetComponent<PreferenceStore>();
        UnityEngine.UI.Text txt = this.GetComponent<UnityEngine.UI.Text>();
        txt.text = preferenceStore.getLastScore().ToString();
    }
	
  
}
