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

	// A body named name with a collider, a sprite, 10 HP and the "Sprite" child that Health's death
	// needs.
	protected static Health Mortal(string name, float x = 0, float y = 0) {
		Health health = Make<Rigidbody2D>(name, x, y).gameObject.AddComponent<Health>();
		health.gameObject.AddComponent<BoxCollider2D>();
		health.gameObject.AddComponent<SpriteRenderer>().sprite = Blank(1, 1);
		health.StartingHealth = 10;
		health.barOutline = health.barBackground = Blank(1, 0.2f);
		health.barLength = 1;
		Animator animator = Make<Animator>("Sprite", x, y);
		animator.transform.parent = health.transform;
		animator.gameObject.AddComponent<SpriteRenderer>();
		return health;
	}

	// The player as the game joins it: a mortal body with Controller and EndGameOnDestroy, its
	// "Sprite" child animating it; and the main camera at the origin.
	protected static GameObject Player(float x = 0, float y = 0) {
		GameObject player = Mortal("Player", x, y).gameObject;
		Controller controller = player.AddComponent<Controller>();
		controller.moveSpeed = 10;
		controller.airMoveSpeed = 1;
		controller.jumpSpeed = 5;
		controller.restiness = 0.5f;
		player.AddComponent<EndGameOnDestroy>().endGameScene = "GameOverScene";
		GameObject sprite = player.transform.GetChild(0).gameObject;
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

	// A unit trigger box carrying T.
	protected static T Trigger<T>(float x, float y) where T : Component, new() {
		BoxCollider2D trigger = Make<BoxCollider2D>(typeof(T).Name, x, y);
		trigger.isTrigger = true;
		return trigger.gameObject.AddComponent<T>();
	}

	protected static void CameraAt(float x, float y) {
		Assert.Equal(new Vector3(x, y, 0), GameObject.Find("Main Camera").transform.position);
	}
}
