/*
 * Draws rain as one shared mesh of droplets that a material moves around the camera. It plays the
 * ambient rain sound and places pooled splash objects where random downward rays hit the track.
 * Start builds the mesh and the splash pool. FixedUpdate places splashes near the racing context's
 * vehicle and picks up the active camera. LateUpdate does nothing until that camera is set. It
 * then moves the rain volume and steps the visible drop fraction toward the environment's rain
 * rate, one grain per fall loop. Update feeds that fraction into the sound's volume.
 */
using UnityEngine;

public class RainMaker : MonoBehaviour
{
	public RacingContext racingContext;
	public Camera referenceCamera;
	public float dropStretch = 1.0f;
	public float dropSize = 0.1f;
	public float loopLength = 20f;
	public int dropletCount;
	public Vector3 bounds;
	public Vector3 velocity;
	public float renderProportion;
	public int changeRenderProp = 0;
	Ray rainRay = new Ray(Vector3.zero, Vector3.down);
	Material mat;

	[SerializeReference]
	public NoiseHandle rainSFX;
	public GameObject splashTemplate;
	int nextSplash = 10;
	public int splashCount;
	public int burstCount;
	GameObject[] splashes;
	int trackMask;
	float sfxVolume;
	private static Mesh mesh;
	private static Vector3[] verts = new Vector3[0];
	private static int[] indices = new int[0];
	private static Color32[] cols = new Color32[0];
	private MeshRenderer renderer;

	void Awake()
	{
		renderer = GetComponent<MeshRenderer>();
		transform.rotation = Quaternion.identity;
		renderProportion = -1f;
		// Only instances without a context or for player index 0 create the sound; the other uses
		// check rainSFX for null.
		if (racingContext == null || racingContext.playerIndex == 0)
		{
			rainSFX = NoiseHandle.Obtain(gameObject, "AmbientRain").Volume(0f).Play();
		}
	}

	void OnDisable()
	{
		if (rainSFX != null) rainSFX.Decay(0.5f);
	}

	// Use this for initialization
	void Start()
	{
		// Number of loopLength steps in the column height; e.g. bounds.y 100 and loopLength 20
		// give 5 grains, so the visible proportion moves in 0.2 steps.
		granularity = (int)(bounds.y / loopLength);
		trackMask = LayerMask.GetMask("Track");
		// remSplash starts at 0, two slots after this index, so a splash placed at one step is
		// parked splashCount-2 fixed steps later.
		nextSplash = splashCount - 2;
		splashes = new GameObject[splashCount];
		for (int i = 0; i < splashes.Length; i++)
		{
			splashes[i] = Instantiate<GameObject>(splashTemplate);
			splashes[i].layer = gameObject.layer;
		}

		mat = GetComponent<MeshRenderer>().material;

		// The mesh and its arrays are static: the first instance builds them and later instances
		// reuse them whatever their own dropletCount or bounds.
		if (mesh == null)
		{
			mesh = new Mesh();

			if (verts.Length < dropletCount * 4)
			{

				verts = new Vector3[dropletCount * 4];
				indices = new int[dropletCount * 12];
				cols = new Color32[dropletCount * 4];
				int i;
				int index = 0;
				int iind = 0;
				for (i = 0; i < dropletCount; i++)
				{
					// Each droplet is four vertices joined by four triangles (12 indices) into a
					// tetrahedron.
					indices[iind + 0] = index + 0;
					indices[iind + 1] = index + 1;
					indices[iind + 2] = index + 2;
					indices[iind + 3] = index + 0;
					indices[iind + 4] = index + 2;
					indices[iind + 5] = index + 3;
					indices[iind + 6] = index + 0;
					indices[iind + 7] = index + 3;
					indices[iind + 8] = index + 1;
					indices[iind + 9] = index + 1;
					indices[iind + 10] = index + 3;
					indices[iind + 11] = index + 2;
					iind += 12;
					// All four vertices share one point with random x and z, and heights are
					// spaced evenly by index through bounds.y.
					Vector3 start = new Vector3(Random.Range(0f, bounds.x), bounds.y * i / dropletCount, Random.Range(0f, bounds.z));
					verts[index] = start;
					verts[index + 1] = start;
					verts[index + 2] = start;
					verts[index + 3] = start;
					// Alpha holds the droplet's index fraction; e.g. 100 drops, i 50 gives 1+127 =
					// 128.
					byte c = (byte) (1 + i*255 / dropletCount);
					// Vertex 0 gets a fixed colour; vertices 1 to 3 get green/blue pairs 120
					// degrees apart on a circle of radius 100 around 128, from a random start
					// angle.
					float ang = Random.Range(0, Mathf.PI * (2f / 3f));
					cols[index + 0] = new Color32(0, 128, 128, c);
					cols[index + 1] = new Color32(255, (byte) (128 + 100 * Mathf.Cos(ang)), (byte) (128 + 100 * Mathf.Sin(ang)), c);
					ang += Mathf.PI * (2f / 3f);
					cols[index + 2] = new Color32(255, (byte) (128 + 100 * Mathf.Cos(ang)), (byte) (128 + 100 * Mathf.Sin(ang)), c);
					ang += Mathf.PI * (2f / 3f);
					cols[index + 3] = new Color32(255, (byte) (128 + 100 * Mathf.Cos(ang)), (byte) (128 + 100 * Mathf.Sin(ang)), c);
					index += 4;
				}
			}
			
			mesh.vertices = verts;
			mesh.colors32 = cols;
			mesh.SetIndices(indices, MeshTopology.Triangles, 0);
			// Huge bounds keep the mesh from being frustum culled wherever the object moves.
			mesh.bounds = new Bounds(Vector3.zero, Vector3.one * 10000000f);
			mesh.name = "RainMesh";
		}
		

		GetComponent<MeshFilter>().sharedMesh = mesh;
	}


