using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void M1_CutscenePlaysThroughToTheMenu ()
	{
		using (Game game = new Game ()) {
			game.run ("wait 5.1");
			Assert.Equal (new[] { 1, 1, 0, 1 }, new[] { PlayerPrefs.GetInt ("SC"), PlayerPrefs.GetInt ("MC"), PlayerPrefs.GetInt ("PLS"), PlayerPrefs.GetInt ("Story") });
			Assert.False (game.active ("skipButton"));
			game.run ("Story.enabelCamera", "wait 3", "Story.enabelCamera", "wait 4", "Story.enabelCamera", "wait 3", "Story.enabelCamera");
			Assert.True (game.active ("storyCamera4") && game.active ("blackShark") && game.active ("blackShark2"));
			game.run ("wait 4");
			Assert.True (game.get<bool> ("StoryBoat.stopMoving"));
			Assert.True (game.active ("DriverFear1"));
			game.run ("wait 1");
			Assert.True (game.get<bool> ("StoryBlackShark.eat"));
			game.run ("StoryBlackShark.enableDummyHero", "StoryBlackShark.enableEatingHero", "StoryBlackShark.enableEatingBlood", "StoryBlackShark.completeEating");
			game.run ("wait 4");
			Assert.False (game.get<bool> ("StoryBoat.stopMoving"));
			game.run ("wait 3", "Story.enabelCamera");
			Assert.True (game.active ("storyCamera5") && game.active ("followShark1"));
			game.run ("wait 1.6");
			Assert.Null (game.obj ("followShark1").transform.parent);
			Assert.True (game.obj ("followShark1").GetComponent<FollowSharkMoving> ().moveSpeed < 90f);
			game.run ("wait 2.5", "Story.enabelCamera");
			Assert.True (game.active ("storyCamera6") && game.active ("runningHero"));
			game.run ("wait 9.1", "Story.enabelCamera", "Story.disablebleCanvas");
			Assert.True (game.active ("mainCamera"));
			Assert.False (game.active ("fadeCanvas"));
			Assert.True (game.obj ("bgSource").GetComponent<AudioSource> ().isPlaying);
			game.run ("quit");
			Assert.Equal (0, PlayerPrefs.GetInt ("Story"));
		}
	}
}
