/*
 * Drives the player with typed host commands while the game controller is disabled, then checks
 * engine state. A bird placed in the sniper's line is listed on screen and dies to one shot.
 * Aiming changes the field of view and decides whether the crosshair, the sniper sight and the
 * model show. Walking moves the player, looking turns the camera, and play time stops growing
 * after Escape.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The player: shooting birds, aiming, looking, walking and the play time.
/// </summary>
public class PlayerTests {
	
	[Fact]
	public void a_bird_in_the_sights_is_listed_and_a_shot_kills_it () {
		Play.start();
		Play.game.enabled = false;
		Inventory.hasSniper = true;
		Play.run("click Play", "press Alpha4", "wait 1.5");
		GameObject spawner = Engine.find("bird spawn");
		// The bird comes from the spawner's own prefab at x 54, which puts it in line with a shot
		// straight ahead.
		Object.Instantiate(spawner.GetComponent<BirdSpawnScript>().birdPrefab, new Vector3(54, 1.4f, 30), Quaternion.identity);
		Assert.Contains("bird at (54.0, 1.4, 30.0)", Play.run("screen"));
		
		string after = Play.run("press Fire1", "screen");
		Assert.Equal(1, Achivements.birdsKilled);
		Assert.DoesNotContain("bird at", after);
	}
	
	[Fact]
	public void aiming_zooms_and_hides_the_crosshair_and_the_sniper_shows_its_sight () {
		Play.start();
		Play.game.enabled = false;
		WeaponController weapon = Play.weapon;
		Play.run("click Play", "wait 1", "hold LeftShift", "wait 0.5");
		// Aiming with the starting weapon narrows the view from 60 to 50, and the sniper narrows
		// it to 15.
		Assert.Equal(50f, Camera.mainCamera.fieldOfView);
		Assert.False(weapon.crossHair.enabled);
		Play.run("release LeftShift", "wait 0.5");
		Assert.Equal(60f, Camera.mainCamera.fieldOfView);
		Assert.True(weapon.crossHair.enabled);
		
		Inventory.hasSniper = true;
		Renderer model = Engine.find("model").GetComponent<Renderer>();
		Play.run("press Alpha4", "wait 1.5", "hold LeftShift", "wait 0.5");
		Assert.Equal(15f, Camera.mainCamera.fieldOfView);
		Assert.True(weapon.sniperSight.enabled);
		Assert.False(model.enabled);
		Play.run("release LeftShift", "wait 0.5");
		Assert.Equal(60f, Camera.mainCamera.fieldOfView);
		Assert.False(weapon.sniperSight.enabled);
		Assert.True(model.enabled);
		
		// Letting go during a reload or a change of weapon also leaves the aim.
		Play.run("hold LeftShift", "wait 0.5", "press Fire1", "wait 2", "press R", "wait 0.2", "release LeftShift", "wait 6");
		// The long wait lets the reload run out, so these checks show that the aim stays off once
		// it is done.
		Assert.Equal(60f, Camera.mainCamera.fieldOfView);
		Assert.False(weapon.sniperSight.enabled);
		Assert.True(model.enabled);
		Play.run("hold LeftShift", "wait 0.5", "press Alpha1", "wait 0.2", "release LeftShift", "wait 3");
		Assert.Equal(60f, Camera.mainCamera.fieldOfView);
		Assert.False(weapon.sniperSight.enabled);
		Assert.True(model.enabled);
	}
	
	[Fact]
	public void the_player_walks_and_looks_and_play_time_counts_only_while_playing () {
		Play.start();
		Play.game.enabled = false;
		Play.run("click Play", "wait 0.5");
		Transform player = Engine.find("player").transform;
		Vector3 start = player.position;
		Play.run("hold W", "wait 1", "release W");
		// Holding W for one second moves the player more than one unit along z, and x stays the
		// same to three decimals.
		Assert.True(player.position.z > start.z + 1);
		Assert.Equal(start.x, player.position.x, 3);
		
		Vector3 facing = Camera.mainCamera.transform.forward;
		Play.run("look 10 5");
		Assert.NotEqual(facing, Camera.mainCamera.transform.forward);
		
		float played = Achivements.timeSpent;
		Play.run("wait 1");
		// One second of play adds about one second, within the slack of frame stepping.
		Assert.InRange(Achivements.timeSpent - played, 0.9f, 1.1f);
		played = Achivements.timeSpent;
		Play.run("press Escape", "wait 1");
		// After Escape, the clock stays still over a further second.
		Assert.Equal(played, Achivements.timeSpent);
	}
}
