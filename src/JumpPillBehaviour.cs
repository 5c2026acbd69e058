using UnityEngine;

/// <summary>
/// Marker component for the jump pill prefab, with no behaviour of its own.
/// </summary>
public class JumpPillBehaviour : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
