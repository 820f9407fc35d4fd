/*
 * Tests the level scripts: camera-freeze triggers, the sword pickup, the intro and action exits,
 * the credits and game-over screens, the escape menu and menu buttons. Input is fed through
 * Engine.held, Engine.axes, Engine.mousePosition and Engine.clickedButton. Each test steps with
 * Engine.Run and reads Engine.loadedLevel, Engine.gui, Engine.quit, Time.timeScale or transforms.
 * Screen and GrowsFromItsBottomEdgeThenLoads are shared by the two animated-screen tests. Click
 * sets the pressed button and runs the step that sees it.
 */
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void CameraFollowsHoldsXWhileFollowingYAndFollowsAgainOnLeaving() {
		GameObject player = Make<Rigidbody2D>("Player").gameObject;
		player.AddComponent<BoxCollider2D>();
		FollowOther follow = Make<FollowOther>("Main Camera");
		follow.other = player;
		follow.yOffset = 1;
		Trigger<FreezeCameraX>(5, 0);
		Trigger<FreezeCameraXmomentary>(20, 0);
		Engine.Run(1);
		// yOffset 1 puts the camera one unit above the player at the origin.
		CameraAt(0, 1);
		player.transform.position = new Vector3(5, 0, 0);
		Engine.Run(1);
		player.transform.position = new Vector3(7, 3, 0);
		Engine.Run(40);
		// After entering FreezeCameraX at x 5, the camera's x stays at 5 while its y follows the
		// player: 3 + yOffset 1 = 4.
		CameraAt(5, 4);
		player.transform.position = new Vector3(20, 0, 0);
		Engine.Run(1);
		player.transform.position = new Vector3(30, 0, 0);
		Engine.Run(1);
		// Passing the FreezeCameraXmomentary trigger at 20 releases the hold, so at x 30 the
		// camera is back over the player at (30, 1).
		CameraAt(30, 1);
	}

	[Fact]
	public void SwordPickupReplacesThePlayerWithTheCombatPlayer() {
		GameObject player = Player(2, 0);
		FollowOther follow = GameObject.Find("Main Camera").AddComponent<FollowOther>();
		follow.other = player;
		GameObject combatPlayer = new GameObject();
		Engine.MakePrefab(combatPlayer);
		PickUpSword pickup = Trigger<PickUpSword>(2, 0);
		pickup.combatPlayer = combatPlayer.transform;
		Engine.Run(2);
		GameObject newPlayer = GameObject.Find("Player");
		// Unity's overloaded == makes destroyed objects compare equal to null, so this checks that
		// both the old player and the pickup were destroyed.
		Assert.True(player == null && pickup == null && newPlayer != null);
		Assert.Equal(new Vector3(2, 0, 0), newPlayer.transform.position);
		// The camera follower must now target the new object found under the name Player.
		Assert.Same(newPlayer, follow.other);
		// No SpriteRenderer may remain at all, including the old player's and its Sprite child's.
		Assert.Empty(Object.FindObjectsOfType<SpriteRenderer>());
		// Picking up the sword loads no level.
		Assert.Null(Engine.loadedLevel);
	}

	[Fact]
	public void IntroExitChoosesPlatformingWhileTheEnemyLivesAndKeepsTheChoiceThroughTheCredits() {
		Player();
		Mortal("Enemy", 10, 0);
		ChoiceState choice = Make<ChoiceState>("Choice");
		Persist music = Make<Persist>("Music");
		Trigger<EndIntroLevelRight>(0, 0);
		Engine.Run(2);
		Assert.Equal("Credits Scene", Engine.loadedLevel);
		// The choice and music objects must survive the load, while the enemy must not.
		Assert.True(choice != null && music != null && GameObject.Find("Enemy") == null);
		// A living enemy selects PlatformingLevel.
		Assert.Equal("PlatformingLevel", ChoiceState.instance.levelToLoad);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void IntroExitChoosesActionWhenTheEnemyIsGoneOrDead(bool deadEnemy) {
		Player();
		if (deadEnemy) {
			// With deadEnemy an enemy exists but starts at 0 health; otherwise no Enemy exists at
			// all. Both cases must pick ActionLevel.
			Mortal("Enemy", 10, 0).StartingHealth = 0;
		}
		Make<ChoiceState>("Choice");
		Trigger<EndIntroLevelRight>(0, 0);
		Engine.Run(1);
		Assert.Equal("ActionLevel", ChoiceState.instance.levelToLoad);
	}

	[Fact]
	public void ActionLevelExitLoadsTheMenuWithoutGameOver() {
		Player();
		Trigger<EndActionLevel>(0, 0);
		// The loaded level must be MenuScene, not the GameOverScene that Player gives
		// EndGameOnDestroy.
		Engine.Run(3);
		Assert.Equal("MenuScene", Engine.loadedLevel);
	}

	[Fact]
	public void DestroyedPlayerLoadsTheGameOverScene() {
		// Player sets EndGameOnDestroy's scene to GameOverScene, which is what must load here.
		Object.Destroy(Player());
		Engine.Run(1);
		Assert.Equal("GameOverScene", Engine.loadedLevel);
	}

	// A screen sprite 10 tall at y scale 2: 20 tall, its bottom edge at -10.
	static T Screen<T>() where T : MonoBehaviour, new() {
		T screen = Make<T>("Screen");
		screen.gameObject.AddComponent<SpriteRenderer>().sprite = Blank(10, 10);
		screen.transform.localScale = new Vector3(1, 2, 1);
		return screen;
	}

	// Halfway through its growth the screen's bottom edge is where it was; after 2 s the level loads.
	static void GrowsFromItsBottomEdgeThenLoads(Component screen, string level) {
		// With lerpTime 1 and startPercent 0.4, the y scale 25 steps in is expected between 1 and
		// 1.5.
		Engine.Run(25);
		Assert.InRange(screen.transform.localScale.y, 1, 1.5f);
		// At y scale s the sprite is 10 * s tall, so its bottom is y - 5 * s. The expected -10 is
		// the bottom at the start: 0 - 5 * 2.
		Assert.Equal(-10, screen.transform.position.y - 5 * screen.transform.localScale.y, 3);
		// After 101 steps in all, the level must be loaded.
		Engine.Run(76);
		Assert.Equal(level, Engine.loadedLevel);
	}

	[Fact]
	public void CreditsGrowFromTheirBottomEdgeThenLoadTheChosenLevel() {
		// The credits load whatever level ChoiceState holds.
		Make<ChoiceState>("Choice").levelToLoad = "ActionLevel";
		CreditScreenAnimate credits = Screen<CreditScreenAnimate>();
		credits.lerpTime = 1;
		credits.readTime = 1;
		credits.startPercent = 0.4f;
		GrowsFromItsBottomEdgeThenLoads(credits, "ActionLevel");
	}

	[Fact]
	public void GameOverScreenGrowsFromItsBottomEdgeThenLoadsTheMenu() {
		GameOverSceneAnimate gameOver = Screen<GameOverSceneAnimate>();
		gameOver.lerpTime = 1;
		gameOver.readTime = 1;
		gameOver.startPercent = 0.4f;
		GrowsFromItsBottomEdgeThenLoads(gameOver, "MenuScene");
	}

	[Fact]
	public void EscapeMenuPausesResumesQuitsAndGoesToTheMenu() {
		Player();
		Make<EscapeMenu>("Escape Menu");
		// Holding Escape for a step opens the menu, sets timeScale to 0 and lists the four labels
		// in this order.
		Engine.held.Add("Escape");
		Engine.Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "Paused", "Main Menu", "Exit", "Resume" }, Engine.gui);
		// Resume restores timeScale 1 at once, but the labels leave Engine.gui only after another
		// step.
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Engine.Run(1);
		Assert.Empty(Engine.gui);

		// Escape is released for one step before it is pressed again.
		Engine.held.Clear();
		Engine.Run(1);
		Engine.held.Add("Escape");
		Engine.Run(1);
		Click("Exit");
		// Exit only sets Engine.quit. Main Menu is then clicked in the same menu and loads
		// MenuScene after two steps.
		Assert.True(Engine.quit);
		Click("Main Menu");
		Engine.Run(2);
		Assert.Equal("MenuScene", Engine.loadedLevel);
	}

	[Fact]
	public void EscapeDoesNothingWhilePausedSoResumeRestoresTheScaleBeforeIt() {
		Make<EscapeMenu>("Escape Menu");
		// The scale is 0.5 before opening. The second Escape press while paused must not replace
		// it, so Resume gives 0.5 and not 0.
		Time.timeScale = 0.5f;
		Engine.held.Add("Escape");
		Engine.Run(1);
		Engine.held.Clear();
		Engine.Run(1);
		Engine.held.Add("Escape");
		Engine.Run(1);
		Click("Resume");
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void MenuButtonShowsItsHoverSpriteAndLoadsItsLevelOnClick() {
		Make<Camera>("Main Camera");
		BoxCollider2D button = Make<BoxCollider2D>("Play");
		SpriteRenderer renderer = button.gameObject.AddComponent<SpriteRenderer>();
		Sprite normal = renderer.sprite = Blank(1, 1);
		HoverImageChanger hover = button.gameObject.AddComponent<HoverImageChanger>();
		hover.hover = Blank(1, 1);
		button.gameObject.AddComponent<LoadLevelOnClick>().level = "ActionLevel";
		// This screen point is expected to fall on the button at the origin, as the main camera
		// sees it.
		Vector3 overButton = new Vector3(400, 300, 0);
		Engine.mousePosition = overButton;
		Engine.Run(1);
		Assert.Same(hover.hover, renderer.sprite);
		Engine.mousePosition = new Vector3();
		Engine.Run(1);
		Assert.Same(normal, renderer.sprite);
		Engine.mousePosition = overButton;
		// Mouse0 is held for one step and then released, and the level must be loaded after the
		// release step.
		Engine.held.Add("Mouse0");
		Engine.Run(1);
		Engine.held.Clear();
		Engine.Run(1);
		Assert.Equal("ActionLevel", Engine.loadedLevel);
	}

	static void Click(string button) {
		// The button counts as clicked only during a step, so Click runs one.
		Engine.clickedButton = button;
		Engine.Run(1);
	}
}
