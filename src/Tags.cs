/*
 * Gathers the fixed strings used to identify game objects, bullet kinds, spawn points and UI
 * panels, so scripts compare against one shared spelling instead of literals.
 */
using UnityEngine;

public class Tags  {

    public const string ENEMY = "Enemy";
    public const string PLAYER = "Player";
    public const string PLAYER_BULLET = "PBullet";
    public const string ENEMY_BULLET = "EBullet";
    public const string OBJS_CLEANER = "eCarCleaner";
    /// <summary>
    /// TYPE_ values name bullet kinds separately from the PLAYER_BULLET and ENEMY_BULLET tags; they
    /// are distinct strings.
    /// </summary>
    public const string TYPE_PLAYER = "PlayerBullet";
    public const string TYPE_ENEMY = "EnemyBullet";
    public const string SPAWN_ROAD = "spawnRoad";
    public const string SPAWN_AI = "spawnAI";
    public const string POWER_UP = "powerUp";
    public const string SURYA = "surya";
    public const string TRAFFIC = "Traffic";
    public const string SURYA_HEALTH = "suryaHealth";
    public const string OBSTACLE_POTHOLE = "ObstacleP";
    public const string OBSTACLE_BARRICADE = "ObstacleB";
    public const string CAR_PANEL = "CarsPanel";
    public const string GUN_PANEL = "GunsPanel";
    /// <summary>
    /// TrafficVehicles compares a leaving collider's tag against this value with Equals, which is
    /// case-sensitive.
    /// </summary>
    public const string NEAR_MISS = "NearMiss";
    public const string BACKGROUND = "Background";
    public const string LOADING = "Loading";
    public const string SHEILD = "Sheild";
    public const string BLUR = "Blur";
    public const string SHOOTPOINT = "shootpoint";
    public const string MUZZLE = "Muzzle";
    public const string INAPP_PANEL = "inAppScreen";
}
