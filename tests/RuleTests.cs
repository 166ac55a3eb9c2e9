/*
 * Checks game rules by starting levels, scripting presses, waits, hits, moves and clicks through
 * Run, then asserting on global counters, saved preferences, health and scene objects. Each test
 * sets the values it depends on first, because that state is global.
 */
using System.Linq;
using UnityEngine;
using static GlobalGameState;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void UnlockAdvancesOnlyFromTheHighestUnlockedLevelAndNeverPastSix()
	{
		Prefs.LevelUnlock = 3;
		// Level 1 sits below the unlock of 3, so clearing it leaves the unlock unchanged.
		Play(1);
		DestroyBothEnemies();
		Assert.Equal(3, Prefs.LevelUnlock);
		Prefs.LevelUnlock = 6;
		Play(6);
		DestroyBothEnemies();
		Assert.True(Prefs.LevelUnlock == 6 && Find("btnNext") == null);
	}

	[Fact]
	public void GunsWinOverMissilesAndNoShotLeavesWithoutAmmo()
	{
		Play(1);
		Run("press btnBullet", "press btnMissile", "wait 0.3");
		Assert.True(c_bulletCount < g_bulletCount[0]);
		Assert.Equal(g_missileCount[0], c_missileCount);
		// Emptying the gun ammo checks that no new player bullets spawn.
		c_bulletCount = 0;
		int shots = Count("bullet_player(Clone)");
		Run("wait 0.3");
		Assert.True(c_bulletCount == 0 && Count("bullet_player(Clone)") == shots);
	}

	[Fact]
	public void DamageDependsOnTheHitAndSmokeStartsBelowTwoThirdsThenASixth()
	{
		Play(1);
		ParticleEmitter smoke = Find("Player/Smoke").GetComponent<ParticleEmitter>();
		Run("hit Player bullet_minirocket(Clone)");
		Assert.Equal(270, Health.value);
		// 205 is chosen so the 5-point air hit lands exactly on 200, where smoke must still be
		// off.
		Health.value = 205;
		Run("hit Player \"bullet_enemy air(Clone)\"");
		Assert.Equal(200, Health.value);
		Assert.False(smoke.emit);
		Run("hit Player bullet_enemy(Clone)");
		Assert.True(smoke.emit && smoke.minEmission == 60);
		// At 55 the first hit keeps emission at 60; only the second raises it to 90.
		Health.value = 55;
		Run("hit Player bullet_enemy(Clone)");
		Assert.Equal(60, smoke.minEmission);
		Run("hit Player bullet_enemy(Clone)");
		Assert.Equal(90, smoke.minEmission);
	}

	[Fact]
	public void PlaneIsKeptInsideThePlayAreaAndTheHeightBand()
	{
		Play(1);
		Run("move Player 2000 500 900");
		// Positions are compared as formatted strings, so the clamped values must match to one
		// decimal.
		Assert.Equal("(1050.0, 250.0, 600.0)", Find("Player").transform.position.ToString());
		Run("move Player -500 0 -1000");
		Assert.Equal("(-210.0, 10.0, -800.0)", Find("Player").transform.position.ToString());
	}

	[Fact]
	public void NextLevelAtTheLastReloadsItAndALevelPastItFallsBackWithNoStoryScreen()
	{
		Play(6);
		Run("click NextLevel");
		Assert.True(Prefs.Level == 6 && Find("Level6") != null);
		Play(7);
		Assert.NotNull(Find("Level6"));
		Assert.DoesNotContain(Engine.objects, o => o.activeInHierarchy && o.name.StartsWith("Story"));
	}

	[Fact]
	public void NoBannerOrInterstitialWhenAdsAreRemoved()
	{
		Prefs.RemoveAds = 1;
		// Clearing the ad records means only this run's calls are counted.
		Ads.bannerShown = false;
		Ads.interstitials.Clear();
		Host.Start();
		Run("click Play", "click CloseLevelSelection");
		Play(1);
		Run("click Pause", "wait 1.6");
		Assert.True(!Ads.bannerShown && Ads.interstitials.Count == 0);
	}
}
