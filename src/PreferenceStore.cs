using UnityEngine;

/// <summary>
/// Scene object "preferenceStore": reads the high score and the last score that ScoreManager stores.
/// </summary>
public class PreferenceStore : MonoBehaviour
{
	public const string HiScoreKey = "hiScore";
	public const string LastScoreKey = "lastScore";

	public int getHiScore()
	{
		return PlayerPrefs.GetInt(HiScoreKey);
	}

	public int getLastScore()
	{
		return PlayerPrefs.GetInt(LastScoreKey);
	}
}
