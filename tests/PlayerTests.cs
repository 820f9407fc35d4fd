using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	[Fact]
	public void DragScalesSpeedByAirDragThenByGroundDragWhileTouching() {
		Rigidbody2D body = Make<Rigidbody2D>("Body", 0, 0.9f);
		body.gameObject.AddComponent<BoxCollider2D>();
		CharacterPhysics physics = body.gameObject.AddComponent<CharacterPhysics>();
		physics.airDrag = 0.5f;
		physics.groundDrag = 0.1f;
		body.velocity = new Vector2(10, 0);
		Ground(0, 0);
		// The first contact is an enter; the stay after the second step makes the third a ground step.
		Engine.Run(3);
		Assert.Equal(10 * 0.5f * 0.5f * 0.1f, body.velocity.x, 4);
	}
}
