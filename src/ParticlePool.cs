/*
 * Groups child particle systems by object name at Start and replays them round-robin, and Trigger
 * detaches, places, launches via Rigidbody velocity and plays the front system of the named list,
 * ignoring unknown names.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticlePool : MonoBehaviour {
	Dictionary<string,List<ParticleSystem>> pools = new Dictionary<string,List<ParticleSystem>>();
	public static ParticlePool inst; // singleton!

	void Awake(){
		inst = this;
	}

	void Start(){
		ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem a in all){
			if(!pools.ContainsKey(a.name)){
				pools[a.name] = new List<ParticleSystem>();
			}
			pools[a.name].Add(a);
		}
	}

	public void Trigger(string fxName, Vector3 position, Quaternion orientation, Vector3 velocity){
		List<ParticleSystem> queue;
		if(pools.TryGetValue(fxName, out queue)){
			// Lists are only created with an entry, so index 0 exists; rotating front to back
			// means with three systems the fourth call reuses the first.
			ParticleSystem temp = queue[0];
			queue.RemoveAt(0);
			queue.Add(temp);

			temp.transform.SetParent(null);
			temp.transform.SetPositionAndRotation(position, orientation);
			temp.GetComponent<Rigidbody>().velocity = velocity;
			temp.Play();
		}
	}
}
