/*
 * Shows the racing line mesh, swapping between the normal and pit meshes as the car's shouldPit
 * flag changes, and can feed speed and fuel into the material. The component stays disabled until
 * the meshes arrive. They come either from polling a source TrackMap or from ReadySteady's
 * "R_RacingLine" callback, which reads the "AutoRacingLine" object.
 */
using System.Collections;
using UnityEngine;

public class RacingLine : MonoBehaviour
{
	private void Awake()
	{
		// Disabled so LateUpdate never runs before the meshes and material are set.
		base.enabled = false;
		if (this.sourceMap)
		{
			base.StartCoroutine(this.WaitForSource());
			return;
		}
		ReadySteady.WaitForIt("R_RacingLine", new ReadySteady.WhenReady(this.GrabRacingLineMeshes));
	}

	private IEnumerator WaitForSource()
	{
		yield return new WaitUntil(() => this.sourceMap.mapMesh != null);
		this.mapMesh = this.sourceMap.mapMesh;
		this.pitMesh = this.sourceMap.pitMesh;
		this.bypassPitMesh = this.sourceMap.bypassPitMesh;
		base.enabled = true;
		// Renderer.material gives this renderer its own material instance, so the _Speed writes
		// don't reach other renderers.
		this.mainMeshMaterial = this.mainMeshFilter.GetComponent<MeshRenderer>().material;
		yield break;
	}

	private void GrabRacingLineMeshes()
	{
		TrackMap component = GameObject.Find("AutoRacingLine").GetComponent<TrackMap>();
		this.mapMesh = component.mapMesh;
		this.pitMesh = component.pitMesh;
		this.bypassPitMesh = component.bypassPitMesh;
		base.enabled = true;
		this.mainMeshMaterial = this.mainMeshFilter.GetComponent<MeshRenderer>().material;
	}

	private void LateUpdate()
	{
		// Without a source map, visibility follows the HUD canvas.
		if (this.sourceMap == null)
		{
			this.meshRenderer.enabled = this.racingContext.hudCanvas.enabled;
			if (this.bypassRenderer)
			{
				this.bypassRenderer.enabled = this.meshRenderer.enabled;
			}
		}
		if (this.racingContext.shouldPit)
		{
			if (this.bypassMeshFilter)
			{
				this.bypassMeshFilter.mesh = this.bypassPitMesh;
			}
			this.mainMeshFilter.mesh = this.pitMesh;
		}
		else
		{
			if (this.bypassMeshFilter)
			{
				// Outside the pit, the bypass mesh is cleared.
				this.bypassMeshFilter.mesh = null;
			}
			this.mainMeshFilter.mesh = this.mapMesh;
		}
		float num = this.racingContext.vehicle.control.speed / this.racingContext.vehicle.engine.estimatedTopSpeed;
		// Lerp clamps the speed ratio to 0–1: at half of top speed num2 is 0.25 and num3 is 1.5,
		// and above top speed they stay at 0 and 2.
		float num2 = Mathf.Lerp(0.5f, 0f, num);
		float num3 = Mathf.Lerp(1f, 2f, num);
		if (this.colourBySpeed)
		{
			this.mainMeshMaterial.SetVector("_Speed", new Vector4(this.racingContext.vehicle.control.speed / 255f, this.racingContext.vehicle.fuelTank.contents / 110f, num2, num3));
		}
	}

	public RacingContext racingContext;

	public TrackMap sourceMap;

	public Mesh mapMesh;

	public Mesh pitMesh;

	public Mesh bypassPitMesh;

	public MeshFilter mainMeshFilter;

	public Material mainMeshMaterial;

	public MeshFilter bypassMeshFilter;

	public MeshRenderer meshRenderer;

	public MeshRenderer bypassRenderer;

	public bool colourBySpeed;
}
