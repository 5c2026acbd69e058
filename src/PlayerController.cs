using UnityEngine;

/// <summary>
/// The player, "4Taja": tells whether it is coming down and gets its energy back.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public float energiaMassima = 100;
	public float energia = 100;

	public bool getStaScendendo()
	{
		return GetComponent<Rigidbody2D>().velocity.y < 0;
	}

	public void RestituisciEnergia()
	{
		energia = energiaMassima;
	}
}
