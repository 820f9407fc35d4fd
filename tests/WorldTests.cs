/*
 * Tests the world and editor scripts: the moving platform, palette colouring, tree generation,
 * proximity activation, key-driven sprite and controller switching, and the grid gizmo. Each test
 * builds a small scene, steps it with Engine.Run or draws it with Engine.DrawGizmos, and asserts
 * positions, colours, sprites or the lines recorded in Engine.gizmoLines. Receiver is the shared
 * helper. It makes a SpriteRenderer whose ColorReceiver is limited to the given palette slots.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
	[Fact]
	public void MovingPlatformRisesBySpeedEachFrameAndTurnsAtItsBounds() {
		MovingPlatform platform = Make<MovingPlatform>("Platform");
		platform.speed = 0.5f;
		platform.yOffsetUp = 1;
		platform.yOffsetDown = 1;
		List<float> heights = new List<float>();
		for (int i = 0; i < 9; i++) {
			Engine.Run(1);
			heights.Add(platform.transform.position.y);
		}
		// With speed 0.5 and offsets of 1 up and 1 down, the height climbs to 1 and holds one step
		// while turning. It then falls to -1, holds one step, and rises again.
		Assert.Equal(new[] { 0.5f, 1, 1, 0.5f, 0, -0.5f, -1, -1, -0.5f }, heights);
	}

	[Fact]
	public void ReceiversTakeAColourOfTheirSlotsFromTheActivePalette() {
		ColorManager manager = Make<ColorManager>("Colors");
		// The palette is chosen by id, so day's all-white colours must not appear.
		manager.activePalette = "night";
		ColorPalette day = manager.gameObject.AddComponent<ColorPalette>();
		day.id = "day";
		day.A = day.B = day.C = new Color(1, 1, 1, 1);
		ColorPalette night = manager.gameObject.AddComponent<ColorPalette>();
		night.id = "night";
		night.A = new Color(1, 0, 0, 1);
		night.B = new Color(0, 1, 0, 1);
		night.C = new Color(0, 0, 1, 1);
		SpriteRenderer one = Receiver(ColorPalette.ColorSlot.B);
		SpriteRenderer two = Receiver(ColorPalette.ColorSlot.A, ColorPalette.ColorSlot.C);
		Engine.Run(1);
		Assert.Equal(night.B, one.color);
		// A receiver with two slots gets one of them, and which one is not fixed.
		Assert.Contains(two.color, new[] { night.A, night.C });
	}

	static SpriteRenderer Receiver(params ColorPalette.ColorSlot[] slots) {
		SpriteRenderer renderer = Make<SpriteRenderer>("Tile");
		renderer.gameObject.AddComponent<ColorReceiver>().possibleColors = slots;
		return renderer;
	}

	[Fact]
	public void TreesStandOnTheGroundSpacedApartWithHeightsInRange() {
		Engine.layers[8] = "Ground";
		// The ground is 1 tall at y 0, so its top is at 0.5, where each tree's bottom must sit.
		Ground(0, 0).gameObject.layer = 8;
		TreeGenerator generator = Make<TreeGenerator>("Trees");
		SpriteRenderer background = Make<SpriteRenderer>("Background");
		// The 30-wide background under the generator bounds tree x positions to -15..15.
		background.sprite = Blank(30, 10);
		background.transform.parent = generator.transform;
		SpriteRenderer template = Make<SpriteRenderer>("Tree");
		template.sprite = Blank(1, 4);
		Engine.MakePrefab(template.gameObject);
		generator.treeTemplates = new[] { template.transform };
		generator.nTrees = 6;
		generator.heightRange = new Vector2(2, 3);
		generator.minSpacing = 2;
		Engine.Run(1);
		SpriteRenderer[] trees = Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name == "Tree(Clone)").ToArray();
		Assert.Equal(6, trees.Length);
		foreach (SpriteRenderer tree in trees) {
			// The tree sprite is 4 tall, so a height of 2 to 3 means a scale of 0.5 to 0.75.
			Assert.InRange(tree.bounds.size.y, 2, 3);
			Assert.Equal(0.5f, tree.bounds.min.y, 4);
			Assert.InRange(tree.transform.position.x, -15, 15);
			// The x scale equals the y scale up to its sign, so a tree may be mirrored but not
			// stretched.
			Assert.Equal(tree.transform.localScale.y, Mathf.Abs(tree.transform.localScale.x));
			// Every pair of trees is at least minSpacing 2 apart.
			Assert.All(trees.Where(other => other != tree), other => Assert.True(Mathf.Abs(other.transform.position.x - tree.transform.position.x) >= 2));
		}
	}

	[Fact]
	public void ProximityEnablesTheComponentWithinRangeAndDisablesItOutside() {
		ActivateComponentOnGameObjectProximity proximity = Make<ActivateComponentOnGameObjectProximity>("Spawner");
		// GroundTag serves only as the component to switch.
		GroundTag component = proximity.gameObject.AddComponent<GroundTag>();
		proximity.ToActivate = component;
		proximity.ActivationDistance = 3;
		// With Disable set, leaving the 3-unit range switches the component off again.
		proximity.Disable = true;
		Transform target = Make<BoxCollider2D>("Player", 10, 0).transform;
		proximity.Target = target.gameObject;
		Engine.Run(1);
		// The target starts 10 away, so the component is off after the first step.
		Assert.False(component.enabled);
		target.position = new Vector3(2, 0, 0);
		Engine.Run(1);
		Assert.True(component.enabled);
		target.position = new Vector3(10, 0, 0);
		Engine.Run(1);
		Assert.False(component.enabled);
	}

	[Fact]
	public void DirectionSpritesFollowTheHeldKeyAndStandWhenItIsReleased() {
		BravelixSpriteAnimator animator = Make<BravelixSpriteAnimator>("Bravelix");
		SpriteRenderer renderer = animator.gameObject.AddComponent<SpriteRenderer>();
		animator.leftMoveSprite = Blank(1, 1);
		animator.rightMoveSprite = Blank(1, 1);
		animator.standingSprite = Blank(1, 1);
		Engine.held.Add("A");
		Engine.Run(1);
		Assert.Same(animator.leftMoveSprite, renderer.sprite);
		// With both keys held the sprite is not checked. After A is released, D alone gives the
		// right sprite.
		Engine.held.Add("D");
		Engine.Run(1);
		Engine.held.Remove("A");
		Engine.Run(1);
		Assert.Same(animator.rightMoveSprite, renderer.sprite);
		Engine.held.Remove("D");
		Engine.Run(1);
		Assert.Same(animator.standingSprite, renderer.sprite);
	}

	[Fact]
	public void AnimatorUsesTheOtherControllerWhileUpIsHeld() {
		Animator animator = Make<Animator>("Bravelix");
		RuntimeAnimatorController walking = new RuntimeAnimatorController();
		animator.runtimeAnimatorController = walking;
		animationswitcher switcher = animator.gameObject.AddComponent<animationswitcher>();
		switcher.otherController = new RuntimeAnimatorController();
		// Holding UpArrow swaps in otherController, and releasing it restores the controller
		// assigned before.
		Engine.held.Add("UpArrow");
		Engine.Run(1);
		Assert.Same(switcher.otherController, animator.runtimeAnimatorController);
		Engine.held.Clear();
		Engine.Run(1);
		Assert.Same(walking, animator.runtimeAnimatorController);
	}

	[Fact]
	public void EnabledGridDrawsLinesAtMultiplesOfItsCellAroundTheSceneCamera() {
		SnapToGrid grid = Make<SnapToGrid>("Grid");
		grid.width = 2;
		Camera view = Make<Camera>("Scene Camera", 3.1f, -1);
		Engine.DrawGizmos(view);
		// A disabled grid draws no lines.
		Assert.Empty(Engine.gizmoLines);
		grid.setEnabled(true);
		Engine.DrawGizmos(view);
		// Lines with the same y at both ends are rows. All others count as columns, keyed by their
		// start x.
		Vector3[][] rows = Engine.gizmoLines.Where(line => line[0].y == line[1].y).ToArray();
		float[] columns = Engine.gizmoLines.Except(rows).Select(line => line[0].x).ToArray();
		// Rows lie on multiples of 2.5 and columns on multiples of width 2. Together they span
		// more than 790 above and below the camera's y and more than 1190 either side of its x.
		Assert.All(rows, line => Assert.Equal(0, line[0].y % 2.5f));
		Assert.All(columns, x => Assert.Equal(0, x % 2));
		Assert.True(rows.Min(line => line[0].y) < -1 - 790 && rows.Max(line => line[0].y) > -1 + 790);
		Assert.True(columns.Min() < 3.1f - 1190 && columns.Max() > 3.1f + 1190);
	}
}
