/*
 * Each test starts a fresh game with Play.start and sets static game state directly. It then
 * drives the host with text commands through Play.run and checks the statics or the printed
 * screen.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The barricade achievement, the turret's fire rate and the stat reported at each wave.
/// </summary>
public class AchievementTurretAndStatTests {
	
	[Fact]
	public void barricades_all_at_level_5_earn_their_achievement_at_the_next_recount () {
		Play.start();
		Inventory.barricadeUpgrades = new int[] {5, 5, 5};
		Play.run("click Play", "wait 4.5");
		// Not yet earned 4.5 s after Play, but earned by 5.5 s, so the recount falls between the
		// two waits and this is the only achievement it grants.
		Assert.False(Achivements.isAchivementEarnt(19));
		Play.run("wait 1");
		Assert.True(Achivements.isAchivementEarnt(19));
		Assert.Equal(1, Achivements.achivementsEarnt);
	}
	
	[Fact]
	public void a_turret_at_fire_rate_level_1_fires_every_0_8_seconds () {
		Play.start();
		Play.game.enabled = false;
		Inventory.hasLTurret = true;
		Inventory.LTurretUpgrades[1] = 1;
		EnemyController e = Play.enemy(40, 36.5f, 100, 0);
		// Shots at 0, 0.8, 1.6, 2.4 and 3.2 seconds
		Play.run("click Play", "wait 3.9");
		// The 3.9 s wait covers the five shots, so the 5 HP lost means each shot took exactly 1
		// HP.
		Assert.Equal(5, 100 - e.HP);
	}
	
	[Fact]
	public void each_new_wave_submits_the_best_wave_and_the_page_gets_it_once_connected () {
		Play.start("intro");
		string first = Play.run("wait 2.5", "click Play", "wait 0.2");
		Assert.Contains("Submit to Kongregate : maxWaveReached - 1", first);
		Assert.DoesNotContain("page call", first);
		
		// Connects the page; the second field of the command becomes KongAPI.username, and stats
		// submitted from then on also go to the page.
		Play.run("kong 7|ana|tok");
		Assert.Equal("ana", KongAPI.username);
		GameController.barricadeHP[0] = 0;
		Assert.Contains("page call: kongregate.stats.submit(maxWaveReached, 1)", Play.run("wait 4.5"));
	}
}
