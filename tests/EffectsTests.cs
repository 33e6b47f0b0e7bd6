/*
 * Checks feedback effects: the praise text animation and its reset, the headshot note and its
 * saved counter, the enemy weapon name shown for the health bar target, and the animal and player
 * sounds played by state. Praise text is matched against a list of three strings because the shown
 * one is random.
 */
using System.Linq;
using CoverShooter;
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests
{
    static string[] praises = { "Great shot!", "Awesome!", "Excellent!" };

    [Fact]
    public void appreciationShowsAPraiseThatRisesFadesAndResets()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        Play.input("tap ObjectiveOkButton", "call AppreciationHandler showRandomAppreciation");
        Text text = Play.get<Text>("AppreciationText");
        Assert.Contains(text.text, praises);
        Play.input("wait 0.5");
        // Half a second in, the text is expected at a height between 45 and 55 and about half
        // transparent. After 1.1 seconds in total it is hidden, with its height and alpha reset
        // for the next display.
        Assert.InRange(text.transform.position.y, 45, 55);
        Assert.InRange(text.color.a, 0.4f, 0.6f);
        Play.input("wait 0.6");
        Assert.False(text.gameObject.activeSelf);
        Assert.Equal(0, text.transform.position.y);
        Assert.Equal(1, text.GetComponent<AnimateText>().alphaValue);
        Play.input("call AppreciationHandler showPartnerKilledWarning");
        Assert.Equal("You killed your partner!!!", text.text);
        Assert.True(text.gameObject.activeSelf);
    }

    [Fact]
    public void headshotsPutTheLocalizedNoteAboveAndCountEachTime()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        // A stored headshot count of 4 becomes 6 after two headshot praises, one per display.
        PlayerPrefs.SetInt(PrefsConstants.STATS_TOTAL_HEAD_SHOTS_COUNT, 4);
        Play.input("scene SingleBattle");
        AppreciationHandler.Instance.isHeadShot = true;
        Play.input("call AppreciationHandler showRandomAppreciation", "call AppreciationHandler showRandomAppreciation");
        string[] lines = Play.get<Text>("AppreciationText").text.Split('\n');
        // The headshot note is the first line of the text and the praise is the second.
        Assert.Equal("<color=#770000> HEADSHOT!</color> ", lines[0]);
        Assert.Contains(lines[1], praises);
        Assert.Equal(6, PlayerPrefs.GetInt(PrefsConstants.STATS_TOTAL_HEAD_SHOTS_COUNT));
    }

    [Fact]
    public void enemyWeaponNameComesFromTheGunInHandOrTheMappedFirstWeapon()
    {
        Play.scene(PrefsConstants.GROUP_BATTLE_SCENE_NAME);
        EnemyWeaponDetails details = EnemyWeaponDetails.Instance;
        HealthBar bar = Play.get<HealthBar>("EnemyHealthBar");
        Assert.Equal("Desert Eagle", details.getWeaponDetails());
        CharacterInventory inventory = Play.get<CharacterInventory>("SniperEnemy");
        // Reversing the sniper's weapon list changes the name to "No Weapon". A partner target
        // gives its own gun, while an animal or no target gives an empty string.
        inventory.Weapons = inventory.Weapons.Reverse().ToArray();
        Assert.Equal("No Weapon", details.getWeaponDetails());
        bar.Target = Play.find("Partner1");
        Assert.Equal("Pistol", details.getWeaponDetails());
        bar.Target = Play.find("Wolf");
        Assert.Equal("", details.getWeaponDetails());
        bar.Target = null;
        Assert.Equal("", details.getWeaponDetails());
    }

    static bool playing(string clip)
    {
        // Single requires exactly one audio source with that clip name on the sound manager.
        return Play.find("AnimalSoundManager").GetComponents<AudioSource>().Single(a => a.clip.name == clip).isPlaying;
    }

    [Fact]
    public void animalStatesPlayTheirTypesClipsWhileTheyLast()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        Play.input("call Wolf Play attack");
        Assert.True(playing("WolfAttack"));
        Play.input("call Wolf Play hit");
        // A new state stops the previous state's clip. After the wolf goes idle and the tiger
        // enters its death state, nothing is playing.
        Assert.False(playing("WolfAttack"));
        Assert.True(playing("WolfHit"));
        Play.input("call Wolf Play idle", "call Tiger Play death");
        Assert.DoesNotContain(Play.find("AnimalSoundManager").GetComponents<AudioSource>(), a => a.isPlaying);
    }

    [Fact]
    public void playerSoundsPlayOnlyUnmountedButStopEitherWay()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        Play.input("call Player Play hit");
        Assert.True(playing("PlayerHit"));
        // While the player is mounted the death sound does not play, yet the hit sound still
        // stops.
        Play.get<Rider3rdPerson>("Player").Mounted = true;
        Play.input("call Player Play death");
        Assert.False(playing("PlayerHit"));
        Assert.False(playing("PlayerDeath"));
    }
}
