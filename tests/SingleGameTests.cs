/*
 * Tests single games played through Harness: launch with saved settings, the level slider, skin
 * choice, scoring, long runs, game over, coins, pause and sound. SingleGameTests and GameOverTests
 * both launch the game fresh and step simulated time with Fly and Wait. They check the static
 * Constants state, PlayerPrefs, sprite names and scene objects. Tests that relaunch from the same
 * save directory check what survives a restart.
 */
using UnityEngine;
using Xunit;

public class SingleGameTests
{
	[Fact]
	public void LaunchShowsTheMainMenuWithTheSavedSettings()
	{
		string save = Harness.NewSaveDir();
		Harness.Launch(save);
		Assert.Equal(eGameState.GAME_READY, Constants.gameState);
		Assert.Equal(eMenuState.MENU_MAIN, Constants.currentMenu);
		// A fresh save shows the normal level and the first sound setting, Sound_on2.
		Assert.Equal("Level_Normal", Harness.Gui.scrollButton.foreground.spriteName);
		Assert.Equal("Sound_on2", Harness.Gui.soundOnOffButton.spriteName);

		// One right arrow picks skin 1 and one sound press moves to Sound_on1. The relaunch must
		// restore both, including the blue texture on the first model.
		Harness.Press("OnClick_Main_Right");
		Harness.Press("OnClickSound");
		Harness.Launch(save);
		Assert.Equal(1, Harness.Bird.currentBirdSkin);
		Assert.Equal("Sprite/blue", Harness.Bird.birdModel[0].renderer.material.mainTexture.name);
		Assert.Equal("Sound_on1", Harness.Gui.soundOnOffButton.spriteName);
		Assert.Contains("coins 0", Game.Screen());
	}

	[Theory]
	[InlineData(0.34f, eGameLevel.GAME_HELL, "Level_Hell")]
	[InlineData(0.05f, eGameLevel.GAME_EASY, "Level_Easy")]
	[InlineData(0.95f, eGameLevel.GAME_UPDOWN_HELL, "Level_New_2")]
	public void LevelSliderSnapsAndStartingSavesTheLevel(float drop, eGameLevel level, string sprite)
	{
		string save = Harness.NewSaveDir();
		Harness.Launch(save);
		Assert.True(Harness.Gui.scrollButton.Drag(drop));
		Assert.Equal(level, Constants.gameLevel);
		Assert.Equal(sprite, Harness.Gui.scrollButton.foreground.spriteName);

		// Dragging alone saves nothing, so this relaunch falls back to GAME_NORMAL. Only starting
		// a game stores the level, which the third launch then restores.
		Harness.Launch(save);
		Assert.Equal(eGameLevel.GAME_NORMAL, Constants.gameLevel);
		Harness.Gui.scrollButton.Drag(drop);
		Harness.Press("OnClickStart");
		Harness.Launch(save);
		Assert.Equal(level, Constants.gameLevel);
		Assert.Equal(sprite, Harness.Gui.scrollButton.foreground.spriteName);
	}

	[Fact]
	public void SkinArrowsSkipSkinsNotOwnedAndTheBirdFollows()
	{
		Harness.Launch();
		// With nothing bought, left from the start wraps to skin 3 and right comes back to 0.
		Harness.Press("OnClick_Main_Left");
		Assert.Equal(3, Constants.multiBirdSkin);
		Harness.Press("OnClick_Main_Right");
		Assert.Equal(0, Constants.multiBirdSkin);

		// Once BIRD_GOGGLE_RED is bought, left lands on it. After 0.1 s the goggle model replaces
		// the normal one, play shows the smoke effect, and selectBird is saved as 21.
		Constants.purchaseBird(eBirdSkin.BIRD_GOGGLE_RED);
		Harness.Press("OnClick_Main_Left");
		Harness.Wait(0.1f);
		Assert.Equal(eBirdSkin.BIRD_GOGGLE_RED, Harness.Bird.currentBirdSkin);
		Assert.True(Harness.Bird.birdModel[BirdModel.NORMAL_GOGGLE].activeSelf);
		Assert.False(Harness.Bird.birdModel[BirdModel.NORMAL].activeSelf);
		Harness.StartGame();
		Assert.True(Harness.Bird.birdEffect.effectList[(int)BirdEffect.Effects.Effects_Smoke].activeSelf);
		Assert.Equal(21, PlayerPrefs.GetInt("selectBird", 0));
	}

