using UnityEngine;
using Xunit;

// The stand-in's scene is one static world, so the tests run one at a time, each from an empty
// scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest() {
		Engine.Reset();
	}

	// A named object at (x, y) with a component of type T.
	protected static T Make<T>(string name, float x = 0, float y = 0) where T : Component, new() {
		GameObject obj = new GameObject();
		obj.name = name;
		obj.transform.position = new Vector3(x, y, 0);
		return obj.AddComponent<T>();
	}

	protected static Sprite Blank(float width, float height) {
		return new Sprite { size = new Vector2(width, height) };
	}

	// The player as the game joins it: a body with Controller, Health and EndGameOnDestroy, and the
	// "Sprite" child that animates it; and the main camera at the origin.
	protected static GameObject Player(float x = 0, float y = 0) {
		GameObject player = Make<Rigidbody2D>("Player", x, y).gameObject;
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<SpriteRenderer>().sprite = Blank(1, 1);
		Controller controller = player.AddComponent<Controller>();
		controller.moveSpeed = 10;
		controller.airMoveSpeed = 1;
		controller.jumpSpeed = 5;
		controller.restiness = 0.5f;
		Health health = player.AddComponent<Health>();
		health.StartingHealth = 10;
		health.barOutline = health.barBackground = Blank(1, 0.2f);
		health.barLength = 1;
		player.AddComponent<EndGameOnDestroy>().endGameScene = "GameOverScene";
		GameObject sprite = Make<Animator>("Sprite", x, y).gameObject;
		sprite.transform.parent = player.transform;
		sprite.AddComponent<SpriteRenderer>();
		sprite.AddComponent<CharAnimScript>();
		sprite.AddComponent<CharCombatAnimScript>();
		Make<Camera>("Main Camera");
		return player;
	}

	// A static box collider, 40 wide and 1 tall.
	protected static BoxCollider2D Ground(float x, float y) {
		BoxCollider2D ground = Make<BoxCollider2D>("Ground", x, y);
		ground.size = new Vector2(40, 1);
		return ground;
	}
}
