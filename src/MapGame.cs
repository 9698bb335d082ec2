/*
 * Holds the current level number and loads the scene named "Level" plus that number. A number
 * above LevelCount wraps back to 1, so with 50 levels, winning level 50 leads to Level1.
 */
using UnityEngine;

public class MapGame : Singleton<MapGame> {

	[SerializeField][Tooltip("Need Correct")] int LevelCount=50;
	public BraveLin.IntSaver CurentLevel;
	[SerializeField] int LevelDebug;

	public bool Continued=false;

	public int BackClicked=0;
	void Start()
	{
		LevelDebug = CurentLevel.Value;
	}

	public void ResetToNew()
	{
		CurentLevel.Value = 1;
	}

	public void LoadLevel(bool continued)
	{
		Continued = continued;
		LevelDebug = CurentLevel.Value;
		if(CurentLevel.Value > LevelCount)
		{
			ResetToNew ();
		}
		int level=CurentLevel.Value;

		VScenesManager.LoadScene ("Level"+level);
	}

	public void Replay()
	{
		CurentLevel.Value = 1;
		LoadLevel (false);
	}

	public void ShowAdsWithBack()
	{
		BackClicked++;
	}
}