	[Fact]
	public void PlayScoresAPointPerPipePassedAndTheWorldScrolls()
	{
		Harness.Launch();
		// The sky position is read before play, so the scrolling can be detected as a change.
		float skyX = Harness.Mgr.sky_1.transform.localPosition.x;
		Harness.StartGame();
		Assert.Equal("0", Harness.Mgr.scoreManager.GetComponent<ScoreMgr>().scoreLabel.text);
		Harness.Fly(12f);
		Assert.Equal(eGameState.GAME_PLAY, Constants.gameState);
		int score = Harness.Mgr.GetScore();
		// Twelve seconds of flight must pass 5 to 8 pipes at a point each. The label must match,
		// and the camera must stay between heights 5 and 8.8.
		Assert.InRange(score, 5, 8);
		Assert.Equal(score.ToString(), Harness.Mgr.scoreManager.GetComponent<ScoreMgr>().scoreLabel.text);
		Assert.NotEqual(skyX, Harness.Mgr.sky_1.transform.localPosition.x);
		Assert.InRange(Camera.main.transform.localPosition.y, 5f, 8.8f);
	}

	[Fact]
	public void ALongRunBringsMovingPipesBigPipesAndTheCoinRush()
	{
		Harness.Launch();
		Harness.Gui.scrollButton.Drag(0f);
		Harness.StartGame();
		bool moving = false;
		bool big = false;
		bool rush = false;
		// Flies in half-second steps until 55 pipes have been made or the run ends, noting whether
		// a moving pipe, an active big-pipe set and a coin rush ever appeared.
		while (Harness.Mgr.createPipeCount < 55 && Constants.gameState == eGameState.GAME_PLAY)
		{
			Harness.Fly(0.5f);
			moving |= Engine.FindAll<Pipe>().Exists(p => p.isPlay && p.isMoving != ePipeLevel.PIPE_LEVEL_NORMAL);
			big |= Engine.FindAll<Pipes>().Exists(p => p.isPlay);
			rush |= Engine.FindAll<CoinRush>().Count > 0;
			// A sliding pipe moves toward the middle: up when its top pipe starts low, else down.
			foreach (Pipe pipe in Engine.FindAll<Pipe>())
			{
				// Inactive pipes pass. An active pipe whose top sits above 0.5 must be at or below
				// 0, and any other active pipe at or above 0.
				Assert.True(!pipe.isPlay || (pipe.topTransform.localPosition.y > 0.5f ? pipe.transform.position.y <= 0f : pipe.transform.position.y >= 0f));
			}
		}
		// The run must still be in play, so the loop stopped at 55 pipes, and all three features
		// must have been seen.
		Assert.Equal(eGameState.GAME_PLAY, Constants.gameState);
		Assert.True(moving && big && rush);
	}
}

public class GameOverTests
{
	[Fact]
	public void CrashShowsTheResultAndKeepsTheBestScorePerLevel()
	{
		Harness.Launch();
		Harness.StartGame();
		Harness.Fly(6f);
		int score = Harness.Mgr.GetScore();
		Assert.True(score > 0);
		Harness.Crash();
		Assert.Equal(eBirdState.BIRD_DIE, Harness.Bird.currentBirdState);
		Assert.True(Harness.Gui.resultMenuStart.activeInHierarchy);
		Assert.Equal(score.ToString(), Game.Shown(Harness.Mgr.resultScoreManager));
		Assert.Equal(score.ToString(), Game.Shown(Harness.Mgr.bestScoreManager));
		Assert.True(Harness.Mgr.bestScoreManager.GetComponent<NewImage>().newImage.activeSelf);
		Assert.Equal(score, PlayerPrefs.GetInt("bestScore", 0));
		// After a crash the run's score shows as both result and best with the new badge,
		// bestScore is saved, and the bird rests at height 0.49 or above.
		Assert.True(Harness.Bird.transform.position.y >= 0.49f);

		// Restarting from the result screen waits in GAME_PAUSE until a touch. The next run
		// crashes at 0, so the best is kept and the new badge hides.
		Harness.Press("OnClickStart");
		Harness.Wait(0.2f);
		Assert.Equal(eGameState.GAME_PAUSE, Constants.gameState);
		Harness.Touch();
		Harness.Crash();
		Assert.Equal("0", Game.Shown(Harness.Mgr.resultScoreManager));
		Assert.Equal(score.ToString(), Game.Shown(Harness.Mgr.bestScoreManager));
		Assert.False(Harness.Mgr.bestScoreManager.GetComponent<NewImage>().newImage.activeSelf);

		Harness.Press("OnClickMenu");
		Harness.Wait(0.1f);
		Assert.Equal(eMenuState.MENU_MAIN, Constants.currentMenu);
		// A run at the slider's 0 end saves to easyBestScore and must leave bestScore unchanged.
		Harness.Gui.scrollButton.Drag(0f);
		Harness.StartGame();
		Harness.Fly(6f);
		int easy = Harness.Mgr.GetScore();
		Harness.Crash();
		Assert.Equal(easy, PlayerPrefs.GetInt("easyBestScore", 0));
		Assert.Equal(score, PlayerPrefs.GetInt("bestScore", 0));
	}

