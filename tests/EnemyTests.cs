using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
	static GameObject Prefab(string name) {
		GameObject prefab = new GameObject();
		prefab.name = name;
		Engine.MakePrefab(prefab);
		return prefab;
	}

	[Fact]
	public void ArenaHoldsCameraAndGatesUntilEverySpawnedEnemyIsGone() {
		GameObject player = Make<Rigidbody2D>("Player", 10, 0).gameObject;
		player.AddComponent<BoxCollider2D>();
		Make<FollowOther>("Main Camera").other = player;
		BoxCollider2D zone = Make<BoxCollider2D>("Arena");
		zone.isTrigger = true;
		Arena arena = zone.gameObject.AddComponent<Arena>();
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
		GateScript gate = Make<GateScript>("Gate", 5, -9.9f);
		gate.transform.parent = door.transform;
		Engine.Run(1);
		player.transform.position = new Vector3();
		Engine.Run(60);

		NotifyOnDestroy[] enemies = Object.FindObjectsOfType<NotifyOnDestroy>();
		Assert.Equal(new[] { "Range(Clone)", "Strong(Clone)", "Weak(Clone)", "Weak(Clone)" }, enemies.Select(e => e.name).OrderBy(n => n));
		Assert.All(enemies, e => Assert.InRange(e.transform.position.x, -1, 1));
		Assert.All(enemies, e => Assert.InRange(e.transform.position.y, 2, 3));
		Assert.Equal(0.3f, gate.transform.position.y, 4);
		Camera(new Vector3());

		player.transform.position = new Vector3(10, 0, 0);
		foreach (NotifyOnDestroy enemy in enemies.Skip(1)) {
			Object.Destroy(enemy.gameObject);
		}
		Engine.Run(2);
		Camera(new Vector3());
		Object.Destroy(enemies[0].gameObject);
		Engine.Run(2);
		Camera(new Vector3(10, 0, 0));
		Assert.True(gate.transform.position.y < 0.3f);
	}

	static void Camera(Vector3 expected) {
		Assert.Equal(expected, GameObject.Find("Main Camera").transform.position);
	}
}
