using UnityEngine;
using Belnenex;

/// <summary>
/// Keeps score, lives, level and the pause and ceiling-collapse flags, stores the last and the high
/// score, and tells the listener of each change.
/// </summary>
public class ScoreManager
{
	private static ScoreManager instance;

	/// <summary>
	/// Told with code 0 for everything, 1 lives, 2 level and 3 score.
	/// </summary>
	public ValoreAggiornato listener;

	private int score;
	private int lifes = 3;
	private int level = 1;
	private bool isInPause;
	private bool staCrollandoSoffitto;

	public static ScoreManager GetInstance()
	{
		if (instance == null)
		{
			instance = new ScoreManager();
		}
		return instance;
	}

	public int GetScore()
	{
		return score;
	}

	public int GetLifes()
	{
		return lifes;
	}

	public int GetLevel()
	{
		return level;
	}

	public bool getIsInPause()
	{
		return isInPause;
	}

	public void SetIsInPause(bool p_val)
	{
		isInPause = p_val;
	}

	public bool GetStaCrollandoSoffitto()
	{
		return staCrollandoSoffitto;
	}

	public void SetStaCrollandoSoffitto(bool p_val)
	{
		staCrollandoSoffitto = p_val;
	}

	public void AddPoints(int punti)
	{
		score += punti;
		PlayerPrefs.SetInt(PreferenceStore.LastScoreKey, score);
		if (score > PlayerPrefs.GetInt(PreferenceStore.HiScoreKey))
		{
			PlayerPrefs.SetInt(PreferenceStore.HiScoreKey, score);
		}
		Avvisa(3, score.ToString());
	}

	public void NextLevel()
	{
		level++;
		Avvisa(2, level.ToString());
	}

	public void Reset()
	{
		score = 0;
		lifes = 3;
		level = 1;
		isInPause = false;
		staCrollandoSoffitto = false;
		Avvisa(0, string.Empty);
	}

	public void LoadLevel(string nomeLivello)
	{
		Application.LoadLevel(nomeLivello);
	}

	public void Esci()
	{
		Application.Quit();
	}

	private void Avvisa(int cosa, string valore)
	{
		if (listener != null)
		{
			listener(cosa, valore);
		}
	}
}