	[Fact]
	public void CoinsTakenAreCountedSavedAndLoadedBack()
	{
		string save = Harness.NewSaveDir();
		Harness.Launch(save);
		Harness.StartGame();
		Harness.Fly(12f);
		Harness.Crash();
		// Coins from twelve seconds of flight show on the result screen and must load back after a
		// relaunch from the same save.
		int coins = Constants.coinCount;
		Assert.True(coins > 0);
		Assert.Equal(coins.ToString(), Game.Shown(Harness.Mgr.resultCoinScoreManager));
		Harness.Launch(save);
		Assert.Equal(coins, Constants.coinCount);
		Assert.Equal(coins.ToString(), Game.Shown(Harness.Mgr.coinScoreManager));
	}

	[Fact]
	public void PauseStopsTimeAndResumeGivesItBack()
	{
		Harness.Launch();
		Harness.StartGame();
		Harness.Fly(1f);
		Harness.Press("OnClickPause");
		// While paused, a second of waiting must not move the bird. The second press resumes play
		// with timeScale back at 1.
		float y = Harness.Bird.transform.position.y;
		Harness.Wait(1f);
		Assert.Equal(y, Harness.Bird.transform.position.y);
		Assert.True(Harness.Gui.pauseImage.gameObject.activeSelf);
		Harness.Press("OnClickPause");
		Harness.Wait(0.2f);
		Assert.NotEqual(y, Harness.Bird.transform.position.y);
		Assert.Equal(1f, Time.timeScale);

		// OnClickStop ends the run and returns to the ready state and the main menu.
		Harness.Gui.OnClickStop();
		Harness.Wait(0.1f);
		Assert.Equal(eGameState.GAME_READY, Constants.gameState);
		Assert.Equal(eMenuState.MENU_MAIN, Constants.currentMenu);
	}

	[Fact]
	public void SoundCyclesThroughItsThreeSettingsAndIsSaved()
	{
		Harness.Launch();
		GameManager gm = Harness.Mgr;
		Assert.True(gm.backgroundSound_0.isPlaying || gm.backgroundSound_1.isPlaying);
		// Sound cycles Sound_on2, Sound_on1, Sound_off. Sound_on1 stops the music, and Sound_off
		// also silences the jump and is saved as 0.
		Harness.Press("OnClickSound");
		Assert.Equal("Sound_on1", Harness.Gui.soundOnOffButton.spriteName);
		Assert.False(gm.backgroundSound_0.isPlaying || gm.backgroundSound_1.isPlaying);
		Harness.Press("OnClickSound");
		Assert.Equal("Sound_off", Harness.Gui.soundOnOffButton.spriteName);
		Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff", 2));
		Harness.StartGame();
		Assert.False(Harness.Bird.jumpSound.isPlaying);

		Harness.Gui.OnClickStop();
		Harness.Wait(0.1f);
		// From Sound_off, one press wraps back to Sound_on2, bringing back both the music and the
		// jump sound.
		Harness.Press("OnClickSound");
		Assert.Equal("Sound_on2", Harness.Gui.soundOnOffButton.spriteName);
		Assert.True(gm.backgroundSound_0.isPlaying || gm.backgroundSound_1.isPlaying);
		Harness.StartGame();
		Assert.True(Harness.Bird.jumpSound.isPlaying);
	}
}
