/*
 * Writes the high score from the scene's preferenceStore object into this object's UI Text once.
 */
using UnityEngine;

public class HSBehaviour : MonoBehaviour {
    private PreferenceStore preferenceStore;
    void Start() {
        preferenceStore = GameObject.Find("preferenceStore").GetComponent<PreferenceStore>();
        UnityEngine.UI.Text txt = this.GetComponent<UnityEngine.UI.Text>();
        txt.text = preferenceStore.getHiScore().ToString();
    }
}
