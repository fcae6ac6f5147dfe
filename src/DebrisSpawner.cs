using UnityEngine;

/// <summary>
/// Flying car shards. Callers fill the static spawn fields, then call EmitShard for a single shard
/// or set impact, which the next physics step turns into a burst of impact * shardsPerImpact.
/// Shards are the spawner's Rigidbody children, reused round-robin and put on the Debris layer;
/// each takes the material of carIndex1 or carIndex2 at random.
/// </summary>
public class DebrisSpawner : MonoBehaviour
{
	public static Vector3 spawnPoint;
	public static Vector3 spawnNormal;
	public static Vector3 velocity;
	public static float impact;
	public static int carIndex1;
	public static int carIndex2;
	// No layer until a spawner wakes, so no collision is mistaken for debris.
	public static int debrisLayer = -1;

	static DebrisSpawner inst;

	public float shardsPerImpact = 0.5f;
	public float scatter = 3f;
	public Material[] carMaterials;

	Rigidbody[] shards;
	int next;

	void Awake()
	{
		inst = this;
		debrisLayer = LayerMask.NameToLayer("Debris");
		shards = GetComponentsInChildren<Rigidbody>(true);
		foreach (Rigidbody shard in shards)
		{
			shard.gameObject.layer = debrisLayer;
			shard.gameObject.SetActive(false);
		}
	}

	void FixedUpdate()
	{
		int count = (int)(impact * shardsPerImpact);
		impact = 0f;
		for (int i = 0; i < count; i++)
		{
			Emit();
		}
	}

	public static void EmitShard()
	{
		if (inst)
		{
			inst.Emit();
		}
	}

	void Emit()
	{
		if (shards.Length == 0)
		{
			return;
		}
		Rigidbody shard = shards[next];
		next = (next + 1) % shards.Length;

		shard.gameObject.SetActive(true);
		shard.transform.SetPositionAndRotation(spawnPoint + spawnNormal * 0.1f, Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)));
		// Thrown off the contact normal with a random spread, on top of the car's own velocity.
		Vector3 spread = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		shard.velocity = velocity + (spawnNormal + spread) * scatter;
		shard.GetComponent<Renderer>().sharedMaterial = carMaterials[Random.Range(0, 2) == 0 ? carIndex1 : carIndex2];
	}
}
