/*
 * A typed session loads level 1 through playLevel, logs values with show, and after
 * Target.gameStart checks that the boat has left the origin while its x and y stay 0.00.
 */
using Xunit;

public class PlayerTests
{
	[Fact]
	public void Start_TypedSessionReachesALevelAndMovesTheBoat ()
	{
		using (Game game = new Game ()) {
			game.run ("wait 1");
			game.playLevel (1);
			game.run ("wait 0.9", "show DataBaseManagement.currentLevel", "Target.gameStart", "wait 2", "show BoatManager.transform.position");
			string log = game.log.ToString ();
			Assert.Contains ("DataBaseManagement.currentLevel = 1", log);
			Assert.DoesNotContain ("BoatManager.transform.position = (0.00, 0.00, 0.00)", log);
			Assert.Contains ("BoatManager.transform.position = (0.00, 0.00,", log);
		}
	}
}
