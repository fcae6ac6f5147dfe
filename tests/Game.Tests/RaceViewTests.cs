using System;
using UnityEngine;
using Xunit;

// Job: the race's views. The track map draws the circuit and its pit lane to the map's scale,
// trackside marks nudge a car's progress, objects follow the car, cameras take the view in turn.
public class RaceViewTests : GameFixture
{
	[Fact]
	public void TheMapFitsTheCircuitAndNudgesAndFollowersTrackTheCar()
	{
		StartGame();
		RaceScene.Build();
		TrackMap map = UnityEngine.Object.FindObjectOfType<TrackMap>();
		Transform follower = new GameObject("Follower").AddComponent<TrackTransform>().transform;
		follower.GetComponent<TrackTransform>().target = RaceScene.Player.transform;
		RaceScene.Start();
		Vehicle player = RaceScene.Player;

		// The map is a ribbon of two vertices a grain (and a pair closing the loop), scaled so that
		// the circuit's longest span (its diameter) is the map's size, and turned along it.
		int grains = Waypoint.track.points.Length;
		Assert.Equal(grains * 2 + 2, map.mapMesh.vertices.Length);
		Assert.InRange(1f / map.invscale, 2f * RaceScene.Radius - 2f, 2f * RaceScene.Radius + 1f);
		Assert.Equal(map.invscale, Environment.inst.invTrackScale);
		foreach (Vector3 v in map.mapMesh.vertices)
			Assert.InRange(v.magnitude, 0f, 1.2f);
		Assert.Equal(map.mapMesh.vertices[0], map.mapMesh.vertices[grains * 2]);
		// The pit lane's ribbon is built too, and the racing line is told it may draw.
		Assert.NotNull(map.pitMesh);
		Assert.True(ReadySteady.Check("R_RacingLine"));

		// A follower stands where the car is after the frame's moves.
		RaceScene.Drive(0.5f, (player, 60f));
		Assert.Equal(player.transform.position, follower.position);
		Assert.Equal(player.transform.rotation, follower.rotation);

		// A nudge mark moves the car's progress up to its mark, never back, and on later laps too.
		NudgeTrackPosition nudge = new GameObject("Nudge").AddComponent<NudgeTrackPosition>();
		nudge.nudgeTo = 100f;
		TrackDistanceCounter counter = player.trackCounter;
		// The mark is moved on by whole laps to within 512 grains of the car: a circuit of a
		// thousand grains shows it on the next lap.
		Environment.inst.trackLength = 1000;
		foreach ((float at, float after) in new[] { (50f, 100f), (150f, 150f), (1020f, 1100f) })
		{
			counter.racePosition.y = at;
			nudge.SendMessage("OnTriggerEnter", player.carCollider);
			Assert.Equal(after, counter.racePosition.y);
		}
		// What is not a car is let by.
		nudge.SendMessage("OnTriggerEnter", RaceScene.Surface);
	}
}
