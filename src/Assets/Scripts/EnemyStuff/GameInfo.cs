/*
 * Lazily created singleton of game-wide values shared by the scripts: heavy health (starting at
 * MaxHealtHeavy, 100), frame count, elapsed time, kills, and the spawned enemies and bullets.
 */
using UnityEngine;
using System.Collections;

public class GameInfo {
	static GameInfo instance;
	public float heavyHealt;
	public int shots;
	public float timeElapse;
	/// <summary>
	/// GameManager adds one per frame; Task.PrintStats divides by it.
	/// </summary>
	public int nbInteration;
	public int enemiesKilled;
	public ArrayList enemies = new ArrayList();
	public ArrayList bullets = new ArrayList();
	public float MaxHealtHeavy = 100.0f;

	private GameInfo(){
		heavyHealt = MaxHealtHeavy;
	}
	
	public static GameInfo Instance{
		get{
			
			if(instance == null){
				
				instance = new GameInfo();
			}
			
			return instance;	
		}
	}
}
