using  UnityEngine;

/// <summary>
/// Holds the string names shared across scripts: GameObject tags, Animator parameter and state
/// names, and PlayerPrefs keys. The fields are static but neither readonly nor const, so any script
/// could reassign them at runtime, and every comparison would then use the new value. Each value
/// has to match the name set in the editor, the animator controller or the saved data exactly,
/// including case.
/// </summary>
public class TAGS 
{
	public	static string  shootZone =  "ShootZone";
	public	static string  enemy = "Enemy";
	public	static string  forestEnemy = "ForestEnemy";
	public	static string  player = "Player";
	public	static string  holeZone = "Hole";
	public	static string  groundEnv = "Ground";
	public  static string blood = "BloodEffect";
	public  static string handHoldRockGolem = "HandHoldRock";
	public  static string handHoldRockForest = "HandHoldRockForest";
	public  static string combatGear = "combatGearGrp";
	/// <summary>
	/// The tutorial triggers check the literal MyChar directly rather than through this field.
	/// </summary>
	public  static string childPlayer = "MyChar";
	public  static string gun = "Gun";
	public  static string propsEnviroment = "Props";
	public  static string rockEnemy = "Rock";
        
    public static string magnetProps = "Magnet";
	public static string pickupCoin = "CoinPickup";
	public static string pickupSpeedUp = "SpeedUpPickup";
	public	static string speedUpHolder = "SpeedUpHolder";
	public	static string magnetHolder = "MagnetHolder";
	public	static string cluesHolder = "CluesHolder";
	public static string clues = "Clues";
	public static string specialItems = "SpecialItem";
    public static string rivivePosTags = "RevivePos";

		
	/// <summary>
	/// These are animator names. running is checked as a state name through IsName; the others used
	/// in PlayerControl are trigger or bool parameters.
	/// </summary>
	public static string startGame = "StartGame";
	public static string running = "running";
	public static string groundAnim = "IsGround";
	public static string jumpLeft = "LeftSide";
	public static string jumpRight = "JumpSide";
	public static string slideDown = "Slide";
	public static string jumping = "Jump";
	public static string isInShootZone = "IsShootZone";
	public static string shootAnim = "Shoot";
	public static string playerDeath = "Dead";
	public static string isGetHit = "IsGetHit";
	public static string falling = "FallDown";
	public static string fallIdle = "Falling";
	public static string reloadAnim = "OutOfAmmo";
	public static string getHitByRock = "GetHitByRock";
	public static string deathInShootZone = "DeadInShootZone";
		
	//Enemy
	public static string roarEnemy = "Roar";
	/// <summary>
	/// Enemy animator names; beingHit is the trigger that PlayerControl sets on an enemy it shoots.
	/// </summary>
	public static string beingHit = "Damage";
	public static string loseHealth = "Health";
	public static string AIwalk = "Walk";
	public static string AIrun = "Run";
	public static string AIThrow = "ThrowRock";

	//Player keep
	public static string diamonHas = "PlayerDiamond";
	/// <summary>
	/// PlayerPrefs keys for saved currency, gear levels and outfits; UIControl and UnlockAll write
	/// several of them.
	/// </summary>
	public static string coinHas = "PlayerCoin";
	public static string playerSpeedGear = "PlayerSpeedGear";
	public static string playerDelayAttackGear ="PlayerDelayAttackGear";
	public static string playerMagnetGear ="PlayerMagnetGear";
	public static string playerBloodGear ="PlayerBloodGear";
	public static string currentOufit = "CurrentOutFit" ;
	public static string isOutfitOne = "OutfitOne";
	public static string isOutfitTwo = "OutfitTwo";
	public static string isOutfitThree = "OutfitThree";
	public static string isOutfitDefault = "OutfitDefault";
	//Ranking
	public static string minutesSurvive = "MinutesSurvival" ;
	//Ranking
		
	public static string secondsSurvive = "SecondsSurvival";
	//Ranking
		
	public static string bestTimeSurvive = "BestTimeSurvival";
	//Ranking
		
	public static string highScore = "PlayerHighScore";
}
