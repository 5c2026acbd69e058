/*
 * Drives a crow that patrols horizontally at a fixed row, lays an egg every 10 seconds while
 * airborne and screams every 15 seconds. After level 3, half of all crows may fall to the ground.
 * There each spawns a replacement and moves 2.5 times faster. Hits go through ManageColpiRicevuti,
 * and a static list and counter of crows decide when the level advances.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CrowBehaviour : MonoBehaviour
{
	public float generazioneDiNascita = 1f;
	public GameObject particleTemplate;
	public AudioClip nextLevelTemplate;
	public AudioClip urloTemplate;
	public AudioClip lamentoTemplate;
	public AudioClip morteTemplate;
	public GameObject eggTemplate;
	public int danniCheSopporta;
	public float energia;
	private System.Collections.ArrayList elements;
	private DateTime bornTime;
	private DateTime lastEggSpawnTime;
	private int xMin;
	private int xMax = 10;
	private Vector2 crowPosition;
	private float _yCoord;
	private DateTime ultimoUrlo;
	private Animator anim;
	private bool isMovingRight = true;
	private bool isCaduco;
	private ScoreManager scoreManager;
	
	public Vector2 target;	
	public float smoothTime = 0.2f;
	private float yVelocity;
	private bool IsOnTheGround;
	
	private bool isFalling;

	public float getYCoord()
	{
		return _yCoord;		
	}
	
	
	/// <summary>
	/// Shared by every crow: holds each crow's GameObject. A killed crow is taken out; entries that
	/// Strage destroys become null.
	/// </summary>
	private static System.Collections.ArrayList corvi = new System.Collections.ArrayList();
	private static int numeroDiCorvi = 0;

	public int GetCrows()
	{
		int ritorna = 0;
		// Unity's overloaded == makes destroyed crows compare equal to null, so they are skipped
		// along with the entries Strage leaves behind.
		foreach (GameObject candidato in corvi)
		{
			if (candidato == null)
			{
				continue;
			}
			if (candidato.GetComponent<CrowBehaviour>().IsOnTheGround == false)
			{
				ritorna++;
			}
		}
		return ritorna;
	}

	private float velocitaLaterale =0.011f;
	private float limiteDestro = 9.5f;
	private float limiteSinistro = 0.5f;
	/// <summary>
	/// Walks cumulative weights: with N 50 and S 50, val 62.3 fails 62.3 &lt; 50 but passes 62.3
	/// &lt; 100, giving S. A val at or above the total returns N.
	/// </summary>
	public string EstraiConProbabilita(double val)
	{
		double limite = 0;
		string ritorna = "N";
		for (int i =0; i < elements.Count; i++)
		{
			limite = limite + ((KeyValuePair<string, double>)elements[i]).Value;
			if (val < limite)
			{
				ritorna = ((KeyValuePair<string, double>)elements[i]).Key;
				break;
			}
		}
		return ritorna;
	}
	
	public void SetIsFalling(bool p_val)
	{
		isFalling = p_val;
	}

	public void setYCoord(float y)
	{
			_yCoord = y;
			crowPosition.y = _yCoord;
			this.transform.position = new Vector2(this.transform.position.x, y);
	}
	
	public static void Strage(bool p_completa = false)
	{
		int quanti = 1;
		if (p_completa)
		{
			quanti = 0;
		}
		for (int i =0; i < corvi.Count - quanti; i++)
		{
			GameObject go = corvi[i] as GameObject;
			Destroy(go);
		}
		numeroDiCorvi = quanti;
	}
	public bool getIsOnTheGround()
	{
		return IsOnTheGround;
	}
	
	// Use this for initialization
	void Start ()
	{
		elements = new System.Collections.ArrayList();
		elements.Add(new KeyValuePair<string, double>("N", 50));
		elements.Add(new KeyValuePair<string, double>("S", 50));

		
		float val = UnityEngine.Random.value * 100;
		string cosa =  this.EstraiConProbabilita(val);
		if (cosa.Equals("S"))
		{
			isCaduco = true;
		}
		IsOnTheGround = false;
		bornTime =  DateTime.Now;
		scoreManager = ScoreManager.GetInstance(); 
		corvi.Add(this.gameObject);
		numeroDiCorvi ++;
		Debug.Log("Creazione : Ora abbiamo  " + numeroDiCorvi);
		
		anim = this.gameObject.GetComponent<Animator>();
		AudioSource.PlayClipAtPoint(urloTemplate, this.transform.position);
		
		ultimoUrlo = DateTime.Now;
		crowPosition.x = this.transform.position.x;
		anim.SetTrigger("IsMovingRight");
		
		lastEggSpawnTime = DateTime.Now;
		// Covers crows whose row was never set through setYCoord before Start.
		if ( _yCoord == 0)
		{
			_yCoord = 4;
		}

	}


	
	/// <summary>
	/// A hit that leaves damage above zero scores 750, and the fatal hit scores 1500. With
	/// danniCheSopporta 3, a crow is worth 750 + 750 + 1500 = 3000.
	/// </summary>
	public void ManageColpiRicevuti()
	{
		danniCheSopporta--;
		
		if (danniCheSopporta <= 0)
		{
			AudioSource.PlayClipAtPoint(morteTemplate, this.transform.position);
			numeroDiCorvi--;
			corvi.Remove(this.gameObject);
			Debug.Log("morte di un corvo : Ora abbiamo  " + numeroDiCorvi);
			// aggiunge punteggio
			scoreManager.AddPoints(1500);
			// Sparisce con una figura pixellata
			Instantiate(particleTemplate, this.transform.position, Quaternion.identity);
			Destroy(this.gameObject);
		} 
		else 
		{
			AudioSource.PlayClipAtPoint(lamentoTemplate, this.transform.position);
			scoreManager.AddPoints( 750);
		}
		
		
		
		// When the last crow dies, the level goes up, three crazyFlyer objects are spawned and one
		// new crow is added.
		if (numeroDiCorvi <= 0)
		{
			scoreManager.NextLevel();
			AudioSource.PlayClipAtPoint(nextLevelTemplate, this.transform.position); 
			SpawnCraziest();
			Belnenex.EggScript.SpawnCrow();
		}
	}
	
	public void ManageEggs()
	{
		if ( !IsOnTheGround)
		{
			int secondsToSpawn = 10;
			// lastEggSpawnTime starts in Start, so the first egg comes 10 seconds after birth, and
			// crows on the ground never lay.
			if (DateTime.Now.Subtract(lastEggSpawnTime) > new TimeSpan(0, 0, secondsToSpawn))
			{
				// spawn di un uovo
				SpawnEgg();
			}
		}
	}

    
	private void SpawnEgg()
	{
		Instantiate(eggTemplate, this.transform.position, Quaternion.identity);
		lastEggSpawnTime = DateTime.Now;
	}	
	
	public void SpawnCraziest()
	{

			Instantiate(Resources.Load("crazyFlyer"  ,typeof(GameObject)),new Vector2(1, 2), Quaternion.identity);
			Instantiate(Resources.Load("crazyFlyer"  ,typeof(GameObject)), new Vector2(4, 3), Quaternion.identity);
			Instantiate(Resources.Load("crazyFlyer"  ,typeof(GameObject)), new Vector2(9, 3), Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (scoreManager.getIsInPause())
		{
			return;
		}

		if (scoreManager.GetLevel() > 3 && isCaduco && !isFalling && !IsOnTheGround)
		{
			if (DateTime.Now.Subtract(bornTime) > new TimeSpan(0, 0, 10))
			{
				// The chance is about one in four per frame, so an eligible crow falls within a
				// few frames once it is 10 seconds old.
				float val = UnityEngine.Random.value * 4;
				if (val > 3)
				{
					isFalling = true;
				}
			}
		}
	
		if (isFalling)
		{
			// SmoothDamp only approaches 0.05, so landing is tested against the higher 0.091
			// instead of the target itself.
			float newPosition = Mathf.SmoothDamp(this.transform.position.y, 0.05f, ref yVelocity, smoothTime);
			this.transform.position = new Vector2(this.transform.position.x, newPosition);
			if (this.transform.position.y <= 0.091)
			{
				isFalling = false;
				isMovingRight = true;
				
				crowPosition = this.transform.position;
				_yCoord = crowPosition.y;
				anim.SetBool("IsOnTheGround", true);
				IsOnTheGround = true;
				// The landed crow stays in corvi but no longer counts in GetCrows, and the new
				// crow restores the airborne number.
				Belnenex.EggScript.SpawnCrow();
			
				// The speed is per frame: 0.011 becomes 0.0275 units per frame on the ground.
				velocitaLaterale = velocitaLaterale *2.5f;
			}
			return;
		}
		if (DateTime.Now.Subtract(ultimoUrlo) > new TimeSpan(0, 0, 15))
		{
			ultimoUrlo = DateTime.Now;
			AudioSource.PlayClipAtPoint(urloTemplate, this.transform.position);

		}
		
		ManageEggs();		
		if (isMovingRight)
		{
			// The test comes before the step, so x can pass 9.5 by up to one step before the crow
			// turns.
			if (crowPosition.x <= limiteDestro)
			{
				crowPosition.x += velocitaLaterale;			
			}
			else 
			{
				isMovingRight = false;
				anim.ResetTrigger("IsMovingRight");
			}
		} 
		
		
		// On the turning frame isMovingRight is already false, so the first left step happens in
		// the same Update.
		if ( !isMovingRight && crowPosition.x > limiteSinistro)
		{
			crowPosition.x -= velocitaLaterale;
		}
		else 
		{
			isMovingRight = true;
			anim.SetTrigger("IsMovingRight");
		}
		
		crowPosition.y =_yCoord;
		
		
		this.transform.position = crowPosition;
	}
}
