using System.Collections.Generic;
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
		Assert.Equal(new[] { 0.5f, 1, 1, 0.5f, 0, -0.5f, -1, -1, -0.5f }, heights);
	}
}
