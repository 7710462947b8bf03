/*
 * Plays the example scenes frame by frame and checks what their scripts do: the restless tile
 * grid's sliding gaps and settings, the rings scene's chevron angles, light rig and settings, the
 * pulse shader values and texture turn, the road's trees and cobbles, the track pieces and mover,
 * and the informers' hex conversions. Each test builds one scene with Scenes.Build, advances it
 * with Player.Play, sends settings with Player.Send, then reads object state through
 * GameObject.Find. The helpers at the end compare vectors, colours and Euler angles within
 * tolerances, and count grid coordinates for the restless tiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The player is one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of shared/jobs.md, through the scene that example/ builds, played frame by frame.</summary>
public class JobTests
{
	[Fact]
	public void RestlessTilesSlideIntoGaps()
	{
		Scenes.Build("restless");
		Player.Play(1);
		Transform manager = GameObject.Find("cubeFamily_Parent_autoGen").transform;
		// Cast enumerates the direct children; the list is kept so the same tiles, hidden or
		// shown, are looked at again after later play.
		List<Transform> tiles = manager.Cast<Transform>().ToList();
		// This is the list object the emptyHolder holds, and it is read again after play without
		// being fetched anew.
		List<Vector3> gaps = GameObject.Find("holderOfEmpties").GetComponent<emptyHolder>().empties_CheckedOut;
		// Tiles hidden after one frame mark the spots dealt out as gaps, the only spots a gap may
		// ever come from.
		List<Vector3> formerGaps = tiles.Where(t => !t.gameObject.activeSelf).Select(t => t.localPosition).ToList();
		// With four grid values per axis (see AxesOnGrid), 4 × 4 × 4 = 64 tiles; 24 hidden leaves
		// the 40 shown tiles counted later.
		Assert.Equal(64, tiles.Count);
		Assert.Equal(24, formerGaps.Count);
		Assert.Null(GameObject.Find("restlessCube_prefab"));
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), manager.localScale);
		// The first slide has taken one gap out of the list.
		Assert.Equal(23, gaps.Count);
		Assert.All(gaps, gap => Assert.Contains(gap, formerGaps));

		Player.Play(300);
		// Taken at frame 301 and reused below, so the same tiles are followed to the end of the
		// test.
		List<Transform> shown = tiles.Where(t => t.gameObject.activeSelf).ToList();
		Assert.Equal(40, shown.Count);
		// At least one shown tile now stands where a gap was, so tiles have moved into gaps.
		Assert.Contains(shown, t => formerGaps.Contains(t.localPosition));
		// A tile stands on a grid spot, or slides between two along one axis.
		Assert.All(shown, t => Assert.InRange(AxesOnGrid(t.localPosition), 2, 3));
		// No two shown tiles share a spot, so two slides never end on one gap.
		Assert.Equal(40, shown.Select(t => t.localPosition).Distinct().Count());
		Assert.DoesNotContain(shown, t => gaps.Contains(t.localPosition));
		// Each of the 24 gaps is listed or being slid into; a slide shows no tile off the grid in its last frame, nor when
		// breakObject slides.
		Assert.InRange(gaps.Count + shown.Count(t => AxesOnGrid(t.localPosition) < 3), 18, 24);

		// Long after the last slide chain has started, each finished slide still starts the next.
		Player.Play(700);
		// The spots are copied at frame 1001 (1 + 300 + 700), so the comparison after 50 more
		// frames is against a fixed snapshot.
		List<Vector3> spots = shown.Select(t => t.localPosition).ToList();
		Player.Play(50);
		Assert.NotEqual(spots, shown.Select(t => t.localPosition));
	}

	[Fact]
	public void RestlessSettingsReachTheManagerAndCameraAtTheRefresh()
	{
		Scenes.Build("restless");
		// Six steps reach the first refresh, where Main's values land; the next refresh comes five
		// steps later, hence the Play(5) after the messages.
		Player.Play(6);
		cube_FamilyManager_Rev3 cubes = GameObject.Find("cubeFamily_Parent_autoGen").GetComponent<cube_FamilyManager_Rev3>();
		// Main's pulse colour, times its multiplier 3.
		Near(new Color(0.6f, 3, 0.6f, 1), cubes.pulseColor);
		// These colours are checked at the end: the shape change and the new starting colour leave
		// each such tile's colour as it was.
		Dictionary<Transform, Color> idle = cubes.transform.Cast<Transform>()
			.Where(t => t.gameObject.activeSelf && t.renderer.sharedMaterial.name == "tile")
			.ToDictionary(t => t, t => t.renderer.sharedMaterial.color);

		// Values go as strings; colours are URL-encoded hex, with %23 standing for #.
		Player.Send("setCubeMoveSpeed", "2");
		Player.Send("setcubeMoveSpeedRand", "0");
		Player.Send("setCubePauseDelay", "1");
		Player.Send("setCubePauseDelayVariance", "2");
		Player.Send("updateTileStartingColor", "%23FF0000");
		Player.Send("updateTileColorRandomization", "0");
		Player.Send("setCubeColorBrightnessMult", "2");
		Player.Send("set_bgColor", "%230000FF");
		Player.Send("updatePulseColor", "%2300FF00");
		Player.Send("updatePulseColorMult", "2");
		Player.Send("updateShapeType", "circle_hard");
		Player.Play(5);

		Assert.Equal(2, cubes.cubeSpeed);
		Assert.Equal(0, cubes.cubeSpeedRandomAmt);
		Assert.Equal(1, cubes.cubePause);
		Assert.Equal(2, cubes.cubePauseRandomAmt);
		Near(new Color(1, 0, 0, 1), cubes.tileStartingColor);
		Assert.Equal(0, cubes.tileColorVariance);
		Assert.Equal(2, cubes.cubeColorBrightnessMult);
		Near(new Color(0, 0, 1, 1), GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor);
		// #00FF00 reads as (0, 1, 0), and the multiplier 2 makes green 2; the stored colour is not
		// clamped to 1.
		Near(new Color(0, 2, 0, 1), cubes.pulseColor);
		List<Material> shapes = cubes.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
			.Select(t => t.renderer.sharedMaterial).ToList();
		Assert.All(shapes, shape => Assert.Equal("circle_hard (Instance)", shape.name));
		// Forty distinct materials means each shown tile gets its own instance of the new shape
		// rather than sharing one.
		Assert.Equal(40, shapes.Distinct().Count());
		Assert.All(idle, tile => Near(tile.Value, tile.Key.renderer.sharedMaterial.color));
	}

	[Fact]
	public void FrameCapStandsAfterTheAwakeCaps()
	{
		Scenes.Build("restless");
		Player.Play(1);
		// After one frame the cap reads 30, so the setting of 30 comes after any cap set in Awake.
		Assert.Equal(30, Application.targetFrameRate);
	}

	[Fact]
	public void ChevronsTakePerlinAnglesOutOfPhase()
	{
		Scenes.Build("rings");
		Player.Play(2);
		rotateRingGeo rings = GameObject.Find("SceneManager").GetComponent<rotateRingGeo>();
		// Setting eulerAngles on a spare transform and reading them back gives the expected angles
		// in the form Unity reports for the chevrons.
		Transform probe = new GameObject("probe").transform;
		// The angles of the second step, after one step's drift.
		float drift = 0 + Time.deltaTime * rings.animSpeed;
		float phase = 0;
		// phase grows by valueOffset per chevron; with a valueOffset of 1 the third chevron's x
		// angle comes from PerlinNoise(drift + 2, 15 + drift).
		foreach (Transform chevron in rings.chevrons)
		{
			// PerlinNoise gives values of about 0 to 1, so each angle spans about 0 to 360
			// degrees; y and z sample at offsets along the first input.
			probe.eulerAngles = new Vector3(Mathf.PerlinNoise(drift + phase, 15 + drift) * 360,
				Mathf.PerlinNoise(drift + phase + 357 + drift, 0) * 360, Mathf.PerlinNoise(drift + phase + 1282 + drift, 0) * 360);
			NearAngles(probe.eulerAngles, chevron.eulerAngles);
			phase += rings.valueOffset;
		}
	}

	[Fact]
	public void LightRigTurnsAboutThreeAxes()
	{
		Scenes.Build("rings");
		Player.Play(1);
		Transform probe = new GameObject("probe").transform;
		// Fifteen degrees a second for one frame; the three Rotate calls must keep this order, as
		// turns about different axes do not commute.
		float step = Time.deltaTime * 15;
		probe.Rotate(Vector3.up * step);
		probe.Rotate(Vector3.forward * step);
		probe.Rotate(Vector3.right * step);
		NearAngles(probe.eulerAngles, GameObject.Find("lightRotator").transform.eulerAngles);
		NearAngles(probe.eulerAngles, GameObject.Find("light1").transform.eulerAngles);
	}

	[Fact]
	public void RingsSettingsReachTheLightsRingsAndQualityAtTheRefresh()
	{
		Scenes.Build("rings");
		Player.Play(6);
		// Main's defaults, with alpha 0.
		Near(new Color(1, 0.156f, 0.098f, 0), GameObject.Find("light1").light.color);
		Assert.Equal(8, QualitySettings.antiAliasing);

		Player.Send("setLightOne", "%23FF0000");
		Player.Send("setLightTwo", "%2300FF00");
		Player.Send("setLightThree", "%230000FF");
		Player.Send("setLightFour", "%23FFFFFF");
		Player.Send("setRingsRotateSpeed", "2");
		Player.Send("setRingsRotateStyle", "1");
		Player.Send("setLightsRotateSpeed", "30");
		Player.Send("setCustomQuality", "4");
		Player.Play(5);

		Near(new Color(1, 0, 0, 1), GameObject.Find("light1").light.color);
		Near(new Color(0, 1, 0, 1), GameObject.Find("light2").light.color);
		Near(new Color(0, 0, 1, 1), GameObject.Find("light3").light.color);
		Near(new Color(1, 1, 1, 1), GameObject.Find("light4").light.color);
		rotateRingGeo rings = GameObject.Find("SceneManager").GetComponent<rotateRingGeo>();
		Assert.Equal(2, rings.animSpeed);
		Assert.Equal(1, rings.valueOffset);
		Assert.Equal(30, GameObject.Find("lightRotator").GetComponent<lightRotator>().rotateSpeed);
		Assert.Equal(4, QualitySettings.antiAliasing);
	}

	[Fact]
	public void SpinTurnsHalfATurnASecond()
	{
		Scenes.Build("rings");
		Player.Play(25);
		// Half a turn a second is 180 degrees a second, so 90 about y means half a second of play
		// has passed.
		NearAngles(new Vector3(0, 90, 0), GameObject.Find("spinner").transform.eulerAngles);
	}

	[Fact]
	public void EachChevronGetsItsOwnRandomOpaqueTint()
	{
		Scenes.Build("rings");
		// Read before the first frame, while chevron0 still uses the shared material.
		Material shared = GameObject.Find("chevron0").GetComponent<Renderer>().sharedMaterial;
		Player.Play(1);
		Material[] tints = GameObject.Find("SceneManager").GetComponent<rotateRingGeo>().chevrons
			.Select(chevron => chevron.renderer.sharedMaterial).ToArray();
		// Ten distinct tints, none of them the shared material, which stays white: each chevron is
		// tinted on its own copy.
		Assert.Equal(10, tints.Distinct().Count());
		Assert.DoesNotContain(shared, tints);
		Near(new Color(1, 1, 1, 1), shared.color);
		Assert.All(tints, tint =>
		{
			Assert.Equal(1, tint.color.a);
			for (int channel = 0; channel < 3; channel++)
				Assert.InRange(tint.color[channel], 0, 1);
		});
	}

	[Fact]
	public void PulseSettingsWriteTheShaderValues()
	{
		Scenes.Build("pulse");
		Player.Play(1);
		Material material = GameObject.Find("pulse").GetComponent<Renderer>().sharedMaterial;
		Assert.Equal("Talrolor/Hypnotic_Scroll_X", material.shader.name);

		// No frames are played after these messages, so this scene writes each value to the
		// material as its message arrives.
		Player.Send("updateSpeed", "1");
		Player.Send("updatePulseSpeed", "1");
		Player.Send("updatePulseColor", "%23FF8000");
		Player.Send("updatePulseSpread", "1");
		Player.Send("updatePulseDensity", "1");

		// Speed 1 gives _MainSpeed 8, pulse speed 1 gives _HipSpeed 12, spread 1 gives _Range1 5
		// and density 1 gives _Range2 100.
		Assert.Equal(8, material.GetFloat("_MainSpeed"));
		Assert.Equal(12, material.GetFloat("_HipSpeed"));
		Near(new Color(1, 128 / 255f, 0, 1), material.GetColor("_MainColor"));
		Assert.Equal(5, material.GetFloat("_Range1"), 0.0001);
		Assert.Equal(100, material.GetFloat("_Range2"));
	}

	[Fact]
	public void TextureTurnsAboutItsCentreWithTime()
	{
		Scenes.Build("pulse");
		Player.Play(50);
		Material material = GameObject.Find("texRotate").GetComponent<Renderer>().sharedMaterial;
		Vector2 centre = new Vector2(0.5f, 0.5f);
		Matrix4x4 turn = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, Time.time * 5), Vector3.one);
		// Read right to left on a point: move the centre to the origin, turn by Time.time * 5
		// degrees about z, move back, so the texture turns about (0.5, 0.5).
		Assert.Equal(Matrix4x4.TRS(centre, Quaternion.identity, Vector3.one) * turn * Matrix4x4.TRS(-centre, Quaternion.identity, Vector3.one), material.GetMatrix("_matrixYO1"));
	}

	[Fact]
	public void RoadTreesAndCobblesComeFromAheadAndLeaveBehind()
	{
		Scenes.Build("road");
		Player.Play(26);
		// By frame 26 a tree has spawned at z 100; one frame later it has come 40 units a second
		// toward negative z.
		Transform tree = GameObject.Find("tree(Clone)").transform;
		Assert.Equal(100, tree.position.z);
		Player.Play(1);
		Assert.Equal(100 - 40 * Time.deltaTime, tree.position.z, 0.0001);

		Player.Play(300);
		// That first tree is gone after 300 more frames.
		Assert.DoesNotContain(tree.gameObject, Player.Objects());
		Transform[] trees = Player.Objects().Where(o => o.name == "tree(Clone)").Select(o => o.transform).OrderBy(t => t.position.z).ToArray();
		Transform[] cobbles = Player.Objects().Where(o => o.name == "cobble(Clone)").Select(o => o.transform).ToArray();
		Assert.NotEmpty(trees);
		Assert.NotEmpty(cobbles);
		for (int i = 0; i < trees.Length; i++)
		{
			// Trees stand 5 to 20 from the centre line, scaled alike in x and z between 0.5 and
			// 1.5, and turned only about y.
			Assert.InRange(Math.Abs(trees[i].position.x), 5, 20);
			Assert.InRange(trees[i].position.z, -7, 100);
			Assert.InRange(trees[i].localScale.x, 0.5f, 1.5f);
			Assert.Equal(trees[i].localScale.x, trees[i].localScale.z);
			NearAngles(new Vector3(0, trees[i].eulerAngles.y, 0), trees[i].eulerAngles);
			if (i > 0)
				Assert.True(trees[i].position.x * trees[i - 1].position.x < 0, "trees on the same side in a row");
		}
		Assert.All(cobbles, cobble =>
		{
			Assert.InRange(cobble.position.z, -7, 100);
			// Cobbles stay on the centre line at height 0.1, turned 90 about y.
			Near(new Vector3(0, 0.1f, cobble.position.z), cobble.position);
			NearAngles(new Vector3(0, 90, 0), cobble.eulerAngles);
		});
	}

	[Fact]
	public void TrackPiecesPlaceTheNextAtTheirFrontAndPushTheWorldBack()
	{
		Scenes.Build("track");
		Player.Play(1);
		Transform world = GameObject.Find("worldNull").transform;
		Transform first = world.Find("straight_00");
		// The world moves back 2 units a second, so after one frame its z is -2 times that frame's
		// time.
		Assert.Equal(-2 * Time.deltaTime, world.position.z, 0.0001);

		Player.Play(51);
		Assert.Equal(2, world.Cast<Transform>().Count());

		Player.Play(200);
		// The first piece has been removed, and the world has not turned.
		Assert.DoesNotContain(first.gameObject, Player.Objects());
		NearAngles(Vector3.zero, world.eulerAngles);
		// The pieces under worldNull, oldest first: each stands at the front_Point of the one before, turned as it is.
		Transform[] pieces = world.Cast<Transform>().ToArray();
		for (int i = 1; i < pieces.Length; i++)
		{
			Near(pieces[i - 1].Find("front_Point").position, pieces[i].position);
			NearAngles(pieces[i - 1].Find("front_Point").eulerAngles, pieces[i].eulerAngles);
		}
	}

	[Fact]
	public void PPlacesOneCopyFromEachBuilder()
	{
		Scenes.Build("track");
		Player.Play(1);
		// Console output is captured to read the logged positions; the finally restores the
		// console even if a press throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Player.Press(KeyCode.P);
			// A frame after each press lets the builder act on the key.
			Player.Play(1);
			Player.Press(KeyCode.P);
			Player.Play(1);
		}
		finally
		{
			Console.SetOut(console);
		}
		Transform[] copies = Player.Objects().Where(o => o.name == "marker(Clone)").Select(o => o.transform).ToArray();
		Assert.Equal(2, copies.Length);
		Near(new Vector3(5, 0, 0), copies[0].position);
		// 300 degrees is the same turn as -60.
		NearAngles(new Vector3(0, 45, 0), copies[0].eulerAngles);
		Near(new Vector3(-5, 0, 0), copies[1].position);
		NearAngles(new Vector3(0, 300, 0), copies[1].eulerAngles);
		// Vector3's default ToString writes each coordinate with one decimal, as in (5.0, 0.0,
		// 0.0).
		Assert.Contains("My world position = (5.0, 0.0, 0.0)", log.ToString());
		Assert.Contains("My world position = (-5.0, 0.0, 0.0)", log.ToString());
	}

	[Fact]
	public void MoverFollowsTwoLerpsBlendedBySlerp()
	{
		Scenes.Build("track");
		Transform mover = GameObject.Find("mover").transform;
		Player.Play(125);
		// Halfway: on the first path, halfway from startspot to midSpot.
		Near(new Vector3(-5, 0, 5), mover.position, 0.05f);
		Player.Play(63);
		// Both paths stand about 8.6 from the origin here; Slerp keeps that length where a straight blend cuts the corner.
		Assert.Equal(8.6, Math.Sqrt(mover.position.x * mover.position.x + mover.position.z * mover.position.z), 0.05);
		Player.Play(70);
		// After 258 frames in all (125 + 63 + 70) the mover is at its end spot.
		Near(new Vector3(10, 0, 0), mover.position);
	}

	[Fact]
	public void HexColoursReadAndWriteSixUppercaseDigits()
	{
		// dynamic lets one loop call the same-named methods on three different informer classes.
		dynamic[] informers = {
			new GameObject("restless").AddComponent<restlessInformer>(),
			new GameObject("rings").AddComponent<informerScript>(),
			new GameObject("pulse").AddComponent<electricPulse_informer>(),
		};
		foreach (dynamic informer in informers)
		{
			Near(new Color(1, 128 / 255f, 0, 1), informer.HexToRGB("FF8000"));
			// Lowercase digits read differently: ff comes out as 0 for red while 80 still gives
			// 128/255, so hex is expected in uppercase.
			Near(new Color(0, 128 / 255f, 0, 1), informer.HexToRGB("ff8000"));
			// 0.5 × 255 = 127.5 comes out as 127, hex 7F, not rounded up to 80.
			Assert.Equal("7F7F7F", informer.RGBToHex(new Color(0.5f, 0.5f, 0.5f, 1)));
		}
	}

	/// <summary>How many of the spot's coordinates are grid values: -1.5 to 1.5 in steps of one cubeSize.</summary>
	static int AxesOnGrid(Vector3 spot)
	{
		// An axis counts when within ±1.5 and its value plus 0.5 is whole, so on -1.5, -0.5, 0.5
		// or 1.5; e.g. (0.5, -1.5, 0.2) gives 2, a tile mid-slide along z.
		return Enumerable.Range(0, 3).Count(axis => Math.Abs(spot[axis]) <= 1.5f && spot[axis] + 0.5f == Mathf.Floor(spot[axis] + 0.5f));
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// Each axis is checked on its own, so every coordinate may be off by up to the tolerance.
		for (int axis = 0; axis < 3; axis++)
			Assert.Equal(expected[axis], actual[axis], tolerance);
	}

	/// <summary>Euler angles alike, the same turn whether written 0 or 360.</summary>
	static void NearAngles(Vector3 expected, Vector3 actual)
	{
		for (int axis = 0; axis < 3; axis++)
			Assert.Equal(0, Math.Abs((expected[axis] - actual[axis] + 540) % 360 - 180), 0.01);
	}

	static void Near(Color expected, Color actual)
	{
		// All four channels, alpha included, within 0.001, a quarter of one 8-bit step (1/255 ≈
		// 0.0039).
		for (int channel = 0; channel < 4; channel++)
			Assert.Equal(expected[channel], actual[channel], 0.001);
	}
}
