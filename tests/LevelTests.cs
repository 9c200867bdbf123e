/*
 * Runs the game without the engine and checks it through Play and Host. Each test starts a game
 * with Play.Game, giving a difficulty, type, level or seed, then advances time with Host.Frame or
 * Host.Run and reads the objects active at that moment through Live. Wave, Armed, Hit and Aims are
 * shared steps, and Hit teleports one object onto another instead of flying it there. The fixed
 * seeds decide which ships and bonuses appear, and several exact counts in the assertions hold
 * only for those seeds. Each test ends with Play.NoErrors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Keeps the order of Host.Objects(), drops inactive objects and those without a T, and so
	/// returns an empty list, never null, when nothing matches.
	/// </summary>
	static List<T> Live<T>() where T : Component
	{
		return Host.Objects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
	}

	/// <summary>The wave's ships, after checking their number and that their points are distinct and inside the bounds.</summary>
	static List<ShipStats> Wave(int count)
	{
		List<ShipStats> ships = Live<ShipStats>();
		Assert.Equal(count, ships.Count);
		// Only x and y are compared, so two ships whose points differ only in z count as one point
		// and fail the check.
		Assert.Equal(count, ships.Select(s => (s.myPosition.x, s.myPosition.y)).Distinct().Count());
		// Each point must keep at least Consts.offset from every edge, since both coordinates are
		// compared with the bound minus the offset.
		Assert.All(ships, s => Assert.True(Math.Abs(s.myPosition.x) <= Consts.maxX - Consts.offset && Math.Abs(s.myPosition.y) <= Consts.maxY - Consts.offset));
		return ships;
	}

	static ProjectileStats Armed(Func<ProjectileStats, bool> which = null)
	{
		// The first pass checks before any frame runs, and Host.Frame runs only after a pass finds
		// nothing. The loop gives up after 900 frames and then returns null.
		for (int i = 0; i < 900; i++, Host.Frame())
			foreach (ProjectileStats p in Live<ProjectileStats>())
				if (p.canHit && !p.dead && (which ?? (x => x.myType != ProjectileStats.ProjectileType.BIG))(p))
					return p;
		return null;
	}

	static void Hit(Component target, Component thing)
	{
		thing.transform.position = target.transform.position;
		// One frame lets the game react to the overlap that the teleport creates.
		Host.Frame();
	}

	/// <summary>False for a projectile in its first half second of homing that does not head for the player.</summary>
	static bool Aims(ProjectileStats p)
	{
		BlueProjectile blue = p.GetComponent<BlueProjectile>();
		PurpleProjectile purple = p.GetComponent<PurpleProjectile>();
		// Blue projectiles use the window from 6.5 to 7 of lifeTime and purple ones 8.5 to 9. A
		// projectile with neither component is never snapping, so Aims returns true for it.
		bool snapping = blue != null ? blue.lifeTime > 6.5f && blue.lifeTime < 7 : purple != null && purple.lifeTime > 8.5f && purple.lifeTime < 9;
		Vector3 to = PlayerStats.instance.transform.position - p.transform.position;
		to.z = 0;
		// Heading counts as aimed when the projectile's up axis lies within 0.1 of the unit vector
		// to the player in the xy plane. A dead projectile, or one within 1 unit of the player,
		// also passes.
		return !snapping || p.dead || to.magnitude < 1 || Vector3.Distance(p.transform.rotation * Vector3.up, to.normalized) < 0.1f;
	}

	// Job 1: waves fly into distinct free points, brown ships teleport between the points they hold, and every kind fires its own way (issues 9.1, 9.3, 12.3)
	[Fact]
	public void WavesFlyToFreePointsAndEachKindFires()
	{
		Play.Game(GameType.Dificulty.easy);
		Wave(Consts.easyNumberOfShips);
		Play.Game(GameType.Dificulty.medium);
		Wave(Consts.mediumNumberOfShips);
		Host.Run(15);
		// After 15 seconds on medium no BIG projectile may be among the live ones.
		Assert.DoesNotContain(Live<ProjectileStats>(), p => p.myType == ProjectileStats.ProjectileType.BIG);
		Play.Game(GameType.Dificulty.hard, seed: 25);
		List<ShipStats> ships = Wave(Consts.hardNumberOfShips);
		var reached = new Dictionary<ShipStats, Vector3>();
		var away = new HashSet<ShipStats>();
		var most = new Dictionary<ProjectileStats.ProjectileType, int>();
		var flying = new List<ProjectileStats>();
		var deadAt = new Dictionary<ProjectileStats, Vector3>();
		for (int frame = 0; frame < 1800; frame++)
		{
			Host.Frame();
			foreach (ShipStats s in ships)
			{
				bool on = ((Vector2)(s.transform.position - s.myPosition)).magnitude < 0.1f;
				// Once a brown ship has reached its point, it fails the test on any frame where it
				// is 0.1 or more away from it.
				Assert.True(on || s.myType != ShipStats.ShipType.brown || !reached.ContainsKey(s), "a brown ship left the point it holds");
				if (on)
					reached.TryAdd(s, s.transform.position);
				// away collects the ships that ended up more than 0.5 from the position where each
				// first arrived.
				if (reached.ContainsKey(s) && ((Vector2)(s.transform.position - reached[s])).magnitude > 0.5f)
					away.Add(s);
			}
			List<ProjectileStats> now = Live<ProjectileStats>();
			// Shots still flying from the previous frame are removed, so only this frame's new
			// shots are grouped by ship and type. Six purple shots from one ship in one frame give
			// purple6, and most keeps the largest such volley per type.
			foreach (var shot in now.Where(p => !p.dead).Except(flying).GroupBy(p => (p.MyParent, p.myType)))
				most[shot.Key.myType] = Math.Max(most.GetValueOrDefault(shot.Key.myType), shot.Count());
			flying = now.Where(p => !p.dead).ToList();
			foreach (ProjectileStats p in now)
			{
				Assert.True(Aims(p), p.myType + " does not head for the player");
				if (!p.dead)
					deadAt.Remove(p);
				else if (!deadAt.TryAdd(p, p.transform.position))
					Assert.Equal(deadAt[p], p.transform.position);
			}
		}
		Assert.Equal(ships.Count, reached.Count);
		// Sorting by the enum value fixes the order of the names in the expected string.
		Assert.Equal("green brown", string.Join(" ", away.Select(s => s.myType).Distinct().OrderBy(t => t)));
		Assert.Equal("blue1 green1 purple6 brown3 yellow2 yellowAndBlue1 BIG1", string.Join(" ", most.OrderBy(k => k.Key).Select(k => k.Key + "" + k.Value)));
		Assert.All(ships.Where(s => s.myType == ShipStats.ShipType.purple), s => Assert.False(s.gameObject.activeSelf));
		// Split gives one piece more than the number of matches, so more than 7 pieces means at
		// least 7 teleport shots were logged.
		Assert.True(Play.output.ToString().Split("teleportShipShoot").Length > 7);
		Play.NoErrors();
	}

	// Job 2: crossfire costs a ship one health and a BIG all of it; a kill scores with the combo, explodes, frees its point and pools the ship to fly in again and fire only its cool-down after arriving (issues 9.6, 12.1, 12.3, 18.8)
	[Fact]
	public void CrossfireKillsScoreAndPoolShips()
	{
		Play.Game(GameType.Dificulty.hard);
		Host.Run(14);
		ProjectileStats big = Armed(p => p.myType == ProjectileStats.ProjectileType.BIG);
		// The target has more than 1 health, so a BIG that disables its collider proves that the
		// BIG took all of its health and not just one point.
		ShipStats tough = Live<ShipStats>().First(s => s.currentHp > 1 && s.gameObject != big.MyParent);
		Hit(tough, big);
		Assert.False(tough.GetComponent<BoxCollider2D>().enabled);
		Play.Game(GameType.Dificulty.easy, GameType.GamePlayType.survival, seed: 178);
		// false sorts before true, so purple ships are hit first.
		List<ShipStats> wave = Live<ShipStats>().OrderBy(s => s.myType != ShipStats.ShipType.purple).ToList();
		foreach (ShipStats ship in wave)
		{
			Hit(ship, Armed());
			Assert.Equal(1, ship.currentHp);
			ProjectileStats p = Armed();
			int combo = PlayerStats.instance.bonusMultiplier, score = PlayerStats.score;
			Hit(ship, p);
			// The kill pays 20 for yellow and 15 for any other type, times the combo before the
			// hit. A yellow kill at combo 3 adds 60.
			Assert.Equal(score + (ship.myType == ShipStats.ShipType.yellow ? 20 : 15) * combo, PlayerStats.score);
			Assert.Equal(combo + 1, PlayerStats.instance.bonusMultiplier);
			Assert.True(p.dead);
			Host.Run(0.4f);
			Assert.Equal("explosion_enemy", ship.GetComponent<tk2dSpriteAnimator>().currentClip);
		}
		Host.Run(1);
		// Waits up to 900 frames for the next wave, checking before each frame.
		for (int frame = 0; frame < 900 && Live<ShipStats>().Count == 0; frame++)
			Host.Frame();
		List<ShipStats> next = Wave(Consts.easyNumberOfShips);
		Assert.Contains(next, wave.Contains);
		// Every ship of the new wave starts under a parent that is still past the right edge.
		Assert.All(next, s => Assert.True(s.transform.parent.position.x > Consts.maxX));
		// The private takenPositions list is read by reflection, and it must hold exactly the new
		// wave's points, so the killed ships' points were freed.
		Assert.Equal(next.Count, ((List<Vector3>)typeof(ShipManager).GetField("takenPositions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ShipManager.instance)).Count);
		Assert.All(next, s => Assert.Equal(s.maxHp, s.currentHp));
		var arrived = new Dictionary<ShipStats, float>();
		for (int frame = 0; frame < 480; frame++, Host.Frame())
		{
			List<ProjectileStats> flying = Live<ProjectileStats>().Where(p => !p.dead).ToList();
			foreach (ShipStats s in next.Where(s => wave.Contains(s) && s.myType != ShipStats.ShipType.green))
			{
				if (!arrived.ContainsKey(s) && ((Vector2)(s.transform.position - s.myPosition)).magnitude < 0.1f)
					arrived[s] = Time.time;
				// Before a ship arrives, GetValueOrDefault gives Time.time and the difference is
				// 0, so any live shot from that ship fails. After it arrives, the ship may fire
				// only once more than 2.9 seconds have passed.
				Assert.True(flying.All(p => p.MyParent != s.gameObject) || Time.time - arrived.GetValueOrDefault(s, Time.time) > 2.9f, s.myType + " fired before its cool-down from arriving");
			}
		}
		Play.NoErrors();
	}

	// Job 3: the player is hit by type and difficulty and loses the combo; at no health it explodes into GameOver and continues for gems
	[Fact]
	public void PlayerIsHitDiesAndContinuesForGems()
	{
		Play.Game(GameType.Dificulty.medium, seed: 6);
		PlayerStats player = PlayerStats.instance;
		// The predicate waits for a combo above 1 and keeps every other live shot more than 3
		// units away, so this shot alone decides the damage and the combo reset.
		ProjectileStats p = Armed(x => player.bonusMultiplier > 1 && Live<ProjectileStats>().All(q => q == x || q.dead || ((Vector2)(q.transform.position - player.transform.position)).magnitude > 3));
		float hp = player.currentHp;
		Hit(player, p);
		Assert.Equal(hp - (p.myType == ProjectileStats.ProjectileType.yellow ? Consts.yellowDamageMedium : Consts.blueAndGreenDamageMedium), player.currentHp);
		Assert.Equal(1, player.bonusMultiplier);
		Assert.Equal("1X ", Play.Find<UILabel>("Combo").text);
		// The bar is compared to the health fraction to three decimals.
		Assert.Equal(player.currentHp / player.maxHp, Play.Find<UISlider>("HealthBar").value, 3);
		for (int frame = 0; frame < 900 && player.currentHp > 0; frame++)
			Host.Frame();
		Assert.Equal("explosion_player", player.currentAnimation.currentClip);
		Host.Run(1.1f);
		Assert.Null(GameObject.Find("PlayerSprite"));
		Assert.Null(GameObject.Find("Joysticks"));
		Assert.NotNull(GameObject.Find("WatchAdButton"));
		// One gem short of the price, Continue must change nothing: the button stays and the
		// player stays dead.
		PlayerPrefs.SetInt(LP_Gems.gemsKey, Consts.lifeCost - 1);
		Play.Do("click ContinueButton");
		Assert.NotNull(GameObject.Find("WatchAdButton"));
		Assert.True(player.currentHp <= 0);
		PlayerPrefs.SetInt(LP_Gems.gemsKey, Consts.lifeCost);
		Play.Do("click ContinueButton");
		Assert.Equal(0, PlayerPrefs.GetInt(LP_Gems.gemsKey));
		Assert.Equal("0", Play.Find<UILabel>("Currency").text);
		Assert.Null(GameObject.Find("WatchAdButton"));
		Assert.Equal(player.maxHp, player.currentHp);
		Assert.NotNull(GameObject.Find("PlayerSprite"));
		Assert.NotNull(GameObject.Find("Joysticks"));
		Assert.True(player.GetComponent<PolygonCollider2D>().enabled && player.movement.enabled);
		Play.NoErrors();
	}

	// Job 4: dead ships drop bonuses, more often in a campaign; plus and minus health, which kills at 5 health or less (issue 18.3), and a five-second shield; a bonus left alone goes after its lifetime
	[Fact]
	public void BonusesDropHealHurtShieldAndExpire()
	{
		// Seed 44 in survival drops no bonus within 9.6 seconds, while seed 254 in a campaign
		// drops exactly four within 9 seconds.
		Play.Game(GameType.Dificulty.hard, GameType.GamePlayType.survival, seed: 44);
		Host.Run(9.6f);
		Assert.Empty(Live<BonusClass>());
		Play.Game(GameType.Dificulty.hard, GameType.GamePlayType.campaign, seed: 254);
		Host.Run(9);
		List<BonusClass> bonuses = Live<BonusClass>();
		Assert.Equal(4, bonuses.Count);
		PlayerStats player = PlayerStats.instance;
		float hp = player.currentHp;
		// Shield comes first, and minusHp still costs 5 under it. plusHp then brings health back
		// to the starting value, so the expected values run hp, hp minus 5, hp.
		foreach (BonusClass.BonusType type in new[] { BonusClass.BonusType.shield, BonusClass.BonusType.minusHp, BonusClass.BonusType.plusHp })
		{
			BonusClass bonus = bonuses.First(b => b.MyType == type);
			bonuses.Remove(bonus);
			Hit(player, bonus);
			Assert.Equal(type == BonusClass.BonusType.minusHp ? hp - 5 : hp, player.currentHp);
		}
		Assert.True(player.invulnerable);
		Assert.NotNull(GameObject.Find("Shield"));
		// The shield must still hold at 4.8 seconds and be gone 0.3 seconds later, which places
		// its end near five seconds after pickup.
		Host.Run(4.8f);
		Assert.True(player.invulnerable);
		Assert.Equal(hp, player.currentHp);
		Host.Run(0.3f);
		Assert.False(player.invulnerable);
		Assert.Null(GameObject.Find("Shield"));
		BonusClass left = bonuses.Single();
		Assert.True(left.gameObject.activeSelf);
		Host.Run(5);
		Assert.False(left.gameObject.activeSelf);
		// An expired bonus is only deactivated and stays in its ship's myBonuses list for reuse.
		Assert.Contains(left.gameObject, left.MyParent.GetComponent<ShipStats>().myBonuses);
		left.gameObject.SetActive(true);
		left.GetComponent<BoxCollider2D>().enabled = true;
		left.SetMyType(BonusClass.BonusType.minusHp);
		// Exactly 5 health with a minusHp bonus must kill the player.
		player.currentHp = 5;
		Hit(player, left);
		Assert.Equal("explosion_player", player.currentAnimation.currentClip);
		Play.NoErrors();
	}

	// Job 5: a campaign level ends with its stars and goes on to a faster level in the next theme, shown on the HUD (issues 9.2, 13.3); survival waves follow each other
	[Fact]
	public void LevelsEndWithStarsAndGoOn()
	{
		Play.Game(GameType.Dificulty.easy, level: 4, seed: 118);
		Assert.Equal("background1", Play.Find<SpriteRenderer>("Background").sprite.name);
		Assert.Equal("Level: 4", Play.Find<UILabel>("Level").text);
		for (int frame = 0; frame < 900 && GameObject.Find("NextLevelPanel") == null; frame++)
			Host.Frame();
		Play.NoErrors();
		Assert.Empty(Live<ShipStats>());
		Assert.All(Live<ProjectileStats>(), p => Assert.True(p.dead));
		float hp = PlayerStats.instance.currentHp;
		// 80 health or more gives 3 stars, 50 to 79 gives 2 and anything less gives 1. At 65
		// health the level is stored with 2.
		int stars = hp >= 80 ? 3 : hp >= 50 ? 2 : 1;
		Assert.Equal(stars, PlayerPrefs.GetInt("LUMI_EL4"));
		Assert.Equal(stars < 3, GameObject.Find("Star3Full") == null);
		Assert.Equal(stars < 2, GameObject.Find("Star2Full") == null);
		Assert.Contains("levelFinished", Play.output.ToString());
		Assert.Null(GameObject.Find("Joysticks"));
		Play.Do("click NextLevelButton");
		Host.Frame();
		Assert.Equal(5, GameType.instance.selectedLevel);
		// Level 5 adds four speed bonuses to the base, so level n carries n minus 1 bonuses, and
		// the speed is stored negated.
		Assert.Equal(-Consts.initialSpeedEasy - 4 * Consts.easySpeedBonus, PlayerStats.instance.movement.playerSpeed, 3);
		Assert.Equal(100, PlayerStats.instance.currentHp);
		Assert.Equal("background2", Play.Find<SpriteRenderer>("Background").sprite.name);
		Assert.Equal("Level: 5", Play.Find<UILabel>("Level").text);
		Assert.Null(GameObject.Find("NextLevelPanel"));
		Assert.NotNull(GameObject.Find("Joysticks"));
		Wave(Consts.easyNumberOfShips);
		for (int frame = 0; frame < 480; frame++)
		{
			Host.Frame();
			Assert.All(Live<ProjectileStats>(), p => Assert.True(Aims(p)));
		}
		Play.Game(GameType.Dificulty.easy, GameType.GamePlayType.survival, seed: 118);
		Host.Run(14);
		Wave(Consts.easyNumberOfShips);
		Assert.Equal(-Consts.initialSpeedEasy - Consts.easySpeedBonus, PlayerStats.instance.movement.playerSpeed, 3);
		Assert.Null(GameObject.Find("NextLevelPanel"));
		// Survival stores no stars under the campaign key.
		Assert.Equal(0, PlayerPrefs.GetInt("LUMI_EL1"));
		Play.NoErrors();
	}

	// Issue 12.2: while the player is dead an emptied field does not end the level; continuing onto it does
	[Fact]
	public void DeadPlayerEndsTheLevelOnlyWhenItContinues()
	{
		Play.Game(GameType.Dificulty.hard);
		PlayerStats.instance.Die();
		Host.Run(1.1f);
		// Only ships with enabled colliders are killed, and they are killed directly, so the field
		// empties while the player is dead.
		foreach (ShipStats ship in Live<ShipStats>().Where(s => s.GetComponent<BoxCollider2D>().enabled))
			ship.Die();
		Host.Run(15);
		Assert.Empty(Live<ShipStats>());
		Assert.All(Live<ProjectileStats>(), p => Assert.True(p.dead));
		Assert.Null(GameObject.Find("NextLevelPanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("LUMI_HL1"));
		PlayerPrefs.SetInt(LP_Gems.gemsKey, Consts.lifeCost);
		Play.Do("click ContinueButton");
		Assert.NotNull(GameObject.Find("NextLevelPanel"));
		// Continuing restores full health, which by the star thresholds gives 3 stars.
		Assert.Equal(3, PlayerPrefs.GetInt("LUMI_HL1"));
		Assert.Null(GameObject.Find("WatchAdButton"));
		Play.NoErrors();
	}
}
