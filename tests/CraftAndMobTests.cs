/*
 * Exercises a crafting recipe row and a zombie mob in a fresh scene built before each test. The
 * recipe tests check what a row shows for its result item, its layout widths and how its colours
 * follow the craftable and selected flags. The mob tests check aging under light, path weights
 * taken from the brightest light, attack damage, the spawn light range and a jump that lasts one
 * update.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CraftAndMobTests
{
	public CraftAndMobTests()
	{
		// xUnit makes a new instance for each test, so every test starts from a new scene.
		Scene.New();
		// The offset is static and the path weight test lowers it, so it is reset here to keep
		// light-based results from depending on test order.
		SunLightController.CurrentLightLevelOffset = 0;
	}

	[Fact]
	public void RecipeRowShowsTheResultAsItsItem()
	{
		var atlas = Host.Asset("Items").AddComponent<UIAtlas>();
		var row = Scene.Load(Scene.CraftRow());
		var recipe = new Recipe { CraftingResult = new ItemStack(64, 1, 0) };
		row.Init(recipe, item => atlas, 400, 3, false);
		Assert.Equal("Wooden Door", row.Text);
		Assert.Equal("324", row.ToolBtn.Icon.spriteName);
		Assert.Same(atlas, row.ToolBtn.Icon.atlas);
		Assert.Equal("3", row.ToolBtn.CountLabel.text);
		// The label gets 305 of the 400 passed to Init, and the result width computed back from
		// that label width is the full 400.
		Assert.Equal(305, row.Label.width);
		Assert.Equal(400f, row.CalculateResultWidth(row.Label.width));
		// The collider is centred at half the row width, 400 / 2 = 200, and is as wide as the row.
		Assert.Equal(new Vector3(200, 0, 0), row.GetComponent<BoxCollider>().center);
		Assert.Equal(400f, row.GetComponent<BoxCollider>().size.x);
		Assert.Same(recipe, row.GetValue<Recipe>());
		// Before the flags are set the label is gray; making the row craftable and unselected
		// turns the label white and the background gray.
		Assert.Equal(Color.gray, row.Label.color);
		row.CanBeCrafted = true;
		row.Selected = false;
		Assert.Equal(Color.white, row.Label.color);
		Assert.Equal(Color.gray, row.Background.color);
	}

	[Fact]
	public void RecipeRowOfAnItemWithNoCountShowsNone()
	{
		var row = Scene.Load(Scene.CraftRow());
		// A stale count is planted so the test shows that Init with a count of 0 clears it to
		// empty text.
		row.ToolBtn.CountLabel.text = "9";
		row.Init(new Recipe { CraftingResult = new ItemStack(355, 1, 0) }, item => null, 300, 0, true);
		Assert.Equal("Bed", row.Text);
		Assert.Equal("355", row.ToolBtn.Icon.spriteName);
		Assert.Equal(string.Empty, row.ToolBtn.CountLabel.text);
	}

	[Fact]
	public void MobAgesFasterInTheLightAndWarnsWithoutAttackAnimation()
	{
		// Only the block under the second zombie gets light; the first stands on default block
		// data.
		Entity.Map.SetBlockData(5, 64, 5, new BlockData { SkyLight = 12, BlockLight = 2 });
		var log = new StringWriter();
		var console = Console.Out;
		// Output is captured only while the zombies are created, because that is when the missing
		// attack animation warning is printed.
		Console.SetOut(log);
		var dark = Scene.Zombie(new Vector3(0, 64, 0));
		var lit = Scene.Zombie(new Vector3(5, 64, 5));
		Console.SetOut(console);
		// After two steps the dark zombie has age 2 and the lit one age 6, three times as fast.
		Host.Step(0.02f, 2);
		Assert.Contains("Mob Zombie has not attack animation", log.ToString());
		Assert.Equal(2, dark.Age);
		Assert.Equal(6, lit.Age);
	}

	[Fact]
	public void PathWeightFallsWithTheBrightestLight()
	{
		var mob = Scene.Zombie(Vector3.zero);
		Entity.Map.SetBlockData(1, 2, 3, new BlockData { SkyLight = 12, BlockLight = 3 });
		Entity.Map.SetBlockData(1, 2, 4, new BlockData { SkyLight = 2, BlockLight = 9 });
		SunLightController.CurrentLightLevelOffset = -3;
		// The expectations fit the brighter of sky light lowered by the offset and block light: 12
		// - 3 = 9 beats 3, and block light 9 beats 2 - 3.
		Assert.Equal(0.5f - 9 / 15f, mob.GetBlockPathWeight(1, 2, 3), 4);
		Assert.Equal(0.5f - 9 / 15f, mob.GetBlockPathWeight(1, 2, 4), 4);
		// A block that was never set gives a light of 1 here.
		Assert.Equal(0.5f - 1 / 15f, mob.GetBlockPathWeight(9, 9, 9), 4);
	}

	[Fact]
	public void MobIsAMonsterThatHitsForThree()
	{
		var mob = Scene.Zombie(Vector3.zero);
		var target = Host.Asset("Pig").AddComponent<Entity>();
		mob.AttackEntityAsMob(target);
		Assert.Equal(17, target.Health);
		Assert.Equal(CreatureType.Monster, mob.CreatureType);
		Assert.Equal(1, mob.GetMinRequiredSpawnLight());
		Assert.Equal(8, mob.GetMaxRequiredSpawnLight());
	}

	[Fact]
	public void JumpLastsOneUpdate()
	{
		var mob = Scene.Zombie(Vector3.zero);
		var jump = new JumpEntityHelper(mob);
		// The first DoJump after SetJumping sets IsJumping, and the next DoJump clears it again.
		jump.SetJumping();
		jump.DoJump();
		Assert.True(mob.IsJumping);
		jump.DoJump();
		Assert.False(mob.IsJumping);
	}
}
