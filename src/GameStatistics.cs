/*
 * Keeps one lazily created state object shared by the level's scripts; DestroyInstance drops it so
 * the next GetInstance call starts with every field reset.
 */
using UnityEngine;

public class GameStatistics
{
	public static GameStatistics instance;
	public bool resetCams;
	public int gameState;
	public int level;
	public int numberOfTargets;
	public int numberOfTargetsDestroyed;
	
	private GameStatistics()
	{
	
	}
	
	public static GameStatistics GetInstance(string name)
	{
		if (instance == null)
		{
			instance = new GameStatistics();
		}
		return instance;
	}
	
	public static void DestroyInstance()
	{
		instance = null;
	}
}
