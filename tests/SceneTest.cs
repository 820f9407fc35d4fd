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
}
