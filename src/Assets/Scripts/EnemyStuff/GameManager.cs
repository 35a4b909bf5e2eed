/*
 * Spawns the enemies, shows the heavy's health on screen, and advances the per-frame counters in
 * GameInfo.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{

	public GameObject ballPrefab;
	public GameObject enemyPrefab;
	public GameObject bulletPrefab;
	public GameObject wallPrefab;
	
	private ArrayList balls = new ArrayList ();

	// Use this for initialization
	void Start ()
	{
		// Spawns a 4×4 grid of 16 enemies at x = 8, 10, 12, 14 and z = −6.5, −2.5, 1.5, 5.5, at
		// height 1.2.
		for (int i = 0; i < 4; ++i)
			for (int j = 0; j < 4; ++j) {
			AddEnemy (new Vector3 (2*i + 8, 1.2f, 4*j - 6.5f)); 
			}
	}
	
	void OnGUI()
	{
		// Shows the heavy's current health in a box in the top-left corner.
		GUI.Box (new Rect (0,0,100,20), GameInfo.Instance.heavyHealt.ToString());
		
	}

	// Update is called once per frame
	
	void Update ()
	{
		// Frame count that Task.PrintStats uses for its ratios.
		GameInfo.Instance.nbInteration ++;
		GameInfo.Instance.timeElapse += Time.deltaTime;
	}
	
	private void AddSphere (Vector3 position)
	{
		GameObject sphere = (GameObject)Instantiate (ballPrefab, position, Quaternion.identity);
		balls.Add (sphere);
	}
	
	private void AddEnemy (Vector3 position)
	{
		GameObject enemy = (GameObject)Instantiate (enemyPrefab, position, Quaternion.identity);
		GameInfo.Instance.enemies.Add (enemy);
	}
	
	public void AddBullet (Vector3 position, Vector3 destination)
	{
		GameObject bullet = (GameObject)Instantiate (bulletPrefab, position, Quaternion.identity);
		GameInfo.Instance.bullets.Add (bullet);
	}
	
}
