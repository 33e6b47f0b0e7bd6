/*
 * Checks the group battle: which partner the scene activates, and switching control between the
 * player and a partner. It covers what moves with the switch (input, weapon, scope state, minimap
 * markers and the held grenade), the nearest-ally search, 1-based weapon selection, and the
 * all-died rule with its portrait animations. Health is set directly to make characters count as
 * dead.
 */
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GroupBattleTests
{
    static GroupBattleHandler group { get { return Play.get<GroupBattleHandler>("GroupBattleHandler"); } }

    static void start()
    {
        Play.scene(PrefsConstants.GROUP_BATTLE_SCENE_NAME);
        Play.input("tap ObjectiveOkButton");
    }

    static bool on(string name) { return Play.find(name).activeSelf; }

    static CharacterHealth health(string name) { return Play.get<CharacterHealth>(name); }

    static bool popping(string name) { return Play.get<Animator>(name + "Portrait").parameters["IsPopping"]; }

    [Fact]
    public void switchingToThePartnerAndBackMovesMarkersAimAndWeaponAndGivesBackTheGrenade()
    {
        start();
        // Only Partner1 and its selector are active, placed at PartnerStart0.
        Assert.True(on("Partner1") && on("SelectPartner1"));
        Assert.False(on("Partner0") || on("SelectPartner0") || on("Partner2") || on("SelectPartner2"));
        Assert.Equal(Play.find("PartnerStart0").transform.position, Play.find("Partner1").transform.position);
        Play.input("tap ChangeGunButton", "tap AimButton");
        Assert.True(on("ScopeButton"));
        // Once the partner is selected, reload goes to the partner alone. Zoom carries over but
        // the scope toggle is reset, and the partner holds the sniper picked before.
        Play.input("tap ScopeButton", "tap SelectPartner1", "tap ReloadButton");
        ThirdPersonController partner = Play.get<ThirdPersonController>("Partner1");
        Assert.Equal(new[] { 1, 0 }, new[] { partner.Reloads, Play.get<ThirdPersonController>("Player").Reloads });
        Assert.True(partner.ZoomInput);
        Assert.False(Play.get<Toggle>("ScopeButton").isOn);
        Assert.Equal("Partner1Sniper", Play.get<CharacterMotor>("Partner1").Weapon.RightItem.name);
        // The active character carries no map marker, the inactive one gets a size-12 opponent
        // marker, and the minimap follows the active one.
        Assert.True(Play.get<MapMarker>("Partner1") == null);
        Assert.Equal(12, Play.get<MapMarker>("Player").markerSize);
        Assert.Equal("OpponentMarker", Play.get<MapMarker>("Player").markerSprite.name);
        Assert.Equal(partner.transform, Play.get<MapCanvasController>("Minimap").playerTransform);
        // A grenade taken before switching back is returned, so the count is 3.
        Play.input("tap GrenadeButton", "tap SelectPlayer");
        Assert.Equal("3", Play.get<Text>("GrenadeCountText").text);
        Assert.False(Play.get<ThirdPersonController>("Player").ZoomInput);
        Assert.Equal("PlayerSniper", Play.get<CharacterMotor>("Player").Weapon.RightItem.name);
        Assert.True(Play.get<MapMarker>("Player") == null);
        Assert.Equal(12, Play.get<MapMarker>("Partner1").markerSize);
        Assert.Equal(Play.find("Player").transform, Play.get<MapCanvasController>("Minimap").playerTransform);
    }

    [Fact]
    public void nearestAllyIsTheClosestLivingCharacterOtherThanTheActiveOne()
    {
        start();
        Transform start0 = Play.find("Start0").transform;
        health("Partner0").Health = health("Partner2").Health = 0;
        // With Partner0 and Partner2 dead, the player's nearest living ally is Partner1. Once the
        // partner is active, the player is returned instead, and with the player also dead there
        // is none.
        Assert.Equal(Play.find("Partner1").transform, group.getNearestPlayerAlies(start0));
        Play.input("tap SelectPartner1");
        Assert.Equal(Play.find("Player").transform, group.getNearestPlayerAlies(start0));
        health("Player").Health = 0;
        Assert.True(group.getNearestPlayerAlies(start0) == null);
    }

    [Fact]
    public void weaponIndexCountsFromOneAndUnequipsOutsideTheInventory()
    {
        start();
        Play.input("tap SelectPartner1");
        CharacterMotor motor = Play.get<CharacterMotor>("Partner1");
        // Indices count from 1, so 1 is the pistol and 3 is the axe, while 0 and 4 unequip. Only
        // the active partner's weapon changes.
        group.changeWeapon(3);
        Assert.Equal("Partner1Axe", motor.Weapon.RightItem.name);
        group.changeWeapon(4);
        Assert.Null(motor.Weapon);
        group.changeWeapon(1);
        Assert.Equal("Partner1Pistol", motor.Weapon.RightItem.name);
        group.changeWeapon(0);
        Assert.Null(motor.Weapon);
        Assert.Equal("PlayerPistol", Play.get<CharacterMotor>("Player").Weapon.RightItem.name);
    }

    [Fact]
    public void allDiedOnlyWithPlayerAndChosenPartnerDeadElseTheLivingPortraitsPop()
    {
        start();
        // One death alone does not count as all died, and the living character's portrait pops.
        // Only both dead counts.
        health("Player").Health = 0;
        Assert.False(group.isAllPlayersDied());
        Assert.True(!popping("Player") && popping("Partner1"));
        health("Player").Health = 100;
        health("Partner1").Health = 0;
        Assert.False(group.isAllPlayersDied());
        Assert.True(popping("Player") && !popping("Partner1"));
        health("Player").Health = 0;
        Assert.True(group.isAllPlayersDied());
        // These calls stop every portrait and hide all three partners.
        group.stopAliveCharactersAnimation();
        group.hidePartners();
        Assert.False(popping("Player") || popping("Partner0") || popping("Partner1") || popping("Partner2"));
        Assert.False(on("Partner0") || on("Partner1") || on("Partner2"));
    }
}
