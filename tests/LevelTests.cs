using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	// A screen sprite 10 tall at y scale 2: 20 tall, its bottom edge at -10.
	static T Screen<T>() where T : MonoBehaviour, new() {
		T screen = Make<T>("Screen");
		screen.gameObject.AddComponent<SpriteRenderer>().sprite = Blank(10, 10);
		screen.transform.localScale = new Vector3(1, 2, 1);
		return screen;
	}

	static float Bottom(Component screen) {
		return screen.transform.position.y - 5 * screen.transform.localScale.y;
	}

	[Fact]
	public void CreditsGrowFromTheirBottomEdgeThenLoadTheChosenLevel() {
		Make<ChoiceState>("Choice").levelToLoad = "ActionLevel";
		CreditScreenAnimate credits = Screen<CreditScreenAnimate>();
		credits.lerpTime = 1;
		credits.readTime = 1;
		credits.startPercent = 0.4f;
		Engine.Run(25);
		Assert.InRange(credits.transform.localScale.y, 1, 1.5f);
		Assert.Equal(-10, Bottom(credits), 3);
		Engine.Run(76);
		Assert.Equal("ActionLevel", Engine.loadedLevel);
	}

	[Fact]
	public void GameOverScreenGrowsFromItsBottomEdgeThenLoadsTheMenu() {
		GameOverSceneAnimate gameOver = Screen<GameOverSceneAnimate>();
		gameOver.lerpTime = 1;
		gameOver.readTime = 1;
		gameOver.startPercent = 0.4f;
		Engine.Run(25);
		Assert.InRange(gameOver.transform.localScale.y, 1, 1.5f);
		Assert.Equal(-10, Bottom(gameOver), 3);
		Engine.Run(76);
		Assert.Equal("MenuScene", Engine.loadedLevel);
	}

	[Fact]
	public void EscapeMenuPausesResumesQuitsAndGoesToTheMenu() {
		Player();
		Make<EscapeMenu>("Escape Menu");
		Engine.held.Add("Escape");
		Engine.Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "Paused", "Main Menu", "Exit", "Resume" }, Engine.gui);
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Engine.Run(1);
		Assert.Empty(Engine.gui);

		Engine.held.Clear();
		Engine.Run(1);
		Engine.held.Add("Escape");
		Engine.Run(1);
		Click("Exit");
		Assert.True(Engine.quit);
		Click("Main Menu");
		Engine.Run(2);
		Assert.Equal("MenuScene", Engine.loadedLevel);
	}

	static void Click(string button) {
		Engine.clickedButton = button;
		Engine.Run(1);
	}
}