	void FixedUpdate()
	{
		if (racingContext)
		{
			// The ray starts 20 above the vehicle within 40 either way horizontally and reaches 40
			// down.
			rainRay.origin = racingContext.vehicle.transform.position + Vector3.up * 20f + Vector3.forward * Random.Range(-40f, 40f) + Vector3.right * Random.Range(-40f, 40f);
			// A splash is placed only with probability renderProportion, so light rain gives fewer
			// splashes; the index still advances on a miss.
			if (Physics.Raycast(rainRay, out rch, 40f, trackMask) && Random.Range(0f, 1f) < renderProportion)
			{
				splashes[nextSplash].transform.position = rch.point;
				splashes[nextSplash].transform.forward = racingContext.activeCam.transform.forward;
			}
			// Parks the oldest pooled splash far out of view instead of destroying it.
			splashes[remSplash].transform.position = new Vector3(10000f, 10000f, 10000f);
			nextSplash = (nextSplash + 1) % splashes.Length;
			remSplash = (remSplash + 1) % splashes.Length;
			referenceCamera = racingContext.activeCam;
		}
	}

	private RaycastHit rch;
	int remSplash;
	Vector3 oldCent = Vector3.zero;
	
	void Update()
	{
		if (rainSFX != null)
		{
			rainSFX.Volume(renderProportion);
		}
	}

	private int granularity;
	private int oldLoop;
	private float targetRenderProp;
	private Vector3 pos;
	private int targetGrain;
	private int currentGrain;
	public float rainPropSqr;

	void LateUpdate()
	{
		if (Environment.inst)
			rainPropSqr = Environment.inst.rainRate * Environment.inst.rainRate;
		if (referenceCamera)
		{
			renderer.enabled = referenceCamera.isActiveAndEnabled;
			
			targetGrain = (int) (rainPropSqr * granularity);
			
			// renderProportion is -1 from Awake until the first camera frame, so that frame jumps
			// straight to the target instead of stepping.
			if (renderProportion < 0f)
			{
				currentGrain = targetGrain;
				// E.g. rainRate 0.5 and 5 grains: rainPropSqr 0.25 gives grain 1 and proportion
				// 1*20/100 = 0.2.
				renderProportion = targetRenderProp = Mathf.Clamp01(currentGrain * (loopLength / bounds.y));
			}

			// The centre sits 30 ahead of the camera at camera height.
			Vector3 centre = referenceCamera.transform.position + referenceCamera.transform.forward * 30f;
			centre.y = referenceCamera.transform.position.y;
			mat.SetVector("_Centre", centre);

			if (Time.deltaTime > 0f)
			{
				// Horizontal velocity is 80% of the centre's motion, in the opposite direction;
				// velocity.y keeps its inspector value.
				velocity.x = (oldCent.x - centre.x) * 0.8f / Time.deltaTime;
				velocity.z = (oldCent.z - centre.z) * 0.8f / Time.deltaTime;
			}
			else
			{
				velocity.x = 0f;
				velocity.z = 0f;
			}

			oldCent = centre;
		}
		else return;
		
		// pos accumulates without bound and is wrapped into the box by %, which keeps the sign of
		// pos.
		pos += velocity * Time.deltaTime;

		Vector3 render;
		render.x = pos.x % bounds.x;
		render.y = -(pos.y % bounds.y);
		render.z = pos.z % bounds.z;
		transform.position = render;

		// loop counts whole loopLength distances along pos.y. Each change commits the pending
		// proportion and moves currentGrain one step toward the target.
		float ratio = pos.y / loopLength;
		int loop = (int)ratio;
		if (loop != oldLoop)
		{
			oldLoop = loop;
			renderProportion = targetRenderProp;
			if (currentGrain > targetGrain) currentGrain--;
			if (currentGrain < targetGrain) currentGrain++;
			targetRenderProp = Mathf.Clamp01(currentGrain * (loopLength / bounds.y));
		}

		if (renderProportion < 0f)
			renderProportion = targetRenderProp;

		Vector4 veloSize = velocity * dropStretch;
		veloSize.y = -veloSize.y;
		// Blends toward the next proportion by the fraction of the current loop; e.g. ratio 3.25
		// gives 25% of the way.
		veloSize.w = Mathf.Lerp(renderProportion, targetRenderProp, ratio - loop);
		mat.SetVector("_Velocity", veloSize);

		// Two directions perpendicular to the velocity, scaled by dropSize; if velocity is
		// parallel to Vector3.right the crosses are zero and normalising leaves them zero.
		Vector3 perpX = Vector3.Cross(velocity, Vector3.right);
		Vector3 perpY = Vector3.Cross(velocity, perpX);
		perpX.Normalize();
		perpY.Normalize();
		mat.SetVector("_PerpX", perpX * dropSize);
		mat.SetVector("_PerpY", perpY * dropSize);
	}
}
