/*
 * Builds each named scene in code: Build clears the player's scene, then runs that scene's builder
 * from All. Each builder makes GameObjects, adds components and fills their inspector fields,
 * linking objects by reference. Nothing wakes or starts until Player.Play runs the first frame.
 * Player.Prefab objects stay out of the scene, so their scripts run only in copies made by
 * Instantiate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes as their scene files would hold them: the objects, their names and their inspector values. The
/// start and the tests build them here.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Keys are the names Build accepts; an unknown name makes the lookup throw
	/// KeyNotFoundException.
	/// </summary>
	public static readonly Dictionary<string, Action> All = new Dictionary<string, Action> {
		{ "restless", Restless },
		{ "rings", Rings },
		{ "pulse", Pulse },
		{ "road", Road },
		{ "track", Track },
	};

	/// <summary>Empties the player's scene and builds this one; nothing has woken yet.</summary>
	public static void Build(string scene)
	{
		// Clearing first drops the previous scene's objects, coroutines and keys, and sets frame,
		// and so Time.time, back to 0.
		Player.NewScene();
		All[scene]();
	}

	static void Restless()
	{
		GameObject manager = new GameObject("cubeFamily_Parent_autoGen");
		cube_FamilyManager_Rev3 cubes = manager.AddComponent<cube_FamilyManager_Rev3>();
		GameObject holder = new GameObject("holderOfEmpties");
		holder.AddComponent<emptyHolder>();
		// Made with new GameObject, not Player.Prefab, so the tile is a live scene object that
		// GameObject.Find can return.
		GameObject tile = Drawn("restlessCube_prefab", new Material(Shader.Find("Diffuse")) { name = "tile", color = new Color(0.1f, 0.8f, 0, 1) });
		Drawn("breakObject", Blank("breakObject")).transform.position = new Vector3(0, -10, 0);
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);

		cubes.cubeSize = 1;
		cubes.arraySize_X = 4;
		cubes.arraySize_Y = 4;
		cubes.arraySize_Z = 4;
		cubes.droppedCubes = 24;
		cubes.cubeSpeed = 0.4f;
		cubes.cubeSpeedRandomAmt = 0.1f;
		cubes.cubePause = 0.5f;
		cubes.cubePauseRandomAmt = 0.5f;
		cubes.viewScale = 0.5f;
		cubes.holderOfEmpties = holder;
		// Copies that Instantiate makes from this Transform come out awake and share the tile's
		// material.
		cubes.thingToInstantiate = tile.transform;

		GameObject informerObject = new GameObject("informer");
		restlessInformer informer = informerObject.AddComponent<restlessInformer>();
		informer.holderParent = manager;
		informer.camHolder = camera;
		informer.resetLimit = 5;
		informer.mat_circleSoft = Shape("circle_soft");
		informer.mat_circleHard = Shape("circle_hard");
		informer.mat_SquareSoft = Shape("square_soft");
		informer.mat_squareHard = Shape("square_hard");
		informerObject.AddComponent<setFrameRate>().frameRateDesired = 30;
	}

	static void Rings()
	{
		GameObject manager = new GameObject("SceneManager");
		rotateRingGeo rings = manager.AddComponent<rotateRingGeo>();
		rings.valueOffset = 0.05f;
		rings.animSpeed = 0.1f;
		Material shared = Blank("chevron");
		// The loop runs once for each slot in the script's own chevrons array and fills each slot
		// with a new drawn child.
		for (int i = 0; i < rings.chevrons.Length; i++)
		{
			// Every chevron is assigned the same Material; reading renderer.material gives that
			// renderer its own copy, while sharedMaterial stays the shared one.
			GameObject chevron = Drawn("chevron" + i, shared);
			chevron.AddComponent<shaderTweak>();
			chevron.transform.parent = manager.transform;
			rings.chevrons[i] = chevron.transform;
		}

		GameObject rig = new GameObject("lightRotator");
		rig.AddComponent<lightRotator>().rotateSpeed = 15;
		for (int i = 1; i <= 4; i++)
		{
			GameObject light = new GameObject("light" + i);
			light.AddComponent<Light>().color = new Color(1, 1, 1, 1);
			// i picks a corner: 1 is (-5,0,-5), 2 is (5,0,-5), 3 is (-5,0,5) and 4 is (5,0,5). The
			// rig sits at the origin, and the parent setter keeps world positions, so these are
			// also the local positions.
			light.transform.position = new Vector3(i % 2 == 0 ? 5 : -5, 0, i > 2 ? 5 : -5);
			light.transform.parent = rig.transform;
		}

		new GameObject("spinner").AddComponent<simpleRotate>().rotateSpeed = 0.5f;
		new GameObject("informer").AddComponent<informerScript>().resetLimit = 5;
	}

	static void Pulse()
	{
		Drawn("pulse", Blank("pulse")).AddComponent<electricPulse_informer>();
		Drawn("texRotate", Blank("texRotate")).AddComponent<texRotate_Matrix>();
	}

	static void Road()
	{
		sceneManage road = new GameObject("roadManager").AddComponent<sceneManage>();
		road.treeRandDeadZone = 5;
		road.treeRandMax = 20;
		road.treeScaleMin = 0.5f;
		road.treeScaleMax = 1.5f;
		road.TreeEmitFrequency = 50;
		road.TreeEmitIncrement = 1;
		road.CobbleEmitFrequency = 20;
		road.CobbleEmitIncrement = 1;

		// As a prefab, the tree's treeMove never runs itself; Instantiate copies it into the scene
		// with treeSpeed 40 and wakes the copy.
		GameObject tree = Player.Prefab("tree");
		tree.AddComponent<treeMove>().treeSpeed = 40;
		road.treePrefab = tree.transform;
		GameObject cobble = Player.Prefab("cobble");
		cobble.AddComponent<cobbleMove>().cobbleSpeed = 40;
		road.cobblePrefab = cobble.transform;
	}

	static void Track()
	{
		GameObject world = new GameObject("worldNull");
		world.AddComponent<worldNullScript>();

		// Every Piece call gets this same array while it is still being filled, so when Build
		// returns, each script's availableNext holds all five prefabs.
		Transform[] pieces = new Transform[5];
		pieces[0] = Piece<straight_00>(Player.Prefab("straight_00"), 0, world.transform, pieces);
		pieces[1] = Piece<left_30>(Player.Prefab("left_30"), -30, world.transform, pieces);
		pieces[2] = Piece<left_90>(Player.Prefab("left_90"), -90, world.transform, pieces);
		pieces[3] = Piece<right_30>(Player.Prefab("right_30"), 30, world.transform, pieces);
		pieces[4] = Piece<right_90>(Player.Prefab("right_90"), 90, world.transform, pieces);
		// This is the only piece in the scene. Parenting it under worldNull keeps its origin
		// position and rotation.
		Piece<straight_00>(new GameObject("straight_00"), 0, world.transform, pieces).parent = world.transform;

		GameObject marker = Player.Prefab("marker");
		marker.AddComponent<Renderer>().material = Blank("marker");
		GameObject builderA = new GameObject("builderA");
		builderA.transform.position = new Vector3(5, 0, 0);
		builderA.transform.Rotate(0, 45, 0);
		builderA.AddComponent<asd>().nextPiece = marker.transform;
		GameObject builderB = new GameObject("builderB");
		builderB.transform.position = new Vector3(-5, 0, 0);
		builderB.transform.Rotate(0, 300, 0);
		builderB.AddComponent<asd2>().nextPiece = marker.transform;

		rotate_CoROutine mover = new GameObject("mover").AddComponent<rotate_CoROutine>();
		mover.startspot = Spot("startspot", -10, 0);
		mover.midSpot = Spot("midSpot", 0, 10);
		mover.endspot = Spot("endspot", 10, 0);
		mover.slerpTransistionSpeed = 2;
	}

	/// <summary>A track piece: its front_Point ten ahead, turned by angle about up, and its script as the inspector shows it.</summary>
	static Transform Piece<T>(GameObject piece, float angle, Transform world, Transform[] next) where T : Component, new()
	{
		// front_Point is placed first. Rotate changes only its local rotation, so it stays at
		// (0,0,10) and turns about up: +30 aims its forward toward +x, and -90 aims it straight at
		// -x.
		GameObject front = new GameObject("front_Point");
		front.transform.parent = piece.transform;
		front.transform.localPosition = new Vector3(0, 0, 10);
		front.transform.Rotate(0, angle, 0);
		// dynamic sets these fields by name at run time, so each T must have all five members
		// reachable, or the assignment throws.
		dynamic script = piece.AddComponent<T>();
		script.moveSpeed = 2f;
		script.lifeTimer = 5f;
		script.spawnNextTimer = 1f;
		script.worldNull = world;
		script.availableNext = next;
		return piece.transform;
	}

	static Transform Spot(string name, float x, float z)
	{
		GameObject spot = new GameObject(name);
		spot.transform.position = new Vector3(x, 0, z);
		return spot.transform;
	}

	static GameObject Drawn(string name, Material material)
	{
		GameObject drawn = new GameObject(name);
		drawn.AddComponent<Renderer>().material = material;
		return drawn;
	}

	/// <summary>A white material: the scene's art is a blank placeholder.</summary>
	static Material Blank(string name)
	{
		return new Material(Shader.Find("Diffuse")) { name = name, color = new Color(1, 1, 1, 1) };
	}

	static Material Shape(string name)
	{
		// Shader.Find only makes a Shader object with this name.
		return new Material(Shader.Find("Particles/Additive")) { name = name, color = new Color(1, 1, 1, 1) };
	}
}
