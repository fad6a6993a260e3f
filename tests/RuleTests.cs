/*
 * Tests the rules that the jobs rely on by calling game methods directly and setting fields, so
 * each refusal and branch is isolated: when a base refuses to build, how a lane answers hovers,
 * how a tile hands a unit to the next tile, how a healer picks its target and amount, and which
 * target a unit chooses. Each test starts a match with the Manager disabled and places any units
 * through Build.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

//the rules that the jobs rest on: their branches and refusals
public class RuleTests : Play
{
	[Fact]
	public void BuildUnitRefusesWhilePausedBuildingOutOfSlotsOrSpawnTaken()
	{
		Manager manager = StartGame(false);
		MovingUnit warrior = Build("Alpha1", "left");
		HomeBase home = manager._bases[0];
		// Each refusal is checked in turn (spawn tile taken, slots full at 12, game paused); a
		// build timer of zero or less means no build started.
		Lane("middle")[0].Occupy(warrior);
		home.BuildUnit(0, "middle");
		Assert.True(home._buildTimer <= 0);
		Lane("middle")[0].Release();
		manager._players[0]._spawnedUnits = 12;
		home.BuildUnit(0, "middle");
		Assert.True(home._buildTimer <= 0);
		manager._players[0]._spawnedUnits = 1;
		manager._paused = true;
		home.BuildUnit(0, "middle");
		Assert.True(home._buildTimer <= 0);
		manager._paused = false;
		// A type-2 build sets the timer to 2. While that build runs, a second request changes
		// neither the type nor the path.
		home.BuildUnit(2, "middle");
		Assert.Equal(2f, home._buildTimer);
		home.BuildUnit(1, "right");
		Assert.Equal(2, home._builtType);
		Assert.Equal("middle", home._buildPath);
		//BaseUpper spawns on the lane's last tile
		Lane("middle")[11].Occupy(warrior);
		manager._bases[1].BuildUnit(0, "middle");
		Assert.True(manager._bases[1]._buildTimer <= 0);
	}

	[Fact]
	public void LaneAnswersOnlyWithNoGUIElementHovered()
	{
		Manager manager = StartGame(false);
		// When a GUI element and a lane tile are hovered together, the lane neither shows text nor
		// builds.
		Do("hover WarriorButton left:5", "frames 1");
		Assert.Equal(string.Empty, Text("MouseOverText").text);
		Do("click", "frames 2");
		Assert.True(manager._bases[0]._buildTimer <= 0);
		manager._players[0]._spawnedUnits = 12;
		Do("hover left:5", "frames 1");
		Assert.Equal("NO UNIT SLOTS", Text("MouseOverText").text);
	}

	[Fact]
	public void NextGridOnlyOntoFreeInnerTilesOnceEntered()
	{
		StartGame(false);
		MovingUnit warrior = Build("Alpha1", "left");
		List<Grid> lane = Lane("left");
		warrior.SetTargetGrid(lane[5]);
		lane[5].NextGrid(warrior, false);
		Assert.Same(lane[5], warrior._targetGrid);
		// Each row is (tile, reverse flag, expected). Forward from 5 goes to 6 and reverse goes to
		// 4. Neither 23 forward nor 1 in reverse moves, because the next tile is a home end.
		int[,] steps = { { 5, 0, 6 }, { 5, 1, 4 }, { 23, 0, 23 }, { 1, 1, 1 } };
		for(int i = 0; i < steps.GetLength(0); i++)
		{
			warrior.SetTargetGrid(lane[steps[i, 0]]);
			lane[steps[i, 0]]._entered = true;
			lane[steps[i, 0]].NextGrid(warrior, steps[i, 1] == 1);
			Assert.Same(lane[steps[i, 2]], warrior._targetGrid);
		}
		warrior.SetTargetGrid(lane[5]);
		lane[5]._entered = true;
		// An occupied next tile also holds the unit in place.
		lane[6].Occupy(warrior);
		lane[5].NextGrid(warrior, false);
		Assert.Same(lane[5], warrior._targetGrid);
	}

	[Fact]
	public void HealerHealsTheMostWoundedUpToItsMissingHpForTwoMana()
	{
		Manager manager = StartGame(false);
		Healer healer = (Healer)Build("Alpha3", "left");
		MovingUnit warrior = Build("Alpha1", "left");
		warrior._preventMove = true;
		// The warrior is placed on the healer's tile, and both units are wounded.
		warrior.transform.position = healer._targetGrid.transform.position;
		warrior._hp = 20;
		healer._hp = 30;
		Do("frames 60");
		// The warrior gains 20 while the healer stays at 30, so the healer heals the other unit
		// rather than itself.
		Assert.Equal(40, warrior._hp);
		Assert.Equal(30, healer._hp);
		Assert.Contains("sound heal", Printed);
		healer._targetUnit = warrior;
		warrior._hp = 110;
		healer.Attack();
		// Healing stops at 120, so a unit at 110 gains only 10.
		Assert.Equal(120, warrior._hp);
		warrior._hp = 1;
		for(int i = 0; i < 4; i++)
		{
			healer.Attack();
		}
		// Four hits raise hp from 1 to 61, 15 per hit.
		Assert.Equal(61, warrior._hp);
		healer._targetUnit = manager._nodes1[0];
		healer.Attack();
		Assert.Equal(135, manager._nodes1[0]._hp);
	}

	[Fact]
	public void UnitsTargetPathMatchingEnemiesBeforeBuildings()
	{
		Manager manager = StartGame(false);
		MovingUnit archer = Build("Alpha2", "middle");
		manager._bases[1].BuildUnit(0, "left");
		Do("frames 122");
		MovingUnit enemy = (MovingUnit)manager._players[1]._units[0];
		Vector3 node = manager._nodes1[2].transform.position;
		// The enemy is 4 units from the node and the archer 2.
		archer.transform.position = node + new Vector3(2, 0, 0);
		enemy.transform.position = node + new Vector3(4, 0, 0);
		archer._preventMove = enemy._preventMove = true;
		Do("frames 1");
		// While the enemy is on a different lane, the node wins.
		Assert.Same(manager._nodes1[2], archer._targetUnit);
		enemy._path = "middle";
		Do("frames 1");
		// Once the enemy is on the archer's lane, the enemy is chosen.
		Assert.Same(enemy, archer._targetUnit);
	}

	[Fact]
	public void LosingOnesOwnBase()
	{
		Manager manager = StartGame(false);
		manager._bases[0].TakeDamage(500, null);
		Do("frames 1");
		Assert.Equal("You lost...", Text("MiddleText").text);
		// A loss sends the camera to (13, 20, 13), mirroring the win position.
		Assert.Equal(new Vector3(13, 20, 13), GameObject.Find("CameraBase").transform.position);
		Assert.True(manager._paused);
		Assert.True(Text("QuitButton").enabled);
		Assert.DoesNotContain("sound win", Printed);
	}
}
