/*
 * Defines the layout of saved progress and the numbered states the player controller switches on.
 * GlobalGameInformationToSave is a flat, serializable record of what persists between sessions:
 * settings, exp and gold, shop ownership, each species' record catch, collected cave gold and
 * mayfly timing. The enums give fixed numbers to fishing, interface, tutorial and text-phrase
 * states, and several members are aliases that share a value with an earlier one. weatherStates
 * gives the weather numbers as plain int constants rather than an enum. ResetGameToDefault writes
 * new-game values into the controller's own progress fields and only then calls the shop and
 * level-unlock refresh methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;
using TMPro;

public partial class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Only public fields and no properties, so Unity serializes each field under its own name;
    /// with a name-based format such as JSON, renaming a field would leave it at its default when
    /// an older save is loaded.
    /// </summary>
    [System.Serializable]
    public class GlobalGameInformationToSave
    {
        public bool agreedToPrivacyPolicyAndTermsOfService;
        public bool completedTutorial;
        public bool audioMuted;
        public bool vibrationMuted;

        public int tackleSelected;
        public int exp;
        public int gold;
        public int totalGoldEverEarned;

        /// <summary>
        /// This field and owned_FlyRodLight default to true, so a freshly constructed record
        /// already owns those two items, and every other owned_ flag starts false.
        /// </summary>
        public bool owned_DryFly = true;
        public bool owned_Streamer;
        public bool owned_WetFly;
        public bool owned_WadingBoots;
        public bool owned_FlyRodLight = true;
        public bool owned_FlyRodMedium;
        public bool owned_Flashlight;
        public bool owned_Sunglasses;
        public bool owned_FishIDGuide;
        public bool owned_FishingGuide;
        public bool owned_WinterCoat;
        public bool owned_BoneBracelet;

        public int achievements_TotalNumberOfFishCaught;
        public int achievements_SpottedBigfoot;

        /// <summary>
        /// Each of the nine species repeats the same five fields: the record weight split into
        /// whole pounds and extra ounces, two ints for where it was caught, and a ...Size value
        /// that ResetGameToDefault never assigns.
        /// </summary>
        public int RainbowTrout_BiggestRecordedFishLb;
        public int RainbowTrout_BiggestRecordedFishOz;
        public int RainbowTrout_BiggestRecordedLocationCaught;
        public int RainbowTrout_BiggestRecordedQuadrantCaught;
        public int RainbowTroutSize;

        public int CutthroatTrout_BiggestRecordedFishLb;
        public int CutthroatTrout_BiggestRecordedFishOz;
        public int CutthroatTrout_BiggestRecordedLocationCaught;
        public int CutthroatTrout_BiggestRecordedQuadrantCaught;
        public int CutthroatTroutSize;

        public int BrownTrout_BiggestRecordedFishLb;
        public int BrownTrout_BiggestRecordedFishOz;
        public int BrownTrout_BiggestRecordedLocationCaught;
        public int BrownTrout_BiggestRecordedQuadrantCaught;
        public int BrownTroutSize;

        public int BrookTrout_BiggestRecordedFishLb;
        public int BrookTrout_BiggestRecordedFishOz;
        public int BrookTrout_BiggestRecordedLocationCaught;
        public int BrookTrout_BiggestRecordedQuadrantCaught;
        public int BrookTroutSize;

        public int GoldenTrout_BiggestRecordedFishLb;
        public int GoldenTrout_BiggestRecordedFishOz;
        public int GoldenTrout_BiggestRecordedLocationCaught;
        public int GoldenTrout_BiggestRecordedQuadrantCaught;
        public int GoldenTroutSize;

        public int Grayling_BiggestRecordedFishLb;
        public int Grayling_BiggestRecordedFishOz;
        public int Grayling_BiggestRecordedLocationCaught;
        public int Grayling_BiggestRecordedQuadrantCaught;
        public int GraylingSize;

        public int WhiteSucker_BiggestRecordedFishLb;
        public int WhiteSucker_BiggestRecordedFishOz;
        public int WhiteSucker_BiggestRecordedLocationCaught;
        public int WhiteSucker_BiggestRecordedQuadrantCaught;
        public int WhiteSuckerSize;

        public int Whitefish_BiggestRecordedFishLb;
        public int Whitefish_BiggestRecordedFishOz;
        public int Whitefish_BiggestRecordedLocationCaught;
        public int Whitefish_BiggestRecordedQuadrantCaught;
        public int WhitefishSize;

        public int LakeTrout_BiggestRecordedFishLb;
        public int LakeTrout_BiggestRecordedFishOz;
        public int LakeTrout_BiggestRecordedLocationCaught;
        public int LakeTrout_BiggestRecordedQuadrantCaught;
        public int LakeTroutSize;



        /// <summary>
        /// There is one flag per cave gold pickup, and the five Alpine Lake flags are numbered so
        /// that each spot is tracked on its own.
        /// </summary>
        public bool pickedUp5GoldInRockyCanyonCave;
        public bool pickedUp3GoldInRedrockCanyonCave;
        public bool pickedUp2GoldInAlpineLakeCave;
        public bool pickedUp2GoldInAlpineLakeCave2;
        public bool pickedUp2GoldInAlpineLakeCave3;
        public bool pickedUp2GoldInAlpineLakeCave4;
        public bool pickedUp2GoldInAlpineLakeCave5;

        /// <summary>
        /// Mayfly timing is stored with the save. In this record lengthOfMayFlyInMinutes defaults
        /// to 0, while the controller's field of the same name below defaults to 20.
        /// </summary>
        public int clockCounterSinceMayflyActivated;
        public int lengthOfMayFlyInMinutes;
        public bool mayflyIsActive;
    }

    public Vector2 hotSpot = Vector2.zero;

    public bool bigFootCanSpawn = true;

    public int oddsOfFishSurfacing = 50;


    public int currentPolaroidActive = -1;

    private int lengthOfWeatherChangeInMinutes = 15;

    public int lengthOfMayFlyInMinutes = 20;


    //Shop Items
    public bool owned_DryFly = true;
    /// <summary>
    /// Starts true like owned_DryFly above, which matches the save record's defaults for these two
    /// items.
    /// </summary>
    public bool owned_FlyRodLight = true;

    //Shop costs
    int Streamer_Cost = 4;
    /// <summary>
    /// Together with Streamer_Cost above, these are ten prices. There is none for DryFly or
    /// FlyRodLight, the two items that start owned.
    /// </summary>
    int WetFly_Cost = 2;
    int WadingBoots_Cost = 8;
    int FlyRodMedium_Cost = 10;
    int Flashlight_Cost = 3;
    int Sunglasses_Cost = 10;
    int FishIDGuide_Cost = 5;
    int FishingGuide_Cost = 5;
    int WinterCoat_Cost = 5;
    int BoneBracelet_Cost = 10;

    //Fishing
    public string FishOnHookName = "";

    private float movementSpeed = 45.0f;
    private bool useFixedDeltaTime = true;
    private bool useConstantPlayerVelocity = true;



    //Map limitations
    public float sceneStartX = 0.95f, sceneEndX = 5.4500003f, sceneStartY = 0.65f, sceneEndY = 4.15f;

    public bool isMobile = true;


    //Fishing A
    int DelayAfterNettingCounterLength = 50;
    //Fishing B
    int completedDragBackAndForthMotionsMaxAmount = 5;
    float minimumDetectableDragDistance = 0.1f;
    private float minimumDetectableDragDistanceSwipedUp = 0.1f;
    bool canBurstOfDragInBlueZone = true;

    //Fishing
    int GUIRodAnimationCount = 1;
    Vector2 rodNeutralLineOffset = new Vector2(0.0f, 0.0f);
    Vector2 rodUpLineOffset = new Vector2(0.0f, 0.0f);
    Vector2 rodDownLineOffset = new Vector2(0.0f, 0.0f);
    Vector2 rodStraightLineOffset = new Vector2(0.0f, 0.0f);

    float distanceFromPlayerToBaitInWaterToBeReeledIn = 0.15f;

    public float tension = 50;

    /// <summary>
    /// Nothing is 0 and the other members have explicit values from 10 to 21, so adding a member
    /// elsewhere in the list does not renumber existing ones.
    /// </summary>
    public enum fishingStates
    {
        Nothing,
        WaitingToCast1 = 10,
        InitiateCastingFrames2 = 11,
        CastingFrames3 = 12,
        WaitingToBite4 = 13,
        DefaultPose5 = 14,
        RodUp6 = 15,
        RodDown7 = 16,
        Netting8 = 17,
        DelayAfterNetting9 = 18,
        CaughtFishScreen = 19,
        WaitingToActuallyCast = 20,
        AfterCastDelay = 21,
        /// <summary>
        /// These three names are aliases for 13, 10 and 20. A switch cannot have separate case
        /// labels for an alias and its original, and ToString on such a value may print either
        /// name.
        /// </summary>
        BaitInWater13 = WaitingToBite4,
        LeftHandResting10 = WaitingToCast1,
        ExitingOutOfFishingMinigame20 = WaitingToActuallyCast,
    }

    /// <summary>
    /// NoGUI equals Playing (100), and both NoGUIWhileFishing and BackToFreeRoam200 equal Fishing
    /// (200), so testing against either name of a pair gives the same result. CaughtFishScreen here
    /// is 60, while fishingStates.CaughtFishScreen is 19.
    /// </summary>
    public enum guiStates
    {
        Nothing,
        TitleScreen = 10,
        TutorialScreen = 11,
        CreditsScreen = 12,
        HintsScreen = 13,
        SelectMapScreen = 20,
        TackleBoxScreen = 30,
        ShopScreen = 40,
        TrophyRoomScreen = 50,
        CaughtFishScreen = 60,
        Playing = 100,
        Fishing = 200,
        QuitGame = 500,
        NoGUI = Playing,
        NoGUIWhileFishing = Fishing,
        BackToFreeRoam200 = Fishing
    }

    /// <summary>
    /// 500 and 501 are the same numbers that tutorialStates uses for its two skip members, so an
    /// int cast between the two enums maps those members onto each other.
    /// </summary>
    public enum tutorialMenuStates
    {
        Nothing,
        SkipTutorialScreen = 500,
        ReallySkipTutorialScreen = 501
    }

    public enum tutorialStates
    {
        Nothing,
        /// <summary>
        /// The following members take 51 to 59 implicitly, so inserting a member among them would
        /// shift the value of every later one up to StartTutorial10. StartTutorialSwimBackToShore
        /// is 101 and ReallySkipTutorialScreen is 501 in the same way.
        /// </summary>
        StartTutorial = 50,
        StartTutorial2,
        StartTutorial3,
        StartTutorial4,
        StartTutorial5,
        StartTutorial6,
        StartTutorial7,
        StartTutorial8,
        StartTutorial9,
        StartTutorial10,
        StartTutorialWalkOntoWater = 100,
        StartTutorialSwimBackToShore,
        SkipTutorialScreen = 500,
        ReallySkipTutorialScreen,
        /// <summary>
        /// None0 and firstLoad are both 0, the same value as Nothing, and narratorEntryText is 50,
        /// the same as StartTutorial.
        /// </summary>
        None0 = Nothing,
        firstLoad = Nothing,
        narratorEntryText = StartTutorial
    }

    /// <summary>
    /// weatherState is an int, so the weathers are int constants in the order of the weather icons.
    /// </summary>
    public static class weatherStates
    {
        public const int Sunny = 0, Cloudy = 1, CloudyAndRainy = 2;
    }

    /// <summary>
    /// The phrase numbers that SetTextPhrasesState takes.
    /// </summary>
    public enum textPhrasesStates
    {
        /// <summary>
        /// Every value is explicit and grouped by tens or hundreds, so members can be added without
        /// renumbering. No30 is another name for 30, and no member has the value 304, which falls
        /// between EasterEgg4 and EasterEgg6.
        /// </summary>
        LineBreakDuringPlay = 10, FishGotAway = 11, LineBreakWhileAtRest = 12,
        GearAdviceBottomOfAshoreZone = 20, GearAdviceTopOfAshoreZone = 21,
        CastFailed = 30, No30 = CastFailed, CastNotDone = 40, NewFishRecordSet = 50,
        FlashlightMessage01Level2Cave = 200, FlashlightMessage02Level2Cave = 201,
        PlayerStoked = 220, PlayerStokedFalse = 221,
        SkyReportSunny = 230, SkyReportCloudy = 231, SkyReportRainy = 232,
        MustBeOnDas = 240,
        HiddenGold5FoundTextPhrase = 250, HiddenGold3FoundTextPhrase = 251, HiddenGold2FoundTextPhrase = 252,
        EasterEgg1 = 300, EasterEgg2 = 301, EasterEgg3 = 302, EasterEgg4 = 303, EasterEgg6 = 305, EasterEgg7 = 306,
        PlongFoundTreeCodeAndCreateNewSaveDataLevelTree = 1337, AfterPlongNoCreateNewSaveData = 1338,
        Level20VeteranTreeMessage = 1339, SasquatchAttack = 1340, DeletedAllSaveData = 1345,
        MapsUnlockBeaverPond = 1500, MapsUnlockAlpineLake = 1501, MapsUnlockRedRockCanyon = 1502,
        MapsUnlockFallsCreek = 1503, MapsUnlockPineForest = 1504, MapsUnlockForestPond = 1505, MapsUnlockCanyonCreek = 1506,
        NoCoatsTimeOut = 1800, NoCoatsBrrrrr = 1801, NoCoatsVestWrongCoat = 1802, WarmingUpNCoat = 1803
    }

    /// <summary>
    /// Returns the controller's progress to a new game: tutorial not completed, first tackle slot,
    /// no exp or gold, only DryFly and FlyRodLight owned, achievement counts and every species
    /// record zeroed, and all cave gold flags cleared. It assigns nothing for the privacy
    /// agreement, audio or vibration muting, the per-species Size values or mayfly timing, so those
    /// keep whatever they held.
    /// </summary>
    void ResetGameToDefault()
    {
        completedTutorial = false;

        tackleSelected = 0;

        exp = 0;
        gold = 0;
        totalGoldEverEarned = 0;

        // Set back to true, like owned_FlyRodLight below, to match the save record's defaults.
        owned_DryFly = true;
        owned_Streamer = false;
        owned_WetFly = false;
        owned_WadingBoots = false;
        owned_FlyRodLight = true;
        owned_FlyRodMedium = false;
        owned_Flashlight = false;
        owned_Sunglasses = false;
        owned_FishIDGuide = false;
        owned_FishingGuide = false;
        owned_WinterCoat = false;
        owned_BoneBracelet = false;


        achievements_TotalNumberOfFishCaught = 0;
        achievements_SpottedBigfoot = 0;

        RainbowTrout_BiggestRecordedFishLb = 0;
        RainbowTrout_BiggestRecordedFishOz = 0;
        RainbowTrout_BiggestRecordedLocationCaught = 0;
        RainbowTrout_BiggestRecordedQuadrantCaught = 0;

        CutthroatTrout_BiggestRecordedFishLb = 0;
        CutthroatTrout_BiggestRecordedFishOz = 0;
        CutthroatTrout_BiggestRecordedLocationCaught = 0;
        CutthroatTrout_BiggestRecordedQuadrantCaught = 0;

        BrownTrout_BiggestRecordedFishLb = 0;
        BrownTrout_BiggestRecordedFishOz = 0;
        BrownTrout_BiggestRecordedLocationCaught = 0;
        BrownTrout_BiggestRecordedQuadrantCaught = 0;

        BrookTrout_BiggestRecordedFishLb = 0;
        BrookTrout_BiggestRecordedFishOz = 0;
        BrookTrout_BiggestRecordedLocationCaught = 0;
        BrookTrout_BiggestRecordedQuadrantCaught = 0;

        GoldenTrout_BiggestRecordedFishLb = 0;
        GoldenTrout_BiggestRecordedFishOz = 0;
        GoldenTrout_BiggestRecordedLocationCaught = 0;
        GoldenTrout_BiggestRecordedQuadrantCaught = 0;

        Grayling_BiggestRecordedFishLb = 0;
        Grayling_BiggestRecordedFishOz = 0;
        Grayling_BiggestRecordedLocationCaught = 0;
        Grayling_BiggestRecordedQuadrantCaught = 0;

        WhiteSucker_BiggestRecordedFishLb = 0;
        WhiteSucker_BiggestRecordedFishOz = 0;
        WhiteSucker_BiggestRecordedLocationCaught = 0;
        WhiteSucker_BiggestRecordedQuadrantCaught = 0;

        Whitefish_BiggestRecordedFishLb = 0;
        Whitefish_BiggestRecordedFishOz = 0;
        Whitefish_BiggestRecordedLocationCaught = 0;
        Whitefish_BiggestRecordedQuadrantCaught = 0;

        LakeTrout_BiggestRecordedFishLb = 0;
        LakeTrout_BiggestRecordedFishOz = 0;
        LakeTrout_BiggestRecordedLocationCaught = 0;
        LakeTrout_BiggestRecordedQuadrantCaught = 0;



        pickedUp5GoldInRockyCanyonCave = false;
        pickedUp3GoldInRedrockCanyonCave = false;
        pickedUp2GoldInAlpineLakeCave = false;
        pickedUp2GoldInAlpineLakeCave2 = false;
        pickedUp2GoldInAlpineLakeCave3 = false;
        pickedUp2GoldInAlpineLakeCave4 = false;
        pickedUp2GoldInAlpineLakeCave5 = false;


        // This is one call for each index from 1 to 12, the same count as the owned_ flags. All
        // the calls come after every field above has been reset, so anything they read from the
        // controller sees the default values.
        HighlightShopItem(1);
        HighlightShopItem(2);
        HighlightShopItem(3);
        HighlightShopItem(4);
        HighlightShopItem(5);
        HighlightShopItem(6);
        HighlightShopItem(7);
        HighlightShopItem(8);
        HighlightShopItem(9);
        HighlightShopItem(10);
        HighlightShopItem(11);
        HighlightShopItem(12);

        SetAllShopItemCostText();

        // Runs last, after exp, gold and the records are zeroed, so the unlock check sees the
        // reset state.
        SetIfLevelsUnlocked();
    }
}
