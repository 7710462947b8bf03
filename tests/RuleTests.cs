using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, grouped by the scripts that hold them.</summary>
public class RuleTests
{
	[Fact]
	public void MoversAreIdleShownTilesOneStepFromTheGapElseBreakObject()
	{
		Scenes.Build("restless");
		cube_FamilyManager_Rev3 cubes = GameObject.Find("cubeFamily_Parent_autoGen").GetComponent<cube_FamilyManager_Rev3>();
		// The grid and its gaps, with no slide started yet.
		cubes.Main();
		List<Transform> shown = cubes.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
		foreach (Vector3 gap in GameObject.Find("holderOfEmpties").GetComponent<emptyHolder>().empties_CheckedOut)
		{
			// Each pick takes a tile out, until no idle neighbour is left and breakObject comes instead.
			List<Transform> picked = new List<Transform>();
			for (Transform mover = cubes.PickMoverCube(gap); mover.name != "breakObject" && picked.Count <= 6; mover = cubes.PickMoverCube(gap))
				picked.Add(mover);
			List<Transform> neighbours = shown.Where(t => OneStep(t.localPosition, gap)).ToList();
			Assert.Equal(neighbours.Count, picked.Count);
			Assert.Equal(neighbours.Count, picked.Distinct().Count());
			Assert.All(picked, mover => Assert.Contains(mover, neighbours));

			// A tile out can't be checked out again; checked in, the next gap's picks may take it.
			Assert.All(picked, mover => Assert.False((bool)cubes.CheckOutMover(mover)[0]));
			Assert.All(picked, mover => Assert.True((bool)cubes.CheckInMover(mover)[0]));
		}
	}

	[Fact]
	public void InformersPassMessagesOnOnlyAtTheRefresh()
	{
		Scenes.Build("rings");
		// Refreshes come at the sixth fixed step, then every resetLimit (5) steps.
		Player.Play(6);
		lightRotator rig = GameObject.Find("lightRotator").GetComponent<lightRotator>();
		Player.Send("setLightsRotateSpeed", "30");
		Player.Play(4);
		Assert.Equal(15, rig.rotateSpeed);
		Player.Play(1);
		Assert.Equal(30, rig.rotateSpeed);

		Scenes.Build("restless");
		Player.Play(6);
		cube_FamilyManager_Rev3 cubes = GameObject.Find("cubeFamily_Parent_autoGen").GetComponent<cube_FamilyManager_Rev3>();
		Player.Send("setCubeMoveSpeed", "2");
		Player.Play(4);
		Assert.Equal(0.4f, cubes.cubeSpeed);
		Player.Play(1);
		Assert.Equal(2, cubes.cubeSpeed);
	}

	[Fact]
	public void ShapeChangesLeaveHiddenTilesAndUnknownShapesAlone()
	{
		Scenes.Build("restless");
		Player.Play(6);
		Renderer[] tiles = GameObject.Find("cubeFamily_Parent_autoGen").transform.Cast<Transform>().Select(t => t.renderer).ToArray();
		Material[] before = tiles.Select(tile => tile.sharedMaterial).ToArray();

		Player.Send("updateShapeType", "triangle");
		Player.Play(5);
		Assert.Equal(before, tiles.Select(tile => tile.sharedMaterial));

		Player.Send("updateShapeType", "square_soft");
		Player.Play(5);
		for (int i = 0; i < tiles.Length; i++)
			if (tiles[i].gameObject.activeSelf)
				Assert.Equal("square_soft (Instance)", tiles[i].sharedMaterial.name);
			else
				Assert.Same(before[i], tiles[i].sharedMaterial);
	}

	[Fact]
	public void EachTrackPieceHasOneSuccessorHoweverLongItLives()
	{
		Scenes.Build("track");
		Transform world = GameObject.Find("worldNull").transform;
		straight_00 first = world.Find("straight_00").gameObject.GetComponent<straight_00>();
		first.lifeTimer = 100;
		foreach (Transform prefab in first.availableNext)
			((dynamic)prefab.GetComponentsInChildren(typeof(MonoBehaviour))[0]).lifeTimer = 100;
		Player.Play(300);

		// A chain of one piece a spawnNextTimer (1 s) and a frame, from the first.
		Assert.Equal(6, world.Cast<Transform>().Count());
	}

	/// <summary>One cubeSize apart along exactly one axis.</summary>
	static bool OneStep(Vector3 a, Vector3 b)
	{
		float[] apart = { a.x - b.x, a.y - b.y, a.z - b.z };
		return apart.Count(d => d == 0) == 2 && apart.Count(d => d == 1 || d == -1) == 1;
	}
}
