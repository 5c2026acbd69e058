/*
 * Shows score, lives and level in three named UI Texts. Mostra is registered as ScoreManager's
 * listener, replacing any earlier one. On level 1 Start resets the manager; otherwise it refreshes
 * all three fields.
 */
using UnityEngine;
using Belnenex;
using UnityEngine.UI;

public class puntiScript : MonoBehaviour
{
	private Text txtScore;
	private Text txtLifes;
	private Text txtLevel;
	
	private ScoreManager sm;
	
	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{	
		sm = ScoreManager.GetInstance();
		sm.listener =  new ValoreAggiornato(Mostra);
		
		txtScore = GameObject.Find("Score").GetComponent<Text>();
		txtLifes = GameObject.Find("lifesLeft").GetComponent<Text>();
		txtLevel = GameObject.Find("txtLevel").GetComponent<Text>();			

		if (sm.GetLevel() == 1)
		{
			sm.Reset();
		} else {
			Mostra(0, string.Empty);
		}		
		
	}


	void Update()
	{
	}

	/// <summary>
	/// Separate ifs rather than else-if; any code outside 0 to 3 refreshes nothing.
	/// </summary>
	void Mostra(int cosa, string valore)
	{
		if (cosa ==0)
		{
			ShowLevel();
			ShowScore();
			ShowLifes();		
		}
		if (cosa ==1)
		{
			ShowLifes();
		}
		if (cosa == 2)
		{
			ShowLevel();
		}
		if ( cosa == 3)
		{
			ShowScore();
		}
		
	}
	
	public void ShowScore()
	{
		Debug.Log("Score:" + sm.GetScore());
		txtScore.text = sm.GetScore().ToString();
	}
	
	public void ShowLifes()
	{
		txtLifes.text = sm.GetLifes().ToString();
	}
	
	public void ShowLevel()
	{
		if (txtLevel == null)
		{
			// The level text can be refreshed before Start has found it, so it is looked up here
			// when still missing.
			txtLevel = GameObject.Find("txtLevel").GetComponent<Text>();	
		}
		
		txtLevel.text = "L:" + sm.GetLevel().ToString();

	}
}
