/*
 * Checks, through typed host commands, that one grenade kills the three enemies placed close
 * together, spares one farther off, and updates the record, money and magazine.
 */
using UnityEngine;
using Xunit;

public class GrenadeTests {
	
	[Fact]
	public void a_grenade_kills_the_enemies_within_its_radius_and_counts_them () {
		Play.start();
		Play.game.enabled = false;
		Inventory.hasRG6 = true;
		Play.run("click Play", "press Alpha6", "wait 1.5");
		EnemyController[] near = {Play.enemy(53.8f, 36.5f, 1, 1), Play.enemy(54.3f, 36.5f, 1, 1), Play.enemy(54.8f, 36.5f, 1, 1)};
		EnemyController far = Play.enemy(58, 36.5f, 1, 1);
		
		Play.run("press Fire1", "wait 1");
		Assert.All(near, e => Assert.True(e.HP < 1));
		Assert.Equal(1, far.HP);
		// The record holds three because all three kills come from one throw.
		Assert.Equal(3, Achivements.maxEnemiesGrenade);
		Assert.Equal(150, Inventory.money);
		Assert.Equal(3, Play.weapon.magazineAmmo[5]);
	}
}
