/*
 * Tests the enemy behaviours and the arena through small scenes. Each test places objects,
 * advances the world with Engine.Run, and asserts velocities, layers, spawned clones or the camera
 * position. The arena tests share ArenaAndPlayer and MovePlayer. ArenaAndPlayer wires a player, a
 * camera that follows it, an arena with three prefabs, and a door with a gate as its child.
 * MovePlayer looks up the object named Player each time it is called. SceneTest's constructor
 * calls Engine.Reset, so every test starts from an empty world.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
	[Fact]
	public void AggressiveEnemyChasesHopsWhenStoppedWandersAndLeavesItsLayerWhenDead() {
		// Names layer 9 so the dead enemy can later be expected on it.
		Engine.layers[9] = "Environment";
		Health enemy = Mortal("Enemy");
		AgressiveAI ai = enemy.gameObject.AddComponent<AgressiveAI>();
		ai.speed = 10;
		ai.chaseDistance = 5;
		Transform player = Make<BoxCollider2D>("Player", -3, 0).transform;
		Rigidbody2D body = enemy.rigidbody2D;
		Engine.Run(2);
		// The player at -3 is within chaseDistance 5, so the expected x velocity is -10 *
		// fixedStep, toward the player, with a y of 8.
		Assert.Equal(new Vector2(-10 * Engine.fixedStep, 8), body.velocity);
		player.position = new Vector3(100, 0, 0);
		Engine.Run(1);
		// With the player 100 away, the check |vx + 10 * fixedStep| = 10 * fixedStep holds for vx
		// = 0 or vx = -20 * fixedStep.
		Assert.Equal(10 * Engine.fixedStep, Mathf.Abs(body.velocity.x + 10 * Engine.fixedStep), 4);
		enemy.HP = 0;
		Engine.Run(1);
		// After death the expected layer is 9, the one named Environment.
		Assert.Equal(9, enemy.gameObject.layer);
	}

	[Fact]
	public void PatrolTurnsBackAfterPassingEachBound() {
		PatrolAI patrol = Make<PatrolAI>("Guard");
		patrol.gameObject.AddComponent<Rigidbody2D>();
		patrol.MinX = -1;
		patrol.MaxX = 1;
		patrol.MovementForce = 50;
		List<float> turns = new List<float>();
		float before = 0;
		for (int i = 0; i < 100; i++) {
			Engine.Run(1);
			float velocity = patrol.rigidbody2D.velocity.x;
			// A sign change from the last non-zero velocity marks a turn, and the x where it
			// happened is recorded.
			if (velocity * before < 0) {
				turns.Add(patrol.transform.position.x);
			}
			// A zero velocity keeps the previous direction, so a stop neither hides a turn nor
			// counts as one.
			before = velocity == 0 ? before : velocity;
		}
		// The first three turns must lie past -1, then past 1, then past -1 again, so the guard
		// overshoots each bound before reversing. Fewer than three turns makes the indexer throw.
		Assert.True(turns[0] < -1 && turns[1] > 1 && turns[2] < -1);
	}

	[Fact]
	public void RangedEnemyMovesAwayFromANearbyPlayer() {
		RangedAI ai = Make<RangedAI>("Archer");
		ai.gameObject.AddComponent<Rigidbody2D>();
		ai.speed = 10;
		ai.runDistance = 5;
		Transform player = Make<BoxCollider2D>("Player", -3, 0).transform;
		Engine.Run(2);
		// The player at -3 is within runDistance 5, so the expected x velocity is +10 * fixedStep,
		// away from it.
		Assert.Equal(10 * Engine.fixedStep, ai.rigidbody2D.velocity.x);
		player.position = new Vector3(3, 0, 0);
		Engine.Run(4);
		// Once the player is on the right at 3, the expected x velocity after four steps is -10 *
		// fixedStep.
		Assert.Equal(-10 * Engine.fixedStep, ai.rigidbody2D.velocity.x, 4);
	}

	// An arena at the origin over a door and its gate, spawning two weak, a strong and a ranged
	// enemy within x -1..1 and y 2..3; a player to its right, followed by the camera.
	static Arena ArenaAndPlayer() {
		GameObject player = Make<Rigidbody2D>("Player", 10, 0).gameObject;
		player.AddComponent<BoxCollider2D>();
		Make<FollowOther>("Main Camera").other = player;
		Arena arena = Trigger<Arena>(0, 0);
		arena.weakSpawn = 2;
		arena.strongSpawn = 1;
		arena.rangeSpawn = 1;
		arena.WeakPrefab = Prefab("Weak");
		arena.StrongPrefab = Prefab("Strong");
		arena.RangePrefab = Prefab("Range");
		arena.MinimumXSpawn = -1;
		arena.MaximumXSpawn = 1;
		arena.MinimumYSpawn = 2;
		arena.MaximumYSpawn = 3;
		DoorScript door = Make<DoorScript>("Door");
		door.transform.parent = arena.transform;
		// The gate sits at (5, -9.9) under the door. It is expected at y 0.3 while enemies live
		// and below 0.3 once they are gone.
		Make<GateScript>("Gate", 5, -9.9f).transform.parent = door.transform;
		return arena;
	}

	static GameObject Prefab(string name) {
		GameObject prefab = new GameObject();
		prefab.name = name;
		// The test later finds the copies under names like "Weak(Clone)".
		Engine.MakePrefab(prefab);
		return prefab;
	}

	static void MovePlayer(float x) {
		GameObject.Find("Player").transform.position = new Vector3(x, 0, 0);
	}

	[Fact]
	public void ArenaHoldsCameraAndGatesUntilEverySpawnedEnemyIsGone() {
		Transform gate = ArenaAndPlayer().GetComponentInChildren<GateScript>().transform;
		Engine.Run(1);
		// Putting the player on the arena's trigger at the origin starts it.
		MovePlayer(0);
		Engine.Run(60);
		NotifyOnDestroy[] enemies = Object.FindObjectsOfType<NotifyOnDestroy>();
		// Spawned enemies carry NotifyOnDestroy. The names are sorted, so spawn order does not
		// matter.
		Assert.Equal(new[] { "Range(Clone)", "Strong(Clone)", "Weak(Clone)", "Weak(Clone)" }, enemies.Select(e => e.name).OrderBy(n => n));
		Assert.All(enemies, e => Assert.InRange(e.transform.position.x, -1, 1));
		Assert.All(enemies, e => Assert.InRange(e.transform.position.y, 2, 3));
		// While enemies remain, the gate is expected at y 0.3 and the camera at the arena's
		// origin.
		Assert.Equal(0.3f, gate.position.y, 4);
		CameraAt(0, 0);

		MovePlayer(10);
		// Destroys all but the first enemy found. With one left, the camera must stay at the
		// origin even though the player is back at 10.
		foreach (NotifyOnDestroy enemy in enemies.Skip(1)) {
			Object.Destroy(enemy.gameObject);
		}
		Engine.Run(2);
		CameraAt(0, 0);
		Object.Destroy(enemies[0].gameObject);
		Engine.Run(2);
		// With the last enemy gone, the camera follows the player again and the gate is below 0.3.
		CameraAt(10, 0);
		Assert.True(gate.position.y < 0.3f);
	}

	[Fact]
	public void ArenaStartsForThePlayerAloneAndOnlyOnce() {
		ArenaAndPlayer();
		// This body has a collider and a rigidbody and overlaps the trigger, but it is not named
		// Player, so it must not start the arena.
		Make<BoxCollider2D>("Enemy").gameObject.AddComponent<Rigidbody2D>();
		Engine.Run(2);
		Assert.Empty(Object.FindObjectsOfType<NotifyOnDestroy>());
		MovePlayer(0);
		Engine.Run(1);
		foreach (NotifyOnDestroy enemy in Object.FindObjectsOfType<NotifyOnDestroy>()) {
			Object.Destroy(enemy.gameObject);
		}
		// Leaving and re-entering after the arena is cleared must not spawn a second wave.
		MovePlayer(10);
		Engine.Run(2);
		MovePlayer(0);
		Engine.Run(2);
		Assert.Empty(Object.FindObjectsOfType<NotifyOnDestroy>());
	}
}
