using System;
using UnityEngine;

// The start: plays the intro level through the stand-in of the Unity engine. It does the
// engine's part only, building the scenes that Unity would load, and asserts nothing.
public static class Program
{
	/// <summary>
	/// Only the size is set, and SpriteRenderer.bounds scales it by world scale, so a 1×1 sprite on
	/// an unscaled object spans one world unit.
	/// </summary>
	static Sprite Blank(float width, float height) {
		return new Sprite { size = new Vector2(width, height) };
	}

	static GameObject Named(string name, float x, float y) {
		GameObject obj = new GameObject();
		obj.name = name;
		obj.transform.position = new Vector3(x, y, 0);
		return obj;
	}

	// A body with a collider, a sprite, Health, and the "Sprite" child that animates it.
	static GameObject Character(string name, float x, float y) {
		GameObject character = Named(name, x, y);
		character.AddComponent<Rigidbody2D>();
		character.AddComponent<BoxCollider2D>();
		character.AddComponent<SpriteRenderer>().sprite = Blank(1, 1);
		Health health = character.AddComponent<Health>();
		health.StartingHealth = 10;
		health.barOutline = health.barBackground = Blank(1, 0.2f);
		health.barLength = 1;
		GameObject sprite = Named("Sprite", x, y);
		// The parent setter keeps the world position, so this child, built at the same (x, y),
		// ends with a zero localPosition and follows the body.
		sprite.transform.parent = character.transform;
		sprite.AddComponent<SpriteRenderer>().sprite = Blank(1, 1);
		sprite.AddComponent<Animator>();
		return character;
	}

	static void BuildIntroLevel() {
		GameObject ground = Named("Ground", 0, 0);
		ground.layer = LayerMask.NameToLayer("Ground");
		ground.AddComponent<BoxCollider2D>().size = new Vector2(60, 1);

		GameObject player = Character("Player", 0, 1);
		Controller controller = player.AddComponent<Controller>();
		controller.moveSpeed = 50;
		controller.airMoveSpeed = 10;
		controller.jumpSpeed = 8;
		controller.restiness = 0.8f;
		CharacterPhysics physics = player.AddComponent<CharacterPhysics>();
		physics.airDrag = 0.95f;
		physics.groundDrag = 0.9f;
		player.AddComponent<EndGameOnDestroy>().endGameScene = "GameOverScene";
		// Index 0 is the "Sprite" child, the only one Character attaches.
		GameObject sprite = player.transform.GetChild(0).gameObject;
		sprite.AddComponent<CharAnimScript>();
		sprite.AddComponent<CharCombatAnimScript>();

		GameObject camera = Named("Main Camera", 0, 0);
		camera.AddComponent<Camera>();
		FollowOther follow = camera.AddComponent<FollowOther>();
		follow.other = player;
		follow.yOffset = 2;

		GameObject enemy = Character("Enemy", -15, 1);
		enemy.layer = LayerMask.NameToLayer("Enemy");
		AgressiveAI ai = enemy.AddComponent<AgressiveAI>();
		ai.speed = 5;
		ai.chaseDistance = 3;

		Named("Choice", 0, 0).AddComponent<ChoiceState>();

		BoxCollider2D exit = Named("Exit", 20, 1).AddComponent<BoxCollider2D>();
		exit.isTrigger = true;
		exit.size = new Vector2(1, 10);
		exit.gameObject.AddComponent<EndIntroLevelRight>();
	}

	static void BuildCreditsScene() {
		GameObject credits = Named("Credits", 0, 0);
		credits.AddComponent<SpriteRenderer>().sprite = Blank(16, 10);
		CreditScreenAnimate animate = credits.AddComponent<CreditScreenAnimate>();
		animate.lerpTime = 1;
		animate.readTime = 1;
		animate.startPercent = 0.2f;
	}

	public static void Main() {
		// These names must be set before the first frame ends, when BuildIntroLevel calls
		// NameToLayer; otherwise "Ground" gives -1.
		Engine.layers[8] = "Ground";
		Engine.layers[9] = "Environment";
		Engine.layers[10] = "Enemy";
		Engine.levels["IntroLevel"] = BuildIntroLevel;
		Engine.levels["Credits Scene"] = BuildCreditsScene;

		// Run right, with the mouse ahead of the player.
		Engine.axes["Horizontal"] = 1;
		// On the 800×600 screen this point maps to (800 − 400) × 10 / 600 ≈ 6.7 world units right
		// of the camera, at its height.
		Engine.mousePosition = new Vector3(Screen.width, Screen.height / 2, 0);
		Application.LoadLevel("IntroLevel");

		string level = null;
		Vector3 playerAt = new Vector3(), cameraAt = new Vector3();
		// Ends after 1000 frames (20 s at 0.02 s each) or once another level loads, even one with
		// no builder, which Engine loads empty.
		for (int frame = 0; frame < 1000 && (level == null || level == "IntroLevel" || level == "Credits Scene"); frame++) {
			Engine.Run(1);
			GameObject player = GameObject.Find("Player");
			// Once the player is gone, the last positions seen are kept for the final line.
			if (player != null) {
				playerAt = player.transform.position;
				cameraAt = GameObject.Find("Main Camera").transform.position;
			}
			if (Engine.loadedLevel != level) {
				level = Engine.loadedLevel;
				Console.WriteLine("Level loaded: " + level);
			}
		}
		Console.WriteLine("The player ended the intro level at " + playerAt + ", the camera at " + cameraAt + ".");
	}
}
