/*
 * Starts the host fresh and drives it through typed commands, checking what it prints and the
 * state it leaves. The intro shows the logo and makes the Kongregate call. After Play come the
 * HUD, the first wave and barricade strikes. A sniper shot is checked by lane, then weapon
 * switching and a reload, and last the messages for commands that cannot run.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The start: the scenes that the host builds, its frames and its typed commands.
/// </summary>
public class HostTests {
	
	[Fact]
	public void the_intro_shows_the_logo_then_the_main_menu () {
		Play.start("intro");
		// One second in, the logo is drawn at full alpha and the Kongregate init call has been
		// printed.
		Assert.Contains("guitexture logo alpha 1.00", Play.run("wait 1", "screen"));
		Assert.Contains("kongregateUnitySupport.initAPI('KongAPI', 'OnKongregateAPILoaded')", Play.output.ToString());
		
		// By 3.5 seconds in all, the menu has replaced the logo, and the KongAPI object made
		// during the intro is still there.
		string menu = Play.run("wait 2.5", "screen");
		Assert.Contains("button Play", menu);
		Assert.DoesNotContain("guitexture logo", menu);
		Assert.NotNull(Engine.find("KongAPI"));
	}
	
	[Fact]
	public void after_play_waves_come_and_enemies_walk_their_routes_to_strike_the_barricades () {
		Play.start();
		string hud = Play.run("click Play", "wait 2.5", "screen");
		Assert.Equal(1, GameController.wave);
		Assert.True(GameController.enemiesOnStage > 0);
		Assert.Contains("label 50/50 [green]", hud);
		Assert.Contains("label $0 [money]", hud);
		Assert.Contains("label 18 / 18 [ammo]", hud);
		Assert.Contains("texture radar at (20, 20, 128, 128)", hud);
		Assert.Contains("texture red dot", hud);
		
		// Twenty-five more seconds let enemies reach the barricades; "text -1" is a floating hit
		// number, in the same form as the sniper's "-10".
		string later = Play.run("wait 25", "screen");
		Assert.Contains(GameController.barricadeHP, hp => hp < 50);
		Assert.Contains("text -1", later);
		// Each striking enemy stands at the end of the route to its own barricade
		float[] laneOfBarricade = {40, 54, 68};
		int striking = 0;
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy")) {
			EnemyController e = g.GetComponent<EnemyController>();
			// A targetID of -2 marks an enemy that is striking, and routeID indexes
			// laneOfBarricade, so routes 0, 1 and 2 end at x 40, 54 and 68.
			if (e == null || e.targetID != -2) continue;
			striking++;
			Assert.InRange(g.transform.position.x, laneOfBarricade[e.routeID] - 0.3f, laneOfBarricade[e.routeID] + 0.3f);
			Assert.InRange(g.transform.position.z, 36.2f, 36.8f);
		}
		Assert.True(striking > 0);
	}
	
	[Fact]
	public void a_shot_straight_ahead_hits_the_middle_lane () {
		Play.start();
		Inventory.hasSniper = true;
		Play.run("click Play", "press Alpha4", "wait 1.5");
		// Both enemies stand at z 40; route 1 at x 54 is straight ahead, while x 40 is off to the
		// side.
		EnemyController middle = Play.enemy(54, 40, 100, 1);
		EnemyController left = Play.enemy(40, 40, 100, 0);
		
		string shot = Play.run("press Fire1", "screen");
		Assert.Equal(90, middle.HP);
		Assert.Equal(100, left.HP);
		Assert.Contains("text -10", shot);
		// Slot 3 goes with Alpha4, just as slot 5 goes with Alpha6 and slot 1 with Alpha2.
		Assert.Equal(5, Play.weapon.magazineAmmo[3]);
	}
	
	[Fact]
	public void weapons_change_only_when_owned_and_an_empty_magazine_reloads () {
		Play.start();
		Play.game.enabled = false;
		// Alpha2 does nothing while the MP5 is not owned, so weapon 0 stays in hand.
		Play.run("click Play", "press Alpha2", "wait 1.5");
		Assert.Equal(0, Play.weapon.currentWeapon);
		
		Inventory.hasMP5 = true;
		Play.run("press Alpha2", "wait 1.5");
		Assert.Equal(1, Play.weapon.currentWeapon);
		
		Play.weapon.magazineAmmo[1] = 0;
		Play.run("press Fire1", "wait 1");
		// One second after firing on empty, the reload has not finished; another second refills
		// the magazine to 20.
		Assert.Equal(0, Play.weapon.magazineAmmo[1]);
		Play.run("wait 1");
		Assert.Equal(20, Play.weapon.magazineAmmo[1]);
	}
	
	[Fact]
	public void commands_say_what_they_cannot_do () {
		Play.start();
		// A failing command prints a reason rather than throwing, and a bad argument or an unknown
		// verb prints the list of commands.
		Assert.Contains("no button \"Buy\" on screen", Play.run("click Buy"));
		Assert.Contains("no slider 1 on screen", Play.run("slide 1 0.5"));
		Assert.Contains("no KongAPI object", Play.run("kong 1|a|b"));
		Assert.Contains("commands:", Play.run("wait soon"));
		Assert.Contains("commands:", Play.run("fly"));
	}
}
