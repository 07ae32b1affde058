/*
 * Holds the scene objects, sprites and game state that the player controller works with, covering
 * cursors, hints, tutorial overlays, weather, shop items, fish records, levels and casting. It
 * also adds button handlers for vibration muting, the exp/gold readout and hint-page navigation.
 * Vibration muting flips a flag, then one routine redraws the button and saves, so every toggle
 * persists. The exp/gold readout keeps a 0/1 mode field that the switch and reset handlers change
 * before redrawing one shared text. Hint navigation reads tempPageSaved and maps the current page
 * number to the page passed to GotoHintsPage. Debug is aliased to the Unity type because
 * System.Diagnostics, also imported, has its own Debug class.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

using System.Security.Cryptography;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public partial class PlayerController : MonoBehaviour
{

    /// <summary>
    /// One cursor texture for each of three pointer looks: fly, reel and fish.
    /// </summary>
    public Texture2D cursorTextureFly;
    public Texture2D cursorTextureReel;
    public Texture2D cursorTextureFish;

    /// <summary>
    /// CursorMode.Auto lets Unity draw a hardware cursor on platforms that support one and fall
    /// back to software drawing elsewhere.
    /// </summary>
    CursorMode cursorMode = CursorMode.Auto;
	/// <summary>
	/// The flag that ToggleMutedVibration flips. SetVibrationMuteGraphic picks the button sprite
	/// from it.
	/// </summary>
	public bool vibrationMuted;
	public Image referenceToVibrationMutingButton;
	/// <summary>
	/// Read at index 0 when unmuted and index 1 when muted, so the array needs at least two
	/// entries.
	/// </summary>
	public Sprite[] vibrationMutedGraphics;

	/// <summary>
	/// Any value other than 0 or 1 makes UpdateDisplayExpOrGold leave the text unchanged and makes
	/// SwitchToDisplayExpOrGold do nothing at all.
	/// </summary>
	int tackleScreenShowExporGoldType = 0; // 0=exp or 1=gold

	/// <summary>
	/// One text serves both modes. The prefix "Exp " or "Gold " written before the number shows
	/// which value is displayed.
	/// </summary>
	public TextMeshProUGUI referenceToInventoryGoldText;

	public GameObject referenceToFishingLicenceExp;
	public GameObject referenceToFishingLicenceTotalFish;
	public GameObject referenceToFishingLicenceUnlocked;
	public GameObject referenceToFishingLicenceLocked;

	public GameObject referenceToFishingLicenceExpBig;
	public GameObject referenceToFishingLicenceTotalFishBig;
	public GameObject referenceToFishingLicenceUnlockedBig;
	public GameObject referenceToFishingLicenceLockedBig;

	public GameObject referenceToCreditButton;
	public GameObject referenceToTutorialButton;
	public GameObject referenceToMuteButton;
	public CanvasScaler referenceToCanvasScaler;
	public TextMeshProUGUI referenceToBetaText;

	public Sprite[] GUIRodSprites2;

	// Hints
	public Image referenceToHintsPageImage;
	public Sprite[] hintsSprites;
	public GameObject HintsReference;
	public GameObject referenceToHints_MainScreen;
	public GameObject referenceToHints_FishingMenuScreen;
	public GameObject referenceToHints_GameplayControlMenuScreen;
	public GameObject referenceToHints_DescriptionScreen;
	public Image referenceToHints_DescriptionImage;
	public GameObject referenceToHints_DescriptionScreen2;
	public Image referenceToHints_DescriptionImage2;
	public GameObject referenceToHints_DescriptionScreen3;
	public Image referenceToHints_DescriptionImage3;
	public GameObject referenceToHints_DescriptionScreenLocationGuide;
	public Image referenceToHints_DescriptionImageLocationGuide;
	public GameObject referenceToHints_DescriptionScreenFishSpecies;
	public Image referenceToHints_DescriptionImageFishSpecies;
	public GameObject referenceToHints_DescriptionScreenControls;
	public Image referenceToHints_DescriptionImageControls;
	public GameObject referenceToCastingPagesNextButtonControls;
	public GameObject referenceToCastingPagesNextButtonIngameMenu;
	public GameObject referenceToCastingPagesNextButtonWorldMap;
	public GameObject referenceToCastingPagesNextButtonControlsToTitle1;
	public GameObject referenceToCastingPagesNextButtonControlsToTitle2;
	public GameObject referenceToHints_DescriptionScreenCatchingFish;
	public Image referenceToHints_DescriptionImageCatchingFish;
	public GameObject referenceToCastingPagesNextButtonHookingFish;
	public GameObject referenceToCastingPagesNextButtonFightingFish;
	public GameObject referenceToCastingPagesNextButtonCatchingFishToTitle1;
	public GameObject referenceToCastingPagesNextButtonCatchingFishToTitle2;
	public GameObject referenceToCastingPagesNextButton;
	public GameObject referenceToCastingPagesNextButtonLocationGuide;
	public GameObject referenceToCastingPagesNextButtonFishSpecies;
	/// <summary>
	/// The only state the hint handlers in this class read. They call GotoHintsPage only when it
	/// equals one of the page numbers they test, so any other value makes their clicks do nothing.
	/// </summary>
	public int tempPageSaved;

	public GameObject referenceToJoystick;
	public GameObject referenceToJoystickIcon;
	public GameObject referenceToPCJoystickIcon;
	public GameObject referenceToReleaseFishButton;
	public GameObject referenceToKeepFishButton;

	// Tutorial
	public bool completedTutorial;
    public GameObject referenceToFishSpawnerTutorial;
	public bool duckHasQuacked;
	public GameObject referenceToTackleBoxButton;

	public GameObject referenceQuitTutorialButton;
	public GameObject referenceCancelAiming;
	public GameObject referenceToDuckTutorialGameObject;

	public int tutorialStateCounter;

	public GameObject referenceToTutorialCurrents;
	public GameObject referenceToXMarkerOnShore;
	public GameObject referenceToTutorialDuck;

	public GameObject referenceToTutorial_DuckPhrases;
	public TextMeshProUGUI referenceToTutorial_DuckPhrasesText;

	public GameObject referenceToTackleBar;


	public GameObject referenceToPCMovementOverlay;
	public Sprite[] pcMovementOverlaySprites;

	public Image overlayWASDImage;
	public Image overlayArrowsImage;

	public GameObject referenceToMobileMovementOverlay;


	public int overlayWASDCounter;
	public int overlayWASDFrame;


	public GameObject referenceToTapRodOverlay;
	public GameObject referenceToAimCastOverlay;
	public GameObject referenceToSwipeToCastOverlay;

	public GameObject referenceToSwipeUpOverlay;

	public GameObject referenceToReelInOverlay;
	public GameObject referenceToReelInOverlayPC;

	public GameObject referenceToTensionZones;
	public GameObject referenceToTensionZonesPC;

    public tutorialStates tutorialState;
    public tutorialStates lastTutorialState;

	public tutorialMenuStates tutorialMenuState;

	public GameObject referenceToCostTextInShop;

	public Sprite[] listOfMapSelectionPolaroidPopups;
	public GameObject referenceToMapSelectionScreen_FishLegend;
	public GameObject referenceToMapSelectionScreen_FishingLicensePopup;
	public GameObject referenceToUpMidDownRod;
	public GameObject referenceToRodGUI;
	public Sprite[] UpMidDownRodSprites;
	
	public GameObject referenceToAgreementPopup;


	public int numberTimesClick1;
	public int numberTimesClick2;
	public int numberTimesClick3;

	public GameObject elkPrefab;
	public GameObject squirrelPrefab;
	public GameObject ghostElkPrefab;
	bool ghostElkHasBeenSpawned;

	public GameObject referenceToCreditsBigfoot;

	public GameObject bigFootPrefab;

	public bool audioMuted;
	public Image referenceToAudioMutingButton;
	public Sprite[] audioMutedGraphics;

	public bool isWalkingOnWater;
	public AudioScript referenceAudioScript;

    // CAVE
    public bool pickedUp5GoldInRockyCanyonCave;
    public GameObject referenceTo5GoldInRockyCanyonCave;

	public bool pickedUp3GoldInRedrockCanyonCave;
	public GameObject referenceTo3GoldInRedrockCanyonCave;

    public bool pickedUp2GoldInAlpineLakeCave;
    public GameObject referenceTo2GoldInAlpineLakeCave;
    public bool pickedUp2GoldInAlpineLakeCave2;
    public GameObject referenceTo2GoldInAlpineLakeCave2;
    public bool pickedUp2GoldInAlpineLakeCave3;
    public GameObject referenceTo2GoldInAlpineLakeCave3;
    public bool pickedUp2GoldInAlpineLakeCave4;
    public GameObject referenceTo2GoldInAlpineLakeCave4;
	public bool pickedUp2GoldInAlpineLakeCave5;
    public GameObject referenceTo2GoldInAlpineLakeCave5;

	public GameObject[] referenceToMapPopups;

	public GameObject mapPopupsReferenceTotalMapsUnlocked;
	public GameObject mapPopupsReferenceTotalMapsLocked;
	public GameObject mapPopupsReferenceExp;
	public GameObject mapPopupsTotalFish;

	public int clickDelay;
	public GameObject referenceToBigPolaroid;
	public int bigPolaroidCounter;



	public GameObject referenceToMapSelect;
	public Sprite[] mapSelectBGSprites;

	public int mapSelectAnimationCounter;
	int mapSelectAnimationFrame;


	public GameObject referenceToTitleButtons;


	public Sprite[] titleScreenBGSprites;
	public int titleScreenCounter;



//EFFECTS
	public GameObject rainEffectReference;
	public GameObject snowEffectReference;
	public GameObject cloudEffectReference;
	public GameObject sunnyEffectReference;
	public GameObject blizzardEffectReference;
	public GameObject downpourEffectReference;
	public Sprite[] sunnyEffectSprites;



	// Achievements
	public int achievements_TotalNumberOfFishCaught; 
	public int achievements_SpottedBigfoot;
	

//TITLE SCREEN CLOUD ANIMATIONS
public GameObject titleCloudsReference;
public Sprite[] titleCloudsAnimationSprites;
public int titleCloudsAnimationCounter;
public int titleCloudsAnimationState;

public GameObject titleBird1Reference;
public Sprite[] titleBird1AnimationSprites;
public int titleBird1AnimationCounter;
public int titleBird1AnimationState;

public GameObject titleBird2Reference;
public Sprite[] titleBird2AnimationSprites;
public int titleBird2AnimationCounter;
public int titleBird2AnimationState;

public GameObject titleBird3Reference;
public int titleBird3AnimationCounter;
public int titleBird3AnimationState;

public GameObject titleHawkReference;
public int titleHawkAnimationCounter;
public int titleHawkAnimationState;






//Weather System
public int clockCounterSinceWeatherChange;
public int clockCounterSinceMayflyActivated;

public bool mayflyIsActive;

	public int weatherState;
public GameObject WeatherIconReference;
public GameObject WeatherTextReference;

public Sprite[] weatherSpriteIcons;

public Sprite[] mayflySpriteIcons;

public GameObject mayFlyIconReference;





// Biggest Fish Caught
private int RainbowTrout_BiggestRecordedFishLb;
private int RainbowTrout_BiggestRecordedFishOz;
private int RainbowTrout_BiggestRecordedLocationCaught;
private int RainbowTrout_BiggestRecordedQuadrantCaught;
private LiveFish.fishSizes RainbowTroutSize;

private int CutthroatTrout_BiggestRecordedFishLb;
private int CutthroatTrout_BiggestRecordedFishOz;
private int CutthroatTrout_BiggestRecordedLocationCaught;
private int CutthroatTrout_BiggestRecordedQuadrantCaught;
private LiveFish.fishSizes CutthroatTroutSize;

private int BrownTrout_BiggestRecordedFishLb;
private int BrownTrout_BiggestRecordedFishOz;
private int BrownTrout_BiggestRecordedLocationCaught;
private int BrownTrout_BiggestRecordedQuadrantCaught;
private LiveFish.fishSizes BrownTroutSize;

private int BrookTrout_BiggestRecordedFishLb;
private int BrookTrout_BiggestRecordedFishOz;
private int BrookTrout_BiggestRecordedLocationCaught;
private int BrookTrout_BiggestRecordedQuadrantCaught;
private LiveFish.fishSizes BrookTroutSize;

private int GoldenTrout_BiggestRecordedFishLb;
private int GoldenTrout_BiggestRecordedFishOz;
private int GoldenTrout_BiggestRecordedLocationCaught;
private int GoldenTrout_BiggestRecordedQuadrantCaught;
private LiveFish.fishSizes GoldenTroutSize;

private int Grayling_BiggestRecordedFishLb;
private int Grayling_BiggestRecordedFishOz;
private int Grayling_BiggestRecordedLocationCaught;
private int Grayling_BiggestRecordedQuadrantCaught;
private LiveFish.fishSizes GraylingSize;

private int WhiteSucker_BiggestRecordedFishLb;
private int WhiteSucker_BiggestRecordedFishOz;
private int WhiteSucker_BiggestRecordedLocationCaught;
private int WhiteSucker_BiggestRecordedQuadrantCaught;
private LiveFish.fishSizes WhiteSuckerSize;

private int Whitefish_BiggestRecordedFishLb;
private int Whitefish_BiggestRecordedFishOz;
private int Whitefish_BiggestRecordedLocationCaught;
private int Whitefish_BiggestRecordedQuadrantCaught;
private LiveFish.fishSizes WhitefishSize;

/// <summary>
/// Lake Trout is the only species whose pounds and ounces are public, so those two can be set in
/// the Inspector and read from other classes. Its location, quadrant and size stay private like the
/// rest.
/// </summary>
public int LakeTrout_BiggestRecordedFishLb;
public int LakeTrout_BiggestRecordedFishOz;
private int LakeTrout_BiggestRecordedLocationCaught;
private int LakeTrout_BiggestRecordedQuadrantCaught;
private LiveFish.fishSizes LakeTroutSize;


public GameObject TextPhrasesReference;
public int textPhrasesState;
public int counterTextPhrases;



public GameObject GUIRodReference;
public Sprite[] GUIRodSprites;
public int GUIRodAnimationCounter;
public int GUIRodAnimationState;



public GameObject fishingRodButtonReference;

public bool reelingInLine;
public bool downOnFishingRodReelingIn;

public GameObject smallFishGameObject;
public GameObject mediumFishGameObject;
public GameObject largeFishGameObject;
public GameObject trophyFishGameObject;
public GameObject beaverPrefab;
public GameObject mallardDuckPrefab;


//Tension System
public GameObject tensionBarReference;
public GameObject tensionSliderReference;

public int tensionState;


//Shop
public GameObject ShopHighlightBox_Reference;
private int ShopItemHighlighted;

public GameObject DetailNameDescriptionText_Reference;
public GameObject DetailDescriptionText_Reference;
public GameObject BuyFromShopButton_Reference;


/// <summary>
/// Twelve shop items, each with a matching cost text object in the block below.
/// </summary>
public GameObject Shop_DryFly_Reference;
public GameObject Shop_Streamer_Reference;
public GameObject Shop_WetFly_Reference;
public GameObject Shop_WadingBoots_Reference;
public GameObject Shop_FlyRodLight_Reference;
public GameObject Shop_FlyRodMedium_Reference;
public GameObject Shop_Flashlight_Reference;
public GameObject Shop_Sunglasses_Reference;
public GameObject Shop_FishIDGuide_Reference;
public GameObject Shop_FishingGuide_Reference;
public GameObject Shop_WinterCoat_Reference;
public GameObject Shop_BoneBracelet_Reference;

public GameObject DryFly_Cost_Text_Reference;
public GameObject Streamer_Cost_Text_Reference;
public GameObject WetFly_Cost_Text_Reference;
public GameObject WadingBoots_Cost_Text_Reference;
public GameObject FlyRodLight_Cost_Text_Reference;
public GameObject FlyRodMedium_Cost_Text_Reference;
public GameObject Flashlight_Cost_Text_Reference;
public GameObject Sunglasses_Cost_Text_Reference;
public GameObject FishIDGuide_Cost_Text_Reference;
public GameObject FishingGuide_Cost_Text_Reference;
public GameObject WinterCoat_Cost_Text_Reference;
public GameObject BoneBracelet_Cost_Text_Reference;


/// <summary>
/// Ownership flags cover ten of the twelve shop items. The dry fly and the light fly rod have no
/// owned flag here.
/// </summary>
public bool owned_Streamer;
public bool owned_WetFly;
public bool owned_WadingBoots;
public bool owned_FlyRodMedium;
public bool owned_Flashlight;
public bool owned_Sunglasses;
public bool owned_FishIDGuide;
public bool owned_FishingGuide;
public bool owned_WinterCoat;
public bool owned_BoneBracelet;


/// <summary>
/// Only the dry fly and the light fly rod have a cost field in this class.
/// </summary>
private int DryFly_Cost;
private int FlyRodLight_Cost;



public bool completedCast;
public bool completedCastAnimation;
public float castingPower;


/// <summary>
/// UpdateDisplayExpOrGold caps whichever value it is displaying at 999 by writing back to this
/// field.
/// </summary>
public int exp;
public int gold;


public GameObject CaughtFishNameGUIText;
public GameObject CaughtFishSizeLbsGUIText;
public GameObject CaughtFishSizeOzGUIText;
public GameObject CaughtFishExpAmtGUIText;
public GameObject CaughtFishGoldAmtGUIText;
public GameObject CaughtFishNewRecordGUIText;

private LiveFish.fishTypes FishOnHookType;
private LiveFish.fishSizes FishOnHookSize;
public int FishOnHookSizeLbs;
public int FishOnHookSizeOz;
public int FishOnHookExpValue;
public int FishOnHookGoldValue;
public Sprite[] smallFishGUISpritesArray;
public Sprite[] mediumFishGUISpritesArray;
public Sprite[] largeFishGUISpritesArray;

private GameObject[] allWalkableWaterGameObjects;




private int totalGoldEverEarned;

public GameObject ShopTotalGoldGUIText;



public guiStates guiState;

public Sprite[] PolaroidBGSprites;
public Sprite[] PolaroidTrophySprites;

public bool isDownPour;

public GameObject TitleReference;
public GameObject TutorialReference;
public Sprite[] tutorialSpriteArray;
public int currentTutorialSlideNumber;
public GameObject CreditsReference;
public GameObject SelectMapReference;
public GameObject TackleBoxReference;
public int tackleSelected;

int tackleBoxState;
int tackleBoxCounter;
int tackleBoxType;

public GameObject selectedBoxTackleReference;
public Sprite[] tackleBoxSprites;


public Sprite[] BaitSpritesForTensionMeter;

public GameObject TackleBoxMenuReference;
public GameObject ShopReference;
public GameObject TackleBarReference;
public GameObject TrophyRoomReference;
public GameObject CaughtFishReference;
public GameObject CaughtFishImageReference;

public GameObject JoyStickReference;

public GameObject AngleConfirmationIconsReference;
public GameObject AngleConfirmationCancel2IconReference;

public GameObject TackleboxButtonReference;

public GameObject BaitInWaterReference;


public GameObject BeaverPondLevel;
public GameObject AlpineLakeLevel;
public GameObject RedrockCanyonLevel;
public GameObject FallsCreekLevel;
public GameObject PineCreekLevel;
public GameObject ForestPondLevel;
public GameObject RockyCanyonLevel;
public GameObject CaveRockyCanyonLevel;
public GameObject CaveRedrockCanyonLevel;
public GameObject CaveAlpineLakeLevel;


/// <summary>
/// Unlock flags exist for the seven outdoor levels only. The three cave levels listed above have
/// none.
/// </summary>
public bool BeaverPondLevelUnlocked;
public bool AlpineLakeLevelUnlocked;
public bool RedrockCanyonLevelUnlocked;
public bool FallsCreekLevelUnlocked;
public bool PineCreekLevelUnlocked;
public bool ForestPondLevelUnlocked;
public bool RockyCanyonLevelUnlocked;



/// <summary>
/// ActiveWaterCollidersReference stands apart from the seven per-level water collider sets that
/// follow it.
/// </summary>
public GameObject ActiveWaterCollidersReference;
public GameObject BeaverPondWaterCollidersReference;
public GameObject AlpineLakeWaterCollidersReference;
public GameObject RedrockCanyonWaterCollidersReference;
public GameObject FallsCreekWaterCollidersReference;
public GameObject PineCreekWaterCollidersReference;
public GameObject ForestPondWaterCollidersReference;
public GameObject RockyCanyonWaterCollidersReference;



public int currentLevelNumber;

public GameObject ReferenceToFlashLightOverlay;

public GameObject referenceToBigFootInScene;
public int timeInAlpineWithoutACoatCounter;

public Rigidbody2D rb;

private AudioScript audioManagerReference;

public Texture btnTexture;



private Camera cameraReference;

bool showHUD;

/// <summary>
/// Rect arguments are x, y, width, height, so the window starts 20 pixels from the left and top and
/// measures 120 by 50.
/// </summary>
public Rect windowRect = new Rect(20, 20, 120, 50);

bool playMusic;

public Animator anim;
public bool moving;
public int facingDirection;

float finalCastingAngle;
public bool finalCastingAngleConfirmed;

Vector2 resultingV2;

GameObject joystickReference;


public bool PlayerInRangeOfWater;

public fishingStates fishingState;

public GameObject FishOnHook;

public bool SwipeUpToHook;
public int SwipedUpFishCanHookCounter;

public GameObject castingAngleReference;
public GameObject castingAngleBoundsReference;
public float castingAngleBoundsDegrees;

int DelayAfterNettingCounter;


//Buttons
public bool hoveringGUI;


GameObject fishingLineObj;
LineRenderer line;
int ratioNumber;
Vector2 final;
float length;
bool SW;

Vector3 startpos;
Vector3 endpos;
float cameraPositionX;
float cameraPositionY;
float cameraPositionZ;

public GameObject referenceToTestingText;

public Vector2 starting_BaitInWaterPosition;


public bool pressingDown;
public Vector3 startPos;
public Vector3 direction;
int totalNumberOfSwipesSincePressingDown;

int dragState;
int counterTimeSinceLastDrag;

int rodState;
public float fishFatigue;

int tensionCounter;
float tensionChangeRate;

public float starting_distanceFromPlayerToBaitInWater;

int canBurstOfDragInBlueZoneCounter;
int canBurstOfDragInRedZoneCounter;


public bool stalagmitePhraseSpoken;


int flyIndicatorState;


int titleScreenBGAnimationCounter;
int titleScreenBGAnimationFrame;

public float degrees;
public float joyStickX;
public float joyStickY;

public int delayAfterFinishedCastingCounter;

public int baitInSpookModeCounter;
public bool baitInSpookMode;

public Vector2 resultingV2PlayerToBaitInWater;
public float distanceFromPlayerToBaitInWater;






public bool agreedToPrivacyPolicyAndTermsOfService;


//GLOBALS
GlobalGameInformationToSave GlobalGameInformationToSave1 = new GlobalGameInformationToSave();

	


/// <summary>
/// Both branches call SetVibrationMuteGraphic after flipping the flag, so every toggle redraws the
/// button and saves. For example, pressing while unmuted sets vibrationMuted to true, shows sprite
/// 1, then saves.
/// </summary>
public void ToggleMutedVibration()
	{	
		if (vibrationMuted == true)
		{
			this.vibrationMuted = false;
			this.SetVibrationMuteGraphic();
		}
		else
		{
			this.vibrationMuted = true;
			this.SetVibrationMuteGraphic();
		}
		
	
	}
/// <summary>
/// Chooses the sprite from the current flag without changing it. This routine is used after a
/// toggle and can also refresh the button to match a loaded value.
/// </summary>
public void SetVibrationMuteGraphic()
	{
		if(this.vibrationMuted == true)
		{
			referenceToVibrationMutingButton.sprite = this.vibrationMutedGraphics[1]; 
		}
		else 
		{
			this.referenceToVibrationMutingButton.sprite = this.vibrationMutedGraphics[0];  
		}





		// This check runs after the sprite assignment, so when not on mobile the chosen sprite is
		// discarded and the button is hidden. The button is visible only on mobile.
		if(this.isMobile == false)
			{
				this.referenceToVibrationMutingButton.sprite = null;
				this.referenceToVibrationMutingButton.transform.gameObject.SetActive(false);
			}







		// The save runs on every call, on mobile or not and whether the flag changed or not,
		// always with the argument "0".
		DoSaveGlobalGameInformation("0");
	}
/// <summary>
/// Forces exp mode and redraws, so the readout shows exp whichever mode was active before.
/// </summary>
public void ResetDisplayExpOrGold()
	{
		this.tackleScreenShowExporGoldType = 0;
		this.UpdateDisplayExpOrGold();
	}
/// <summary>
/// Draws only the value selected by tackleScreenShowExporGoldType. Example: in exp mode with exp
/// 1250, exp is set to 999 and the text becomes "Exp 999". The cap changes the stored field, not
/// just the text.
/// </summary>
public void UpdateDisplayExpOrGold()
	{
		if(this.tackleScreenShowExporGoldType == 0)
		{
			if(this.exp > 999)
			{
				this.exp = 999;
			}
			this.referenceToInventoryGoldText.text = "Exp " + this.exp.ToString();
		}
		else if(this.tackleScreenShowExporGoldType == 1)
		{
			// Gold is capped only when gold mode is drawn. In exp mode a gold value above 999 is
			// left untouched until the readout switches to gold.
			if(this.gold > 999)
			{
				this.gold = 999;
			}
			this.referenceToInventoryGoldText.text = "Gold " + this.gold.ToString();
		}
	}
/// <summary>
/// Toggles the mode between 0 and 1 and redraws the text. Example: from mode 0 with gold 40 it sets
/// mode 1 and shows "Gold 40".
/// </summary>
public void SwitchToDisplayExpOrGold()
	{
		if(this.tackleScreenShowExporGoldType == 0)
		{
			this.tackleScreenShowExporGoldType = 1;
			this.UpdateDisplayExpOrGold();
		}
		else if(this.tackleScreenShowExporGoldType == 1)
		{
			this.tackleScreenShowExporGoldType = 0;
			this.UpdateDisplayExpOrGold();
		}
	}






	//SMALL FUNCTIONS FOR BUTTONS=========================================

	

	public void ClickOnNextCastingPage()
	{
		// Advances within fixed chains: 11→12→13, 30→31→32→33, 40→41→42→43→44, 51→52, 53→54 and
		// 57→58. The last page of each chain has no branch, so Next does nothing there. Pages 61
		// and 62 have no branch either.
		if(tempPageSaved == 11)
		{
			GotoHintsPage(12);
		}
		else if(tempPageSaved == 12)
		{
			GotoHintsPage(13);
		}
		else if(tempPageSaved == 30)
		{
			GotoHintsPage(31);
		}
		else if(tempPageSaved == 31)
		{
			GotoHintsPage(32);
		}
		else if(tempPageSaved == 32)
		{
			GotoHintsPage(33);
		}
		else if(tempPageSaved == 40)
		{
			GotoHintsPage(41);
		}
		else if(tempPageSaved == 41)
		{
			GotoHintsPage(42);
		}
		else if(tempPageSaved == 42)
		{
			GotoHintsPage(43);
		}
		else if(tempPageSaved == 43)
		{
			GotoHintsPage(44);
		}


		else if(tempPageSaved == 51)// INGAME MENU HINTS
		{
			GotoHintsPage(52);
		}

		else if(tempPageSaved == 53)// INGAME MENU HINTS
		{
			GotoHintsPage(54);
		}
		
		else if(tempPageSaved == 57)// World Map HINTS
		{
			GotoHintsPage(58);
		}


	}

	/// <summary>
	/// Acts only from page 50. Mobile goes to page 51 and desktop to page 53, and each of these
	/// then has one Next step, to 52 or 54.
	/// </summary>
	public void ClickedOnInGameMenuHintsButton()
	{
		
		if(tempPageSaved == 50)
		{
			
			if(isMobile == true)
			{
				GotoHintsPage(51);
			}
			else
			{
				GotoHintsPage(53);
			}
		}
	}
	/// <summary>
	/// Acts only from page 50 and opens 57. ClickOnNextCastingPage can then move on to 58.
	/// </summary>
	public void ClickedOnWorldMapMenuHintsButton()
	{
		
		if(tempPageSaved == 50)
		{
			
			GotoHintsPage(57);
		}
	}

	/// <summary>
	/// Acts only from page 60 and opens 61. No Next branch handles 61.
	/// </summary>
	public void ClickedOnHookingFishTipsHintsButton()
	{

        if (tempPageSaved == 60)
        {

            GotoHintsPage(61);
        }
    }

		/// <summary>
		/// Acts only from page 60, like the hooking tips handler, but opens 62. No Next branch
		/// handles 62.
		/// </summary>
		public void ClickedOnFightingFishTipsHintsButton()
	{

        if (tempPageSaved == 60)
        {

            GotoHintsPage(62);
        }
    }








}
