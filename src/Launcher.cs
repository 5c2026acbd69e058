/*
 * Menu button handlers. Both start paths reset the shared ScoreManager before loading playSpace,
 * and ReStartGame also shows an ad when one is ready.
 */
using UnityEngine;

public class Launcher : MonoBehaviour
{

	// Use this for initialization
	private ScoreManager sm;

	void Start () {
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_GAME_ID");
		sm = ScoreManager.GetInstance();

	}
	
	public void ReStartGame()
	{
		sm.Reset();
		if (UnityEngine.Advertisements.Advertisement.IsReady()) {
            UnityEngine.Advertisements.Advertisement.Show();
        }
		sm.LoadLevel("playSpace");
	}

	public void StartGame()
	{		
		sm.Reset();
		sm.LoadLevel("playSpace");
	}

	public void Quit()
	{
		sm.Esci();
	}
}
