using UnityEngine;

/// <summary>
/// Marker component for the speed pill prefab, with no behaviour of its own.
/// </summary>
public class SpeedPillBehaviour : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
