/*
 * Plays each job of the game end to end through the inherited Play helper: text commands drive
 * hover, click, key, axis and frame steps on the host, and assertions read the scene, the captured
 * console output and the recorded GUI draws. Most tests start a match with StartGame(false), which
 * disables the Manager so the AI does not interfere, and place units with Build. State is never
 * shared between tests, since each one constructs its own host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

//one test a job of shared/JOBS.md, played through the example's host
public class JobTests : Play
{
	[Fact]
	public void MenuTextsHoverAndLoadLevels()
	{
		// Title starts red and Start grey; hovering Start turns it yellow, and moving to Tutorial
		// restores its grey.
		Do("frames 1");
		Assert.Equal(new Color(1, 0, 0, 1), Text("Title").material.color);
		Assert.Equal(new Color(0.8f, 0.8f, 0.8f, 1), Text("Start").material.color);
		Do("hover Start", "frames 1");
		Assert.Equal(new Color(1, 1, 0, 1), Text("Start").material.color);
		Do("hover Tutorial", "frames 1");
		Assert.Equal(new Color(0.8f, 0.8f, 0.8f, 1), Text("Start").material.color);
		// After the click, the level loads on frame 62 (2 + 59 + 1), not earlier; the two asserts
		// around it pin that exact frame.
		Do("click", "frames 2");
		Assert.True(GameObject.Find("bloodfx").GetComponent<ParticleSystem>().isPlaying);
		Do("frames 59");
		Assert.DoesNotContain("level Tutorial", Printed);
		Do("frames 1");
		Assert.Contains("level Tutorial", Printed);
		Assert.NotNull(GameObject.Find("Music"));
		// A fresh host is needed because the current one is in the Tutorial level, and StartGame
		// expects to click Start.
		_host = new Host();
		StartGame();
		Assert.Contains("level Game", Printed);
		Assert.NotNull(GameObject.Find("Music"));
	}

	[Fact]
	public void LanesAreLaidOutWithHomeEnds()
	{
		StartGame();
		// Side lanes have 25 tiles and the middle lane 12, so in a side lane indices 0 and 24 are
		// the home ends.
		Assert.Equal(new[] { 25, 12, 25 }, new[] { Lane("left").Count, Lane("middle").Count, Lane("right").Count });
		foreach(string name in new[] { "left", "middle", "right" })
		{
			List<Grid> lane = Lane(name);
			for(int i = 0; i < lane.Count; i++)
			{
				Assert.Equal(name, lane[i]._path);
				Assert.Equal(i, lane[i]._index);
				Assert.Equal(i == 0 || i == lane.Count - 1 ? "home" : "tile", lane[i].renderer.material.name);
			}
		}
	}

	[Fact]
	public void ChoosingTheUnitType()
	{
		Manager manager = StartGame();
		// Alpha2 selects type 1, so keys are zero-based against types (Alpha1 is 0, a Warrior).
		// The selection icon moves 60 pixels per type: x is 64 for type 1 and 124 for type 2.
		Do("key Alpha2", "frames 1");
		Assert.Equal(1, manager._produceUnit);
		Assert.Contains("sound select", Printed);
		Assert.Equal(64f, GameObject.Find("IconSelect").guiTexture.pixelInset.x);
		Do("hover HealerButton", "frames 1");
		Assert.EndsWith("HEALS ALLIES", Text("MouseOverText").text);
		Assert.StartsWith("HP:     !!!!!", Text("MouseOverTextShadow").text);
		// A hovered button widens from 48 to 56 and shrinks back once the hover is cleared.
		Assert.Equal(56f, GameObject.Find("HealerButton").guiTexture.pixelInset.width);
		Do("click", "frames 2");
		Assert.Equal(2, manager._produceUnit);
		Assert.Equal(124f, GameObject.Find("IconSelect").guiTexture.pixelInset.x);
		Do("hover", "frames 1");
		Assert.Equal(string.Empty, Text("MouseOverText").text);
		Assert.Equal(48f, GameObject.Find("HealerButton").guiTexture.pixelInset.width);
	}

	[Fact]
	public void BuildingAUnitOnALane()
	{
		Manager manager = StartGame(false);
		// Hovering a lane tile lights the particles of every tile in that lane and of no other
		// lane.
		Do("key Alpha2", "hover left:5", "frames 1");
		Assert.Equal("BUILD UNIT", Text("MouseOverText").text);
		Assert.All(Lane("left"), g => Assert.True(g.GetComponent<ParticleSystem>().isPlaying));
		Assert.False(Lane("right")[5].GetComponent<ParticleSystem>().isPlaying);
		// Thirty-one frames into the build, the progress bar is between 74 and 75 wide; the unit
		// appears 91 frames later.
		Do("click", "frames 31");
		Assert.Contains("sound buildStart", Printed);
		Assert.InRange(GUI.draws.Single(d => d.Item1 == "buildFg").Item2.width, 74f, 75f);
		Do("frames 91");
		Archer archer = (Archer)manager._players[0]._units.Single();
		Assert.Equal(Lane("left")[0].transform.position, archer.transform.position);
		// The unit takes its team's colour at its type index, here 1 for an Archer.
		Assert.Equal(manager._teamColors0[1], archer.renderer.material.color);
		Assert.Equal("1/12", Text("SlotText").text);
		Assert.Contains("sound buildFinished", Printed);
	}

	[Fact]
	public void UnitsWalkTheirLaneTileByTile()
	{
		Manager manager = StartGame(false);
		MovingUnit archer = Build("Alpha2", "middle");
		// The enemy base spawns on the far end, so its first tile is 24 and its index only ever
		// falls.
		manager._bases[1].BuildUnit(0, "left");
		List<int> ours = new List<int>();
		List<int> theirs = new List<int>();
		for(int i = 0; i < 600; i++)
		{
			Do("frames 1");
			ours.Add(archer._targetGrid._index);
			if(manager._players[1]._units.Count > 0)
			{
				theirs.Add(((MovingUnit)manager._players[1]._units[0])._targetGrid._index);
			}
		}
		// Zipping the list with itself shifted by one yields consecutive pairs, so each frame may
		// advance at most one tile and never go back.
		Assert.All(ours.Zip(ours.Skip(1)), p => Assert.InRange(p.Second - p.First, 0, 1));
		Assert.All(theirs.Zip(theirs.Skip(1)), p => Assert.InRange(p.First - p.Second, 0, 1));
		Assert.Equal(24, theirs[0]);
		Assert.InRange(theirs.Last(), 1, 20);
		//in reach of an enemy node, the archer stops to fight it
		Assert.IsType<BaseNode>(archer._targetUnit);
		Assert.InRange(ours.Last(), 3, 10);
		// The last 120 samples share one index, so the archer has stood still for the final 119
		// frames.
		Assert.Equal(ours.Last(), ours[ours.Count - 120]);
	}

	[Fact]
	public void StoppingOwnUnitsOnly()
	{
		Manager manager = StartGame(false);
		MovingUnit archer = Build("Alpha2", "left");
		// Only your own unit offers STOP. Clicking it pauses the unit, and the shadow text then
		// offers MOVE.
		Do("hover Archer(Clone)#0", "frames 1");
		Assert.Equal("STOP", Text("MouseOverText").text);
		Do("click", "frames 2");
		Assert.Equal("MOVE", Text("MouseOverTextShadow").text);
		Assert.Contains(GUI.draws, d => d.Item1 == "stopped");
		int tile = archer._targetGrid._index;
		Do("frames 120");
		Assert.Equal(tile, archer._targetGrid._index);
		// A second click resumes the move.
		Do("click", "frames 120");
		Assert.False(archer._playerPausedMove);
		Assert.True(archer._targetGrid._index > tile);
		manager._bases[1].BuildUnit(0, "right");
		// Waiting 122 frames lets the enemy build finish; clicking that enemy unit neither pauses
		// it nor shows any text.
		Do("frames 122", "hover Warrior(Clone)#0", "click", "frames 2");
		Assert.False(((MovingUnit)manager._players[1]._units[0])._playerPausedMove);
		Assert.Equal(string.Empty, Text("MouseOverText").text);
	}

	[Fact]
	public void FightingToTheDeath()
	{
		Manager manager = StartGame(false);
		MovingUnit warrior = Build("Alpha1", "left");
		// The loop stops once player 0 has no units left, with 3000 frames as a cap.
		for(int i = 0; i < 3000 && manager._players[0]._units.Count > 0; i++)
		{
			Do("frames 1");
		}
		//the warrior hit a node by 5s, the nodes' arrows hit it by 15s until it fell
		BaseNode node = manager._nodes1.First(n => n._hp < n._maxHp);
		Assert.Equal(0, (node._maxHp - node._hp) % 5);
		Assert.Equal(0, (120 - warrior._hp) % 15);
		Assert.True(warrior._hp <= 0);
		// The health bar is 15 wide at full health and scales with hp/maxHp, so a node at half
		// health draws 7.5.
		Assert.Contains(GUI.draws, d => d.Item1 == "hpFg" && Math.Abs(d.Item2.width - 15f * node._hp / node._maxHp) < 0.01f);
		Assert.Contains("sound damage", Printed);
		Assert.Contains("sound destroy", Printed);
		Assert.Equal("0/12", Text("SlotText").text);
		// The dead warrior no longer occupies any tile of its lane.
		Assert.All(Lane("left"), g => Assert.True(g._occupant == null));
		// The destroyed warrior converts to false.
		Assert.False(warrior);
	}

	[Fact]
	public void TheAIBuildsWholeSetsLaneByLane()
	{
		Manager manager = StartGame();
		List<MovingUnit> built = new List<MovingUnit>();
		List<int> frames = new List<int>();
		for(int i = 0; i < 2400; i++)
		{
			Do("frames 1");
			foreach(MovingUnit unit in manager._players[1]._units.Where(u => !built.Contains(u)))
			{
				built.Add(unit);
				frames.Add(i);
			}
		}
		// Consecutive AI builds land 179 to 242 frames apart.
		Assert.All(frames.Zip(frames.Skip(1)), p => Assert.InRange(p.Second - p.First, 179, 242));
		// Types are coded 0 Warrior, 1 Archer, 2 any other type. The AI fills the lanes in the
		// order right, middle, left, and each run of units on one lane must match one whole set.
		// Only the final run may be a prefix, because FindIndex returns -1 when no lane change
		// follows.
		int[][] sets = { new[] { 0, 2, 1 }, new[] { 0, 0, 2 }, new[] { 1, 1 }, new[] { 1, 2, 2 }, new[] { 0, 2, 2 }, new[] { 1, 1, 2 } };
		string[] lanes = { "right", "middle", "left" };
		int start = 0;
		for(int set = 0; start < built.Count; set++)
		{
			int end = built.FindIndex(start, u => u._path != lanes[set % 3]);
			// Every lane in the cycle gets at least one unit before the AI moves on.
			Assert.NotEqual(start, end);
			int[] types = built.Skip(start).Take((end < 0 ? built.Count : end) - start).Select(u => u is Warrior ? 0 : u is Archer ? 1 : 2).ToArray();
			Assert.Contains(sets, s => end < 0 ? s.Take(types.Length).SequenceEqual(types) : s.SequenceEqual(types));
			start = end < 0 ? built.Count : end;
		}
		//no free slot, no build once the running one is done
		manager._players[1]._spawnedUnitsMax = 0;
		// Waiting 130 frames lets any running build finish. After that the count may still fall
		// through deaths, but it must not rise.
		Do("frames 130");
		int count = manager._players[1]._units.Count;
		Do("frames 300");
		Assert.True(manager._players[1]._units.Count <= count);
	}

	[Fact]
	public void WinningPausesAndQuitLeadsToTheMenu()
	{
		Manager manager = StartGame(false);
		MovingUnit warrior = Build("Alpha1", "left");
		// Quit stays disabled until the match ends.
		Assert.False(Text("QuitButton").enabled);
		manager._bases[1].TakeDamage(500, warrior);
		Do("frames 1");
		Assert.Equal("You win!", Text("MiddleText").text);
		Assert.Contains("sound win", Printed);
		// A win moves the camera to (-13, 20, -13).
		Assert.Equal(new Vector3(-13, 20, -13), GameObject.Find("CameraBase").transform.position);
		Vector3 at = warrior.transform.position;
		// While paused, units do not move, and clicking a lane builds nothing.
		Do("hover left:5", "click", "frames 130");
		Assert.Equal(at, warrior.transform.position);
		Assert.Single(manager._players[0]._units);
		Do("hover QuitButton", "frames 1");
		Assert.Equal(new Color(1, 0, 0, 1), Text("QuitButton").material.color);
		Do("click", "frames 2");
		Assert.Contains("level Menu", Printed);
		Assert.NotNull(GameObject.Find("Start"));
	}

	[Fact]
	public void CameraFollowsTheAxes()
	{
		StartGame(false);
		// After 60 frames under these axes, the camera ends at (3, 20, -9), compared to three
		// decimal places.
		Do("axis Horizontal 1", "axis Vertical -0.5", "frames 60");
		Vector3 position = GameObject.Find("CameraBase").transform.position;
		Assert.Equal(3f, position.x, 3);
		Assert.Equal(20f, position.y, 3);
		Assert.Equal(-9f, position.z, 3);
	}

	[Fact]
	public void EffectsGoWhenTheirParticlesStop()
	{
		Manager manager = StartGame(false);
		manager._bases[0].TakeDamage(1, null);
		Do("frames 30");
		// The damage effect still exists after 30 frames and is gone on the 31st.
		Assert.NotNull(GameObject.Find("DamageFx(Clone)"));
		Do("frames 1");
		Assert.Null(GameObject.Find("DamageFx(Clone)"));
	}
}
