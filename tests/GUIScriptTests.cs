/*
 * Each test drives the game through Play.run commands such as click, press, wait, slide and
 * screen. It then reads statics or the text that OnGUI drew. Menus are reached by their button
 * captions, and values are checked against saved prefs by reloading them through
 * Inventory.loadState.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// GUIScript: the menu, pause, the shop's rules, the achievements and options pages, and the wave
/// and game over displays.
/// </summary>
public class GUIScriptTests {
	
	[Fact]
	public void escape_pauses_the_game_and_resume_goes_on () {
		Play.start();
		Play.run("click Play", "wait 1");
		Assert.False(GUIScript.paused);
		Assert.Equal(1f, Time.timeScale);
		
		// Escape sets timeScale to 0, so any wait after this one passes no scaled time.
		string menu = Play.run("press Escape", "wait 0.1", "screen");
		Assert.True(GUIScript.paused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("button Resume", menu);
		Vector3 before = GameObject.FindGameObjectWithTag("Enemy").transform.position;
		Play.run("wait 2");
		// With timeScale at 0 the enemy does not move during two real seconds of waiting.
		Assert.Equal(before, GameObject.FindGameObjectWithTag("Enemy").transform.position);
		
		Play.run("click Resume", "wait 0.5");
		Assert.False(GUIScript.paused);
		Assert.NotEqual(before, GameObject.FindGameObjectWithTag("Enemy").transform.position);
	}
	
	[Fact]
	public void the_shop_sells_only_what_the_money_covers_and_no_level_past_5 () {
		Play.start();
		Play.run("click Shop");
		Inventory.money = 10;
		// With only 10 in money, none of the three clicks buys anything and the money stays the
		// same.
		Play.run("click Buy MP5", "click Pistol Damage", "click Left barricade");
		Assert.False(Inventory.hasMP5);
		Assert.Equal(0, Inventory.PistolUpgrades[0]);
		Assert.Equal(0, Inventory.barricadeUpgrades[0]);
		Assert.Equal(10, Inventory.money);
		
		Inventory.money = 1230;
		// The four purchases together cost 1230 - 10 = 1220.
		string shop = Play.run("click Buy MP5", "click Buy Left turret", "click Pistol Damage", "click Left barricade", "screen");
		Assert.True(Inventory.hasMP5);
		Assert.True(Inventory.hasLTurret);
		Assert.Equal(1, Inventory.PistolUpgrades[0]);
		Assert.Equal(1, Inventory.barricadeUpgrades[0]);
		Assert.Equal(10, Inventory.money);
		Assert.Contains("button MP5 Damage 0/5 $50", shop);
		Assert.Contains("button Left turret Fire rate 0/5 $100", shop);
		// Once the MP5 is owned, its Buy button gives way to its upgrade buttons.
		Assert.DoesNotContain("Buy MP5", shop);
		// The bought tier is applied while paused
		Assert.Equal(100, GameController.maxBarricadeHP[0]);
		
		Inventory.money = 100000;
		Inventory.PistolUpgrades[0] = 5;
		// At level 5 the button reads max, and clicking it neither raises the level nor spends the
		// 100000.
		Assert.Contains("button Pistol Damage 5/5 max", Play.run("click Pistol Damage", "screen"));
		Assert.Equal(5, Inventory.PistolUpgrades[0]);
		Assert.Equal(100000, Inventory.money);
		
		// Each purchase was saved in the progress file
		Engine.prefsFile(Play.prefs);
		Inventory.loadState();
		Assert.True(Inventory.hasMP5 && Inventory.hasLTurret);
		Assert.Equal(1, Inventory.PistolUpgrades[0]);
		// Reads 10 rather than 100000, because the money set directly was never saved: the
		// maxed-out click bought nothing.
		Assert.Equal(10, Inventory.money);
	}
	
	[Fact]
	public void the_achievements_options_and_clear_progress_pages () {
		Play.start();
		Achivements.birdsKilled = 1;
		string list = Play.run("click Achievements", "screen");
		Assert.Contains("label Kill a bird: earned [menu]", list);
		Assert.Contains("label Kill 10 birds: not earned [menu]", list);
		// Setting birdsKilled to 1 is enough to earn the bird achievement, which makes 1 earned of
		// the 24 listed.
		Assert.Contains("label Earned 1 of 24 [menu]", list);
		
		// The slide command picks sliders by the order they are drawn: slider 1 sets the volume to
		// 0.25 and slider 2 sets the sensitivity to 2.
		Play.run("click Back", "click Options", "slide 1 0.25", "slide 2 2");
		Assert.Equal(0.25f, AudioListener.volume);
		// A sensitivity of 2 shows up as 10 on the player's MouseLook, five times the slider
		// value.
		Assert.Equal(10f, Engine.find("player").GetComponent<MouseLook>().sensitivityX);
		Engine.prefsFile(Play.prefs);
		Inventory.loadState();
		Assert.Equal(0.25f, Inventory.volume);
		Assert.Equal(2f, Inventory.sensitivity);
		
		Inventory.money = 500;
		Inventory.hasMP5 = true;
		Play.run("click Back", "click Clear progress");
		Assert.Equal(0, Inventory.money);
		Assert.False(Inventory.hasMP5);
		Assert.Equal(0, Achivements.birdsKilled);
		// Clearing progress resets the achievement counters and the options too, bringing the
		// volume back to 1.
		Assert.Equal(1f, Inventory.volume);
	}
	
	[Fact]
	public void the_wave_number_fades_in_and_out_and_a_game_over_blends_from_black () {
		Play.start();
		// The alpha suffix is printed only while GUI.color.a is below 1, so half a second in, the
		// wave label is still fading.
		Assert.Contains("label Wave 1 [menu] (alpha", Play.run("click Play", "wait 0.5", "screen"));
		Assert.DoesNotContain("Wave 1", Play.run("wait 3", "screen"));
		
		GameController.barricadeHP[1] = 0;
		// Emptying a barricade ends the game: within 0.1 s a full-screen black texture is drawn at
		// about 0.9 alpha and every enemy is gone.
		Assert.Contains("texture black at (0, 0, 800, 600) (alpha 0.9", Play.run("wait 0.1", "screen"));
		Assert.False(GUIScript.playGameOver);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		// One second later the black overlay has faded out entirely.
		Assert.DoesNotContain("texture black", Play.run("wait 1", "screen"));
		
		// About 4.5 s after the game over, play restarts at wave 1.
		Assert.Contains("label Wave 1", Play.run("wait 3.5", "screen"));
		Assert.Equal(1, GameController.wave);
	}
}
