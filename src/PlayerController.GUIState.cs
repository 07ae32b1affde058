/*
 * Switches the player's interface between screens and fills each screen with the values it shows
 * when it opens. Both ChangeGUIState overloads end in the int version, which turns down every
 * request except the title screen until agreedToPrivacyPolicyAndTermsOfService is set. An accepted
 * change stores the new guiState, calls DeActivateAllGUIs, and then runs the one branch for that
 * screen. Each branch turns on that screen's objects and writes sprites, text and anchored
 * positions from player fields such as gold, exp, ownership flags, unlocked-level flags and
 * per-species record weights. Several branches also change the tutorial state, play audio or call
 * DoSaveGlobalGameInformation, so opening a screen does more than change what is drawn.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public partial class PlayerController : MonoBehaviour
{
    // ==============================================
    // GUI STATE MANAGEMENT
    // ==============================================
    
    public void ChangeGUIState(guiStates changeToGUIState)
    {
        // The enum is cast to its int value so that typed callers go through the same gate and
        // branches as callers that already hold a number.
        ChangeGUIState((int)changeToGUIState);
    }

    /// <summary>
    /// An int outside the enum's defined values still casts to guiStates without error. It passes
    /// the gate, is stored and triggers DeActivateAllGUIs, but matches no branch, so no
    /// screen-specific objects are switched on.
    /// </summary>
    public void ChangeGUIState(int changeToGUIState)
    {
        // Before agreement only the title screen can be entered, and any other request returns
        // without effect or notice. int.Equals compares values here, so this behaves like ==.
        if (agreedToPrivacyPolicyAndTermsOfService || changeToGUIState.Equals((int)guiStates.TitleScreen))
        {
            // Once the agreement check passes, this flag decides whether the change goes ahead.
            bool allowed = true;

            // The fishing screen is refused while the player is out of range of water; every
            // other change, including leaving the fishing screen, goes ahead.
            if (changeToGUIState.Equals((int)guiStates.Fishing) && !PlayerInRangeOfWater)
                allowed = false;

            if (allowed)
            {
                // The new state is stored before DeActivateAllGUIs and before any branch runs. The
                // branches below test the stored enum rather than the incoming int.
                guiState = (guiStates)changeToGUIState;
                DeActivateAllGUIs();

                // The duck phrases object is hidden on every accepted change, whatever screen is
                // being opened.
                referenceToTutorial_DuckPhrases.SetActive(false);

                // Playing and Fishing both show the joystick, tackle bar and weather icon. Only
                // Playing also shows the two tackle box button references.
                if (guiState.Equals(guiStates.Playing))
                {
                    // Both tackle box button references are switched on together. They are
                    // separate fields and may point at different objects.
                    TackleBarReference.SetActive(true);
                    JoyStickReference.SetActive(true);
                    WeatherIconReference.SetActive(true);
                    TackleboxButtonReference.SetActive(true);
                    referenceToTackleBoxButton.SetActive(true);
                }
                else if (guiState.Equals(guiStates.Fishing))
                {
                    // The tackle box buttons stay hidden here, so the tackle box cannot be opened
                    // from these controls while fishing.
                    JoyStickReference.SetActive(true);
                    TackleBarReference.SetActive(true);
                    WeatherIconReference.SetActive(true);
                }
                else if (guiState.Equals(guiStates.TitleScreen))
                {
                    // Every entry to the title screen resets the background to frame 0, the clouds
                    // to their first sprite and all title counters. The title animation therefore
                    // starts again from the beginning each time rather than resuming.
                    TitleReference.SetActive(true);
                    TitleReference.GetComponent<Image>().sprite = titleScreenBGSprites[0];
                    // The title buttons start hidden on each entry to this screen; this method
                    // does not switch them back on.
                    referenceToTitleButtons.SetActive(false);
                    titleCloudsReference.GetComponent<Image>().sprite = titleCloudsAnimationSprites[0];
                    // The clouds state is set to 1 while the sprite shown is element 0. Any code
                    // that reads this state must follow that pairing.
                    titleCloudsAnimationState = 1;
                    titleScreenCounter = 0;
                    titleScreenBGAnimationCounter = 0;
                    titleScreenBGAnimationFrame = 0;
                    // The two reset calls receive the arguments 0 and 1 as written here; their
                    // effect is decided inside those methods.
                    ResetTitleFlyingBirdsStartingPosition(0);
                    ResetTitleFlyingHawkStartingPosition(1);
                    // Music is started on every title entry, including re-entries from other
                    // screens.
                    referenceAudioScript.PlayMusic();
                    referenceToCreditsBigfoot.SetActive(false);
                    referenceQuitTutorialButton.SetActive(false);
                    // Returning to the title ends any tutorial in progress by moving the tutorial
                    // state to Nothing. The quit-tutorial button is hidden just before.
                    ChangeTutorialState(tutorialStates.Nothing);

                    // Button positions are fixed pairs per layout. Only ratioNumber 1 and 4 move
                    // anything, and any other value leaves the buttons where they already are. The
                    // same credit, tutorial and mute positions are written again for these ratios
                    // in the map-selection branch.
                    if (ratioNumber == 1)
                    {
                        referenceToCreditButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(433.4f, -290.2f);
                        referenceToTutorialButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-423.6f, -289f);
                        referenceToMuteButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(301.5f, -292.5f);
                        referenceToVibrationMutingButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(226.1f, -292.5f);
                    }
                    // This is a separate if rather than an else-if. Only one of the two blocks can
                    // match, because ratioNumber cannot be both 1 and 4.
                    if (ratioNumber == 4)
                    {
                        referenceToCreditButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(496.9f, -362.2f);
                        referenceToTutorialButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-486f, -361f);
                        referenceToMuteButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(365f, -364.5f);
                        referenceToVibrationMutingButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(291.8f, -364.5f);
                    }
                }
                else if (guiState.Equals(guiStates.HintsScreen))
                {
                    // The hints screen always opens on page 0, and it also ends any running
                    // tutorial.
                    HintsReference.SetActive(true);
                    GotoHintsPage(0);
                    ChangeTutorialState(tutorialStates.Nothing);
                }
                else if (guiState.Equals(guiStates.TutorialScreen))
                {
                    // The slide index is reset and its sprite assigned before the object is
                    // activated, so the first frame drawn is slide 0 rather than the slide left
                    // from an earlier run.
                    currentTutorialSlideNumber = 0;
                    // tutorialSpriteArray must hold at least one sprite, or indexing slide 0
                    // throws.
                    TutorialReference.GetComponent<Image>().sprite = tutorialSpriteArray[currentTutorialSlideNumber];
                    TutorialReference.SetActive(true);
                    // The first tutorial state is entered here. The caught-fish screen treats any
                    // positive tutorial state as being in the tutorial.
                    ChangeTutorialState(tutorialStates.StartTutorial);
                    // The quit-tutorial button is shown only on this path. The title and
                    // map-selection branches hide it again.
                    referenceQuitTutorialButton.SetActive(true);
                    // QuitTutorialDeleteFish runs after the tutorial state is set to
                    // StartTutorial, so it sees the tutorial as already started.
                    QuitTutorialDeleteFish();
                }
                else if (guiState.Equals(guiStates.CreditsScreen))
                {
                    CreditsReference.SetActive(true);
                    // Unity's integer Random.Range excludes its upper bound, so this draws 0 to
                    // 98. Bigfoot appears on about 1 in 99 visits to the credits. Otherwise it
                    // stays hidden, because the title branch switches it off.
                    if (Random.Range(0, 99) == 0)
                        referenceToCreditsBigfoot.SetActive(true);
                }
                else if (guiState.Equals(guiStates.TackleBoxScreen))
                {
                    // Zeroing the rigidbody velocity stops the player sliding while the tackle box
                    // is open.
                    rb.velocity = new Vector2(0f, 0f);
                    SetTextPhrasesState(0);
                    referenceAudioScript.PlaySFX("Click Interface", transform.position, 1.0f);

                    Transform tackleBox = TackleBoxReference.transform;
                    // tackleSelected indexes both BaitSpritesForTensionMeter and the tackle box's
                    // children. It must be a valid index in both, or this line and the next throw.
                    tensionBarReference.transform.GetChild(0).GetComponent<Image>().sprite = BaitSpritesForTensionMeter[tackleSelected];
                    // The selection marker is moved onto the selected tackle slot and then hidden.
                    // It has the right position ready for when other code shows it again.
                    selectedBoxTackleReference.transform.position = tackleBox.GetChild(tackleSelected).position;
                    selectedBoxTackleReference.gameObject.SetActive(false);
                    TackleBoxReference.SetActive(true);
                    TackleBoxMenuReference.SetActive(true);

                    // These four tests pick the box layout from the owned tackle. Child 0 is shown
                    // in all four, child 1 only with the wet fly, and child 2 only with the
                    // streamer. For example, dry fly and streamer without the wet fly gives
                    // tackleBoxType 1 with children 0 and 2 visible. All four tests require
                    // owned_DryFly.
                    if (owned_DryFly && !owned_WetFly && !owned_Streamer)
                    {
                        tackleBoxType = 0;
                        tackleBox.GetChild(0).gameObject.SetActive(true);
                        tackleBox.GetChild(1).gameObject.SetActive(false);
                        tackleBox.GetChild(2).gameObject.SetActive(false);
                    }
                    if (owned_DryFly && !owned_WetFly && owned_Streamer)
                    {
                        tackleBoxType = 1;
                        tackleBox.GetChild(0).gameObject.SetActive(true);
                        tackleBox.GetChild(1).gameObject.SetActive(false);
                        tackleBox.GetChild(2).gameObject.SetActive(true);
                    }
                    if (owned_DryFly && owned_WetFly && !owned_Streamer)
                    {
                        tackleBoxType = 2;
                        tackleBox.GetChild(0).gameObject.SetActive(true);
                        tackleBox.GetChild(1).gameObject.SetActive(true);
                        tackleBox.GetChild(2).gameObject.SetActive(false);
                    }
                    if (owned_DryFly && owned_WetFly && owned_Streamer)
                    {
                        tackleBoxType = 3;
                        tackleBox.GetChild(0).gameObject.SetActive(true);
                        tackleBox.GetChild(1).gameObject.SetActive(true);
                        tackleBox.GetChild(2).gameObject.SetActive(true);
                    }

                    // The box sprite is chosen with an offset of 4 on tackleBoxType. Types 0 to 3
                    // map to tackleBoxSprites 4 to 7, so owning all three lures uses element 7.
                    TackleBoxReference.GetComponent<Image>().sprite = tackleBoxSprites[tackleBoxType + 4];
                    // The coroutine is started, not awaited. It keeps running over later frames
                    // after this method has returned and after the save below.
                    StartCoroutine(OpenTackleBox(0.45f));
                    ResetDisplayExpOrGold();
                    // Opening the tackle box saves the global game information each time, with the
                    // argument "0".
                    DoSaveGlobalGameInformation("0");
                }
                else if (guiState.Equals(guiStates.ShopScreen))
                {
                    referenceAudioScript.PlaySFX("Click Interface", transform.position, 1.0f);
                    ShopReference.SetActive(true);
                    // The gold total is rebuilt from the gold field each time the shop opens. If
                    // gold is 250, the text reads "My Gold 250".
                    ShopTotalGoldGUIText.GetComponent<TextMeshProUGUI>().text = "My Gold " + gold;
                }
                else if (guiState.Equals(guiStates.SelectMapScreen))
                {
                    // The fly cursor is set before the tutorial check, so it changes on both
                    // paths.
                    UnityEngine.Cursor.SetCursor(cursorTextureFly, hotSpot, cursorMode);
                    // The first request for map selection sends the player into the tutorial level
                    // instead and marks the tutorial as completed. On that path none of the
                    // map-selection objects below are turned on, even though guiState is already
                    // SelectMapScreen. Later requests show the map screen.
                    if (!completedTutorial)
                    {
                        SwitchToLevel("Tutorial");
                        completedTutorial = true;
                    }
                    else
                    {
                        // Levels are deactivated and walking on water is turned off before the map
                        // panel opens, so no level stays active behind the map screen.
                        DeactivateAllLevels();
                        isWalkingOnWater = false;
                        referenceAudioScript.PlaySFX("Click Interface", transform.position, 1.0f);
                        SelectMapReference.SetActive(true);
                        SetIfLevelsUnlocked();
                        referenceQuitTutorialButton.SetActive(false);
                        OpenMapPopup(5);

                        // The four text components are fetched once and reused both for the map
                        // popup and for the fishing licence popup below.
                        TextMeshProUGUI totalFishText = mapPopupsTotalFish.GetComponent<TextMeshProUGUI>();
                        TextMeshProUGUI expText = mapPopupsReferenceExp.GetComponent<TextMeshProUGUI>();
                        TextMeshProUGUI unlockedText = mapPopupsReferenceTotalMapsUnlocked.GetComponent<TextMeshProUGUI>();
                        TextMeshProUGUI lockedText = mapPopupsReferenceTotalMapsLocked.GetComponent<TextMeshProUGUI>();

                        totalFishText.text = achievements_TotalNumberOfFishCaught.ToString();
                        expText.text = exp.ToString();

                        // Seven level flags are counted, and the locked count is the remainder of
                        // seven. For example, 3 unlocked gives "3" and "4". All 7 unlocked gives
                        // "All" and "None", and none unlocked gives "0" and "7". Adding a level
                        // needs a new flag line here and a change to the constant 7 in both places
                        // below.
                        int unlockedMaps = 0;
                        if (BeaverPondLevelUnlocked) unlockedMaps++;
                        if (AlpineLakeLevelUnlocked) unlockedMaps++;
                        if (RedrockCanyonLevelUnlocked) unlockedMaps++;
                        if (FallsCreekLevelUnlocked) unlockedMaps++;
                        if (PineCreekLevelUnlocked) unlockedMaps++;
                        if (ForestPondLevelUnlocked) unlockedMaps++;
                        if (RockyCanyonLevelUnlocked) unlockedMaps++;

                        int lockedMaps = 7 - unlockedMaps;
                        unlockedText.text = unlockedMaps == 7 ? "All" : unlockedMaps.ToString();
                        lockedText.text = lockedMaps == 0 ? "None" : lockedMaps.ToString();

                        // The fish legend is shown only when owned_FishingGuide is set. The same
                        // flag chooses the polaroid sprite set below.
                        referenceToMapSelectionScreen_FishLegend.SetActive(owned_FishingGuide);

                        // The licence popup's first four children are assumed to hold text in the
                        // order exp, total fish, unlocked, locked. They copy the strings already
                        // written above, so both popups always agree.
                        Transform licensePopup = referenceToMapSelectionScreen_FishingLicensePopup.transform;
                        licensePopup.GetChild(0).GetComponent<TextMeshProUGUI>().text = expText.text;
                        licensePopup.GetChild(1).GetComponent<TextMeshProUGUI>().text = totalFishText.text;
                        licensePopup.GetChild(2).GetComponent<TextMeshProUGUI>().text = unlockedText.text;
                        licensePopup.GetChild(3).GetComponent<TextMeshProUGUI>().text = lockedText.text;

                        // The popup sprites hold two blocks of seven, one for each value of
                        // owned_FishingGuide. With the guide owned, map i uses element i + 7; for
                        // example, map 2 uses element 9. Without the guide it uses element 2.
                        // listOfMapSelectionPolaroidPopups needs at least 14 entries and
                        // referenceToMapPopups at least 7.
                        int popupSpriteOffset = owned_FishingGuide ? 7 : 0;
                        for (int i = 0; i < 7; i++)
                        {
                            referenceToMapPopups[i].GetComponent<Image>().sprite = listOfMapSelectionPolaroidPopups[i + popupSpriteOffset];
                        }

                        // Layout ratio 1 moves four licence labels and three title buttons. Ratio
                        // 4 moves eight licence labels and no buttons. Other ratio values move
                        // nothing and leave the positions as they were.
                        if (ratioNumber == 1)
                        {
                            referenceToFishingLicenceExp.GetComponent<RectTransform>().anchoredPosition = new Vector2(152.7f, -41.1f);
                            referenceToFishingLicenceTotalFish.GetComponent<RectTransform>().anchoredPosition = new Vector2(108f, -56.1f);
                            referenceToFishingLicenceExpBig.GetComponent<RectTransform>().anchoredPosition = new Vector2(354.5f, -132.6f);
                            referenceToFishingLicenceTotalFishBig.GetComponent<RectTransform>().anchoredPosition = new Vector2(259.5f, -135.5f);
                            referenceToCreditButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(433.4f, -290.2f);
                            referenceToTutorialButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-423.6f, -289f);
                            referenceToMuteButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(301.5f, -292.5f);
                        }
                        if (ratioNumber == 4)
                        {
                            referenceToFishingLicenceExp.GetComponent<RectTransform>().anchoredPosition = new Vector2(168.1f, -45.9f);
                            referenceToFishingLicenceTotalFish.GetComponent<RectTransform>().anchoredPosition = new Vector2(117.7f, -62.8f);
                            referenceToFishingLicenceUnlocked.GetComponent<RectTransform>().anchoredPosition = new Vector2(-55.9f, -7.1f);
                            referenceToFishingLicenceLocked.GetComponent<RectTransform>().anchoredPosition = new Vector2(-61.2f, -27f);
                            referenceToFishingLicenceExpBig.GetComponent<RectTransform>().anchoredPosition = new Vector2(394.1f, -143f);
                            referenceToFishingLicenceTotalFishBig.GetComponent<RectTransform>().anchoredPosition = new Vector2(281.2f, -150.6f);
                            referenceToFishingLicenceUnlockedBig.GetComponent<RectTransform>().anchoredPosition = new Vector2(-198.4f, -18f);
                            referenceToFishingLicenceLockedBig.GetComponent<RectTransform>().anchoredPosition = new Vector2(-246.8f, -55.7f);
                        }

                        // Music is started and the global information saved only on the full
                        // map-screen path, not when the first visit is sent into the tutorial.
                        referenceAudioScript.PlayMusic();
                        DoSaveGlobalGameInformation("0");
                    }
                }
                else if (guiState.Equals(guiStates.TrophyRoomScreen))
                {
                    referenceAudioScript.PlaySFX("Turn Page", transform.position, 1.0f);
                    // Any enlarged polaroid is closed before the trophy wall is rebuilt.
                    closeBigPolaroid();

                    Transform trophies = TrophyRoomReference.transform;

                    // A species counts as caught when either part of its record weight is above
                    // zero. A record of 0 lb 3 oz counts, but 0 lb 0 oz counts as never caught.
                    // These nine flags are also combined below for the all-species trophy.
                    bool caughtRainbowTrout = RainbowTrout_BiggestRecordedFishLb > 0 || RainbowTrout_BiggestRecordedFishOz > 0;
                    bool caughtCutthroatTrout = CutthroatTrout_BiggestRecordedFishLb > 0 || CutthroatTrout_BiggestRecordedFishOz > 0;
                    bool caughtBrownTrout = BrownTrout_BiggestRecordedFishLb > 0 || BrownTrout_BiggestRecordedFishOz > 0;
                    bool caughtBrookTrout = BrookTrout_BiggestRecordedFishLb > 0 || BrookTrout_BiggestRecordedFishOz > 0;
                    bool caughtGoldenTrout = GoldenTrout_BiggestRecordedFishLb > 0 || GoldenTrout_BiggestRecordedFishOz > 0;
                    bool caughtGrayling = Grayling_BiggestRecordedFishLb > 0 || Grayling_BiggestRecordedFishOz > 0;
                    bool caughtWhiteSucker = WhiteSucker_BiggestRecordedFishLb > 0 || WhiteSucker_BiggestRecordedFishOz > 0;
                    bool caughtWhitefish = Whitefish_BiggestRecordedFishLb > 0 || Whitefish_BiggestRecordedFishOz > 0;
                    bool caughtLakeTrout = LakeTrout_BiggestRecordedFishLb > 0 || LakeTrout_BiggestRecordedFishOz > 0;

                    // Rainbow Trout
                    Transform rainbowTroutPolaroid = trophies.GetChild(0);
                    // Each species polaroid uses child 0 for the background image, child 2 for the
                    // fish picture and child 3 for the caption. The background index is location *
                    // 8 + quadrant, so each location owns eight consecutive background sprites.
                    // For example, location 3 and quadrant 5 selects element 29.
                    if (caughtRainbowTrout)
                    {
                        rainbowTroutPolaroid.gameObject.SetActive(true);
                        rainbowTroutPolaroid.GetChild(2).gameObject.SetActive(true);
                        rainbowTroutPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[RainbowTrout_BiggestRecordedLocationCaught * 8 + RainbowTrout_BiggestRecordedQuadrantCaught];
                        // The fish picture comes from the size array matching the species'
                        // recorded size, at a column fixed per species: 0 for rainbow up to 7 for
                        // whitefish. If the size is none of the three values, the picture keeps
                        // whatever sprite it already had.
                        if (RainbowTroutSize.Equals(LiveFish.fishSizes.Small))
                            rainbowTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = smallFishGUISpritesArray[0];
                        else if (RainbowTroutSize.Equals(LiveFish.fishSizes.Medium))
                            rainbowTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = mediumFishGUISpritesArray[0];
                        else if (RainbowTroutSize.Equals(LiveFish.fishSizes.Large))
                            rainbowTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = largeFishGUISpritesArray[0];
                        // The caption puts the name on one line and the weight on the next. A 2 lb
                        // 7 oz record reads "Rainbow Trout", then "2 lbs 7 oz".
                        rainbowTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Rainbow Trout\n" + RainbowTrout_BiggestRecordedFishLb + " lbs " + RainbowTrout_BiggestRecordedFishOz + " oz";
                    }
                    else
                    {
                        // An uncaught species loses its fish picture. Its caption shows the real
                        // name only when owned_FishIDGuide is set and "???" otherwise. This branch
                        // does not change the polaroid object's own active state.
                        rainbowTroutPolaroid.GetChild(2).gameObject.SetActive(false);
                        rainbowTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "Rainbow Trout" : "???";
                    }

                    // Cutthroat Trout
                    Transform cutthroatTroutPolaroid = trophies.GetChild(1);
                    // Same layout and rules as the rainbow trout polaroid, using sprite column 1
                    // and trophy child 1.
                    if (caughtCutthroatTrout)
                    {
                        cutthroatTroutPolaroid.gameObject.SetActive(true);
                        cutthroatTroutPolaroid.GetChild(2).gameObject.SetActive(true);
                        cutthroatTroutPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[CutthroatTrout_BiggestRecordedLocationCaught * 8 + CutthroatTrout_BiggestRecordedQuadrantCaught];
                        if (CutthroatTroutSize.Equals(LiveFish.fishSizes.Small))
                            cutthroatTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = smallFishGUISpritesArray[1];
                        else if (CutthroatTroutSize.Equals(LiveFish.fishSizes.Medium))
                            cutthroatTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = mediumFishGUISpritesArray[1];
                        else if (CutthroatTroutSize.Equals(LiveFish.fishSizes.Large))
                            cutthroatTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = largeFishGUISpritesArray[1];
                        cutthroatTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Cutthroat Trout\n" + CutthroatTrout_BiggestRecordedFishLb + " lbs " + CutthroatTrout_BiggestRecordedFishOz + " oz";
                    }
                    else
                    {
                        cutthroatTroutPolaroid.GetChild(2).gameObject.SetActive(false);
                        cutthroatTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "Cutthroat Trout" : "???";
                    }

                    // Brown Trout
                    Transform brownTroutPolaroid = trophies.GetChild(2);
                    // Same pattern, using sprite column 2 and trophy child 2.
                    if (caughtBrownTrout)
                    {
                        brownTroutPolaroid.gameObject.SetActive(true);
                        brownTroutPolaroid.GetChild(2).gameObject.SetActive(true);
                        brownTroutPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[BrownTrout_BiggestRecordedLocationCaught * 8 + BrownTrout_BiggestRecordedQuadrantCaught];
                        if (BrownTroutSize.Equals(LiveFish.fishSizes.Small))
                            brownTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = smallFishGUISpritesArray[2];
                        else if (BrownTroutSize.Equals(LiveFish.fishSizes.Medium))
                            brownTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = mediumFishGUISpritesArray[2];
                        else if (BrownTroutSize.Equals(LiveFish.fishSizes.Large))
                            brownTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = largeFishGUISpritesArray[2];
                        brownTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Brown Trout\n" + BrownTrout_BiggestRecordedFishLb + " lbs " + BrownTrout_BiggestRecordedFishOz + " oz";
                    }
                    else
                    {
                        brownTroutPolaroid.GetChild(2).gameObject.SetActive(false);
                        brownTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "Brown Trout" : "???";
                    }

                    // Brook Trout
                    Transform brookTroutPolaroid = trophies.GetChild(3);
                    // Same pattern, using sprite column 3 and trophy child 3.
                    if (caughtBrookTrout)
                    {
                        brookTroutPolaroid.gameObject.SetActive(true);
                        brookTroutPolaroid.GetChild(2).gameObject.SetActive(true);
                        brookTroutPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[BrookTrout_BiggestRecordedLocationCaught * 8 + BrookTrout_BiggestRecordedQuadrantCaught];
                        if (BrookTroutSize.Equals(LiveFish.fishSizes.Small))
                            brookTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = smallFishGUISpritesArray[3];
                        else if (BrookTroutSize.Equals(LiveFish.fishSizes.Medium))
                            brookTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = mediumFishGUISpritesArray[3];
                        else if (BrookTroutSize.Equals(LiveFish.fishSizes.Large))
                            brookTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = largeFishGUISpritesArray[3];
                        brookTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Brook Trout\n" + BrookTrout_BiggestRecordedFishLb + " lbs " + BrookTrout_BiggestRecordedFishOz + " oz";
                    }
                    else
                    {
                        brookTroutPolaroid.GetChild(2).gameObject.SetActive(false);
                        brookTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "Brook Trout" : "???";
                    }

                    // Golden Trout
                    Transform goldenTroutPolaroid = trophies.GetChild(4);
                    // Same pattern, using sprite column 4 and trophy child 4.
                    if (caughtGoldenTrout)
                    {
                        goldenTroutPolaroid.gameObject.SetActive(true);
                        goldenTroutPolaroid.GetChild(2).gameObject.SetActive(true);
                        goldenTroutPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[GoldenTrout_BiggestRecordedLocationCaught * 8 + GoldenTrout_BiggestRecordedQuadrantCaught];
                        if (GoldenTroutSize.Equals(LiveFish.fishSizes.Small))
                            goldenTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = smallFishGUISpritesArray[4];
                        else if (GoldenTroutSize.Equals(LiveFish.fishSizes.Medium))
                            goldenTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = mediumFishGUISpritesArray[4];
                        else if (GoldenTroutSize.Equals(LiveFish.fishSizes.Large))
                            goldenTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = largeFishGUISpritesArray[4];
                        goldenTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Golden Trout\n" + GoldenTrout_BiggestRecordedFishLb + " lbs " + GoldenTrout_BiggestRecordedFishOz + " oz";
                    }
                    else
                    {
                        goldenTroutPolaroid.GetChild(2).gameObject.SetActive(false);
                        goldenTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "Golden Trout" : "???";
                    }

                    // Grayling
                    Transform graylingPolaroid = trophies.GetChild(5);
                    // Same pattern, using sprite column 5 and trophy child 5.
                    if (caughtGrayling)
                    {
                        graylingPolaroid.gameObject.SetActive(true);
                        graylingPolaroid.GetChild(2).gameObject.SetActive(true);
                        graylingPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[Grayling_BiggestRecordedLocationCaught * 8 + Grayling_BiggestRecordedQuadrantCaught];
                        if (GraylingSize.Equals(LiveFish.fishSizes.Small))
                            graylingPolaroid.GetChild(2).GetComponent<Image>().sprite = smallFishGUISpritesArray[5];
                        else if (GraylingSize.Equals(LiveFish.fishSizes.Medium))
                            graylingPolaroid.GetChild(2).GetComponent<Image>().sprite = mediumFishGUISpritesArray[5];
                        else if (GraylingSize.Equals(LiveFish.fishSizes.Large))
                            graylingPolaroid.GetChild(2).GetComponent<Image>().sprite = largeFishGUISpritesArray[5];
                        graylingPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Grayling\n" + Grayling_BiggestRecordedFishLb + " lbs " + Grayling_BiggestRecordedFishOz + " oz";
                    }
                    else
                    {
                        graylingPolaroid.GetChild(2).gameObject.SetActive(false);
                        graylingPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "Grayling" : "???";
                    }

                    // White Sucker
                    Transform whiteSuckerPolaroid = trophies.GetChild(6);
                    // Same pattern, using sprite column 6 and trophy child 6.
                    if (caughtWhiteSucker)
                    {
                        whiteSuckerPolaroid.gameObject.SetActive(true);
                        whiteSuckerPolaroid.GetChild(2).gameObject.SetActive(true);
                        whiteSuckerPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[WhiteSucker_BiggestRecordedLocationCaught * 8 + WhiteSucker_BiggestRecordedQuadrantCaught];
                        if (WhiteSuckerSize.Equals(LiveFish.fishSizes.Small))
                            whiteSuckerPolaroid.GetChild(2).GetComponent<Image>().sprite = smallFishGUISpritesArray[6];
                        else if (WhiteSuckerSize.Equals(LiveFish.fishSizes.Medium))
                            whiteSuckerPolaroid.GetChild(2).GetComponent<Image>().sprite = mediumFishGUISpritesArray[6];
                        else if (WhiteSuckerSize.Equals(LiveFish.fishSizes.Large))
                            whiteSuckerPolaroid.GetChild(2).GetComponent<Image>().sprite = largeFishGUISpritesArray[6];
                        whiteSuckerPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "White Sucker\n" + WhiteSucker_BiggestRecordedFishLb + " lbs " + WhiteSucker_BiggestRecordedFishOz + " oz";
                    }
                    else
                    {
                        whiteSuckerPolaroid.GetChild(2).gameObject.SetActive(false);
                        whiteSuckerPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "White Sucker" : "???";
                    }

                    // Whitefish
                    Transform whitefishPolaroid = trophies.GetChild(7);
                    // Same pattern, using sprite column 7 and trophy child 7.
                    if (caughtWhitefish)
                    {
                        whitefishPolaroid.gameObject.SetActive(true);
                        whitefishPolaroid.GetChild(2).gameObject.SetActive(true);
                        whitefishPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[Whitefish_BiggestRecordedLocationCaught * 8 + Whitefish_BiggestRecordedQuadrantCaught];
                        if (WhitefishSize.Equals(LiveFish.fishSizes.Small))
                            whitefishPolaroid.GetChild(2).GetComponent<Image>().sprite = smallFishGUISpritesArray[7];
                        else if (WhitefishSize.Equals(LiveFish.fishSizes.Medium))
                            whitefishPolaroid.GetChild(2).GetComponent<Image>().sprite = mediumFishGUISpritesArray[7];
                        else if (WhitefishSize.Equals(LiveFish.fishSizes.Large))
                            whitefishPolaroid.GetChild(2).GetComponent<Image>().sprite = largeFishGUISpritesArray[7];
                        whitefishPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Whitefish\n" + Whitefish_BiggestRecordedFishLb + " lbs " + Whitefish_BiggestRecordedFishOz + " oz";
                    }
                    else
                    {
                        whitefishPolaroid.GetChild(2).gameObject.SetActive(false);
                        whitefishPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "Whitefish" : "???";
                    }

                    // Lake Trout
                    Transform lakeTroutPolaroid = trophies.GetChild(10);
                    // This trophy is read from child 10, while children 8 and 9 hold the
                    // total-catch and all-species trophies below. No size check is made: the
                    // picture is always element 8 of the large sprite array.
                    if (caughtLakeTrout)
                    {
                        lakeTroutPolaroid.gameObject.SetActive(true);
                        lakeTroutPolaroid.GetChild(2).gameObject.SetActive(true);
                        lakeTroutPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[LakeTrout_BiggestRecordedLocationCaught * 8 + LakeTrout_BiggestRecordedQuadrantCaught];
                        lakeTroutPolaroid.GetChild(2).GetComponent<Image>().sprite = largeFishGUISpritesArray[8];
                        lakeTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Lake Trout\n" + LakeTrout_BiggestRecordedFishLb + " lbs " + LakeTrout_BiggestRecordedFishOz + " oz";
                    }
                    else
                    {
                        lakeTroutPolaroid.GetChild(2).gameObject.SetActive(false);
                        // With the ID guide owned, the uncaught caption is "?River Legend?" rather
                        // than the species name used for the others.
                        lakeTroutPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "?River Legend?" : "???";
                    }

                    // Total fish caught
                    Transform totalCaughtPolaroid = trophies.GetChild(8);
                    // The total-catch trophy needs at least 50 fish. Its title then rises by tier:
                    // 50 to 9,999 is "True Angler", 10,000 to 99,999 "River Legend", 100,000 to
                    // 999,999 "Fly Guy", and 1,000,000 or more "Compleat Angler". For example,
                    // 12,500 fish reads "River Legend", then "12500 Fish Caught!". The tests run
                    // from the highest threshold down, so each count matches exactly one tier.
                    if (achievements_TotalNumberOfFishCaught >= 50)
                    {
                        totalCaughtPolaroid.gameObject.SetActive(true);
                        TextMeshProUGUI totalCaughtText = totalCaughtPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>();
                        if (achievements_TotalNumberOfFishCaught >= 1000000)
                            totalCaughtText.text = "Compleat Angler\n" + achievements_TotalNumberOfFishCaught + " Fish Caught!";
                        else if (achievements_TotalNumberOfFishCaught >= 100000)
                            totalCaughtText.text = "Fly Guy\n" + achievements_TotalNumberOfFishCaught + " Fish Caught!";
                        else if (achievements_TotalNumberOfFishCaught >= 10000)
                            totalCaughtText.text = "River Legend\n" + achievements_TotalNumberOfFishCaught + " Fish Caught!";
                        else
                            totalCaughtText.text = "True Angler\n" + achievements_TotalNumberOfFishCaught + " Fish Caught!";
                        // The total-catch, all-species and sighting trophies use fixed background
                        // elements 57, 58 and 56 rather than the location formula used for
                        // species.
                        totalCaughtPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[57];
                    }
                    else
                    {
                        totalCaughtPolaroid.GetChild(2).gameObject.SetActive(false);
                        totalCaughtPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "True Angler" : "???";
                    }

                    // Every species caught
                    Transform allSpeciesPolaroid = trophies.GetChild(9);
                    // All nine caught flags from above must be true, so one missing species keeps
                    // this trophy in its uncaught form.
                    if (caughtRainbowTrout && caughtCutthroatTrout && caughtBrownTrout && caughtBrookTrout && caughtGoldenTrout
                        && caughtGrayling && caughtWhiteSucker && caughtWhitefish && caughtLakeTrout)
                    {
                        allSpeciesPolaroid.gameObject.SetActive(true);
                        allSpeciesPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Multispecies King";
                        allSpeciesPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[58];
                    }
                    else
                    {
                        allSpeciesPolaroid.GetChild(2).gameObject.SetActive(false);
                        allSpeciesPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "Multispecies King" : "???";
                    }

                    // Bigfoot sighting
                    Transform bigfootPolaroid = trophies.GetChild(11);
                    // Only the exact value 1 counts as a sighting. Zero or any other value takes
                    // the uncaught branch.
                    if (achievements_SpottedBigfoot == 1)
                    {
                        bigfootPolaroid.gameObject.SetActive(true);
                        bigfootPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = "Sasquatch Sighting!";
                        bigfootPolaroid.GetChild(0).GetComponent<Image>().sprite = PolaroidBGSprites[56];
                    }
                    else
                    {
                        bigfootPolaroid.GetChild(2).gameObject.SetActive(false);
                        bigfootPolaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text = owned_FishIDGuide ? "Sasquatch Sighting!" : "???";
                    }

                    // The trophy room is activated last, after every polaroid has been filled, so
                    // it is never shown half-updated.
                    TrophyRoomReference.SetActive(true);
                }
                else if (guiState.Equals(guiStates.CaughtFishScreen))
                {
                    // The fish cursor is set on every entry to the caught-fish screen, and the net
                    // sound plays.
                    UnityEngine.Cursor.SetCursor(cursorTextureFish, hotSpot, cursorMode);
                    CaughtFishReference.SetActive(true);
                    referenceAudioScript.PlaySFX("Flop Net", transform.position, 1.0f);
                    // The release and keep buttons are hidden while a tutorial is running. For
                    // zero or negative tutorial states both buttons are switched back on, so they
                    // never stay hidden from an earlier tutorial catch.
                    if (tutorialState > 0)
                    {
                        referenceToReleaseFishButton.SetActive(false);
                        referenceToKeepFishButton.SetActive(false);
                    }
                    else
                    {
                        referenceToReleaseFishButton.SetActive(true);
                        referenceToKeepFishButton.SetActive(true);
                    }
                }
            }
        }
    }
}
