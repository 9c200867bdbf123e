/*
 * Holds the game's tuning numbers as static members grouped by topic. The groups are play-area
 * bounds, player and bonus settings, currency and campaign values, survival speeds per difficulty,
 * star values, pool sizes, damage and score per ship colour, and per-ship stats for the second
 * world. Most are constants, which are copied into each use at compile time. A few are static
 * fields that can be changed while the game runs.
 */
using UnityEngine;

public class Consts {

    public const float dontHitShip = 0.25f;
    public const float offset = 5f;
    /// <summary>
    /// minX and maxX are static fields, not constants, so other code can change the horizontal
    /// bounds at run time, while the vertical bounds stay fixed at -9 to 9.
    /// </summary>
    public static float minX = -19;
    public static float maxX = 19;
    public const float minY = -9;
    public const float maxY = 9;

    //General consts
    public const int playerMaxHp = 100;
    public const int maxBonus = 8;
    public const int percentToDropBonus = 50;
    public const int percentToDropBonusSurvival = 20;
    /// <summary>
    /// BonusClass counts these down with frame time, so they are in seconds.
    /// </summary>
    public const float minusHpBonusLifetime = 10f;
    public const float plusHpBonusLifetime = 10f;
    public const float shieldBonusLifetime = 10f;
    public const int bonusFactor = 5;
    
    public const int adsForDeaths = 3;

    //interogations
    public const int startingCurrency = 5;
    public const int lifeCost = 1;
    public const int showAds = 2;
    public const int maxLillies = 999;
    public const string daySaved = "LUMI_day";


    public const int easyCampaignFinished = 5;
    public const int mediumCampaignFinished = 8;
    public const int hardCampaignFinished = 10;

    public const string easyLevelCurrencySource = "LUMI_EL";
    public const string mediumLevelCurrencySource = "LUMI_ML";
    public const string hardLevelCurrencySource = "LUMI_HL";

    //Survival consts
    public const float initialSpeedEasy = 13f;
    public const float initialSpeedMedium = 17f;
    public const float initialSpeedHard = 23f;

    public const float easySpeedBonus = 0.15f;
    public const float mediumSpeedBonus = 0.2f;
    public const float hardSpeedBonus = 0.25f;
    
    public const float easyRotationSpeedBlueProjectile = 10f;
    public const float easySpeedBlueProjectile = 11f;
    public const float mediumSpeedBlueProjectile = 15f;
    public const float hardSpeedBlueProjectile = 20f;

    public const float easyRotationSpeedPurpleProjectile = 2.5f;
    public const float easySpeedPurpleProjectile = 11f;
    public const float mediumSpeedPurpleProjectile = 14f;
    public const float hardSpeedPurpleProjectile = 19f;

    public const float easySpeedYellowProjectile = 14f;
    public const float mediumSpeedYellowProjectile = 18f;
    public const float hardSpeedYellowProjectile = 22f;

    public const float level1to5 = 1f;
    public const float level5to9 = 1.5f;
    public const float level10to29 = 2f;
    public const int threeStars = 80;
    public const int twoStars = 50;

    public const int easyDificultyCheckPoint = 4;
    public const int mediumDificultyCheckPoint = 3;
    public const int hardDificultyCheckPoint = 2;

    public const int easyNumberOfShips = 3;
    public const int mediumNumberOfShips = 6;
    public const int hardNumberOfShips = 9;

	public const int initialMultiplier = 3;
    public const int levelChanger = 4;

    public const int maxShipsPoolNumber = 20;
    public const int maxShipBonusPool = 3;

    /// <summary>
    /// These base damages and the brown/purple and yellow medium and hard damages are static fields
    /// that can change at run time. The blue/green medium and hard damages below are constants.
    /// </summary>
    public static int blueAndGreenDamage = 3;
    public static int brownAndPurpleDamage = 3;
	public static int yellowDamage = 3;


	public static int brownAndPurpleDamageMedium = 4;
	public static int yellowDamageMedium = 5;

	public static int brownAndPurpleDamageHard = 7;
	public static int yellowDamageHard = 8;

    /// <summary>
    /// At 25, bigDamage is a quarter of playerMaxHp (100).
    /// </summary>
    public const int bigDamage = 25;
	public const int blueAndGreenDamageMedium = 4;
	public const int blueAndGreenDamageHard = 7;
    public const int blueAndGreenScore = 10;
    public const int brownAndPurpleScore = 15;
    public const int yellowScore = 20;
    /// <summary>
    /// Each enemy colour follows the same pattern of max HP, cooldown, speed and projectile pool
    /// size. Yellow and green also have a second cooldown and a second pool value.
    /// </summary>
    public const int blueShipMaxHp = 2;
    public const float blueShipCoolDown = 3f;
    public const float blueShipSpeed = 5f;
    public const int blueShipProjectilesPool = 5;

    public const int yellowShipMaxHp = 2;
    public const float yellowShipCoolDown = 3f;
    public const float yellowShipCoolDown2 = 5f;
    public const float yellowShipSpeed = 4f;
    public const int yellowShipProjectilesPool = 4;
    public const int yellowShipProjectilesPool2 = 5;

    public const int greenShipMaxHp = 3;
    public const float greenShipCoolDown = 3f;
    public const float greenShipCoolDown2 = 10f;
    public const float greenShipSpeed = 1.5f;
    public const int greenShipProjectilesPool = 5;
    public const int greenShipProjectilesPool2 = 2;

    public const int purpleShipMaxHp = 2;
    public const float purpleShipCoolDown = 5f;
    public const float purpleShipSpeed = 4f;
    public const int purpleShipProjectilesPool = 6;

    public const int brownShipMaxHp = 2;
    public const float brownShipCoolDown = 4f;
    public const float brownShipSpeed = 5f;
    public const int brownShipProjectilesPool = 10;



    //---------------------------------------- World 2 consts ------------------------------

    public const int world2_ship1_hp = 2;
    public const float world2_ship1_cooldown = 5f;
    public const float world2_ship1_speed = 5f;

    public const int world2_ship2_hp = 2;
    public const float world2_ship2_cooldown = 5f;
    public const float world2_ship2_timeBetweenProjectiles = 0.5f;
    public const float world2_ship2_speed = 5f;

    public const int world2_ship3_hp = 2;
    public const float world2_ship3_cooldown = 5f;
    public const float world2_ship3_speed = 5f;

    public const int world2_ship4_hp = 2;
    public const float world2_ship4_cooldown = 5f;
    public const float world2_ship4_speed = 5f;

    public const int world2_ship5_hp = 2;
    public const float world2_ship5_cooldown = 5f;
    public const float world2_ship5_speed = 5f;

    public const int world2_ship6_hp = 2;
    public const float world2_ship6_cooldown = 5f;
    public const float world2_ship6_speed = 5;

    public const int world2_ship7_hp = 2;
    public const float world2_ship7_cooldown = 5f;
    public const float world2_ship7_speed = 5;


}
