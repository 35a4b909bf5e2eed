/*
 * Lazily created singleton shared by the heavy and its tasks. The heavy's trigger callbacks fill
 * EnemyShootable, and the HeavyTask leaf tasks read it and act through heavyBehaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeavyInfo {
	static HeavyInfo instance;
	public List<GameObject> EnemyShootable = new List<GameObject>();

	public HeavyBehaviour heavyBehaviour;

	private HeavyInfo(){
	}
	
	public static HeavyInfo Instance{
		get{
			
			if(instance == null){
				
				instance = new HeavyInfo();
			}
			
			return instance;	
		}
	}
}
