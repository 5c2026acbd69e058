using UnityEngine;

/// <summary>
/// Marker component for the crazy pill prefab, with no behaviour of its own.
/// </summary>
public class CrazyPillBehaviour : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
