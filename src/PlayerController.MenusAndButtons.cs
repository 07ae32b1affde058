/*
 * Handles the player's menu and button input: hint pages, tutorial steps, map popups, trophy
 * polaroids, the shop, audio muting, the agreement popup, fishing-rod taps and a hidden tree-click
 * reward. Most handlers first switch off every UI object in their group and then switch on only
 * the ones the chosen page or step needs, so the screen never shows leftovers from the previous
 * state. Shared state such as gold, owned flags, tutorialState, fishingState and the click
 * counters lives in other parts of PlayerController and is read or changed here. Handlers that
 * change gold, owned items or the mute flag end by calling DoSaveGlobalGameInformation("0"), so
 * those changes persist immediately.
 */
using UnityEngine;

public partial class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Shows one hint page picked by number range: 0, 1 and 2 are fixed menus; 3–9, 10–19, 20–39,
    /// 40–49, 50–59, 60–69 and 70 upward each use a description screen that takes its image from
    /// hintsSprites[tempPage]. For example, page 11 opens DescriptionScreen2 with hintsSprites[11]
    /// and the casting next button, while page 35 opens the location guide with no next button.
    /// From page 3 upward tempPage must be a valid index into hintsSprites.
    /// </summary>
    public void GotoHintsPage(int tempPage = 0)
    {
        // Keeps the requested page in tempPageSaved, so other code can read which page was last
        // opened.
        tempPageSaved = tempPage;
        // Every screen and next button that any branch below can turn on is first turned off here,
        // so only the objects of the new page stay visible.
        referenceToHints_MainScreen.SetActive(false);
        referenceToHints_FishingMenuScreen.SetActive(false);
        referenceToHints_GameplayControlMenuScreen.SetActive(false);
        referenceToHints_DescriptionScreen.SetActive(false);
        referenceToHints_DescriptionScreen2.SetActive(false);
        referenceToHints_DescriptionScreen3.SetActive(false);
        referenceToCastingPagesNextButton.SetActive(false);
        referenceToCastingPagesNextButtonLocationGuide.SetActive(false);
        referenceToCastingPagesNextButtonFishSpecies.SetActive(false);
        referenceToHints_DescriptionScreenLocationGuide.SetActive(false);
        referenceToHints_DescriptionScreenFishSpecies.SetActive(false);
        referenceToHints_DescriptionScreenControls.SetActive(false);
        referenceToCastingPagesNextButtonIngameMenu.SetActive(false);
        referenceToCastingPagesNextButtonWorldMap.SetActive(false);
        referenceToCastingPagesNextButtonControlsToTitle1.SetActive(false);
        referenceToCastingPagesNextButtonControlsToTitle2.SetActive(false);
        referenceToHints_DescriptionScreenCatchingFish.SetActive(false);
        referenceToCastingPagesNextButtonHookingFish.SetActive(false);
        referenceToCastingPagesNextButtonFightingFish.SetActive(false);
        referenceToCastingPagesNextButtonCatchingFishToTitle1.SetActive(false);
        referenceToCastingPagesNextButtonCatchingFishToTitle2.SetActive(false);
        referenceToCastingPagesNextButtonControls.SetActive(false);


        if (tempPage == 0)
        {
            referenceToHints_MainScreen.SetActive(true);
        }
        else if (tempPage == 1)
        {
            referenceToHints_FishingMenuScreen.SetActive(true);
        }
        else if (tempPage == 2)
        {
            referenceToHints_GameplayControlMenuScreen.SetActive(true);
        }
        else if (tempPage < 10)
        {
            referenceToHints_DescriptionScreen.SetActive(true);
            referenceToHints_DescriptionImage.sprite = hintsSprites[tempPage];
        }
        else if (tempPage < 20) {
            referenceToHints_DescriptionScreen2.SetActive(true);
            referenceToHints_DescriptionImage2.sprite = hintsSprites[tempPage];

            // Only pages 11 and 12 in this range get the casting next button; page 13 and the rest
            // show no next button.
            if (tempPage == 11 || tempPage == 12)
            {
                referenceToCastingPagesNextButton.SetActive(true);
            }
        }
        else if (tempPage < 30)
        {
            // Pages 20–29 use the same location guide screen as 30–39, but never show its next
            // button.
            referenceToHints_DescriptionScreenLocationGuide.SetActive(true);
            referenceToHints_DescriptionImageLocationGuide.sprite = hintsSprites[tempPage];
        }
        else if (tempPage < 40)
        {
            referenceToHints_DescriptionScreenLocationGuide.SetActive(true);
            referenceToHints_DescriptionImageLocationGuide.sprite = hintsSprites[tempPage];

            // Next button for the location guide appears on pages 30, 31 and 32 only.
            if (tempPage == 30 || tempPage == 31 || tempPage == 32)
            {
                referenceToCastingPagesNextButtonLocationGuide.SetActive(true);
            }
        }
        else if (tempPage < 50)
        {
            referenceToHints_DescriptionScreenFishSpecies.SetActive(true);
            referenceToHints_DescriptionImageFishSpecies.sprite = hintsSprites[tempPage];

            // Pages 40 to 43 chain forward with a next button; later fish species pages do not.
            if (tempPage == 40 || tempPage == 41 || tempPage == 42 || tempPage == 43)
            {
                referenceToCastingPagesNextButtonFishSpecies.SetActive(true);
            }
        }
        else if (tempPage < 60)
        {
            
            // Page 50 is the controls index with three jump buttons; every other controls page
            // (51–59) shows only the back-to-title button.
            if (tempPage == 50)
            {
                referenceToCastingPagesNextButtonIngameMenu.SetActive(true);
                referenceToCastingPagesNextButtonWorldMap.SetActive(true);
                referenceToCastingPagesNextButtonControlsToTitle1.SetActive(true);
            }
            else
            {
                referenceToCastingPagesNextButtonControlsToTitle2.SetActive(true);
            }

            referenceToHints_DescriptionScreenControls.SetActive(true);
            referenceToHints_DescriptionImageControls.sprite = hintsSprites[tempPage];

            // Pages 51, 53 and 58 also continue to a following controls page.
            if (tempPage == 51 || tempPage == 53 || tempPage == 58)
            {
                referenceToCastingPagesNextButtonControls.SetActive(true);
            }

        }
        else if (tempPage < 70)
        {
            // Page 60 is the catching-fish index with hooking, fighting and title buttons; pages
            // 61–69 get only the second title button.
            if (tempPage == 60)
            {
                referenceToCastingPagesNextButtonHookingFish.SetActive(true);
                referenceToCastingPagesNextButtonFightingFish.SetActive(true);
                referenceToCastingPagesNextButtonCatchingFishToTitle1.SetActive(true);
            }
            else
            {
                referenceToCastingPagesNextButtonCatchingFishToTitle2.SetActive(true);
            }

            referenceToHints_DescriptionScreenCatchingFish.SetActive(true);
            referenceToHints_DescriptionImageCatchingFish.sprite = hintsSprites[tempPage];
        }
        else
        {
            // Every page from 70 upward lands here, so hintsSprites must hold entries that far for
            // those pages.
            referenceToHints_DescriptionScreen3.SetActive(true);
            referenceToHints_DescriptionImage3.sprite = hintsSprites[tempPage];
        }

        // The page-turn sound plays on every call, including repeat calls for the page already
        // shown.
        PlayTurnPageSFX();
    }

    public void CloseTensionBar()
    {
        // Only the Image components are disabled, so the tension bar objects stay active and can
        // be shown again by re-enabling the images.
        tensionBarReference.GetComponent<UnityEngine.UI.Image>().enabled = false;
        tensionSliderReference.GetComponent<UnityEngine.UI.Image>().enabled = false;
    }

    public void QuitTutorialDeleteFish()
    {
        // Walks children from the last down to index 1, so the child at index 0 is never
        // destroyed.
        for (int i = referenceToFishSpawnerTutorial.transform.childCount - 1; i > 0; i--)
        {
            Destroy(referenceToFishSpawnerTutorial.transform.GetChild(i).gameObject);
        }
    }

    public void ChangeToLastTutorialState()
    {
        // Returns to the step stored in lastTutorialState, which only ever holds states below
        // SkipTutorialScreen.
        ChangeTutorialState(lastTutorialState);
    }

    public void ChangeTutorialState(tutorialStates changeToTutorialState)
    {
        // Enum overload that forwards to the int version, so both entry points share one code
        // path.
        ChangeTutorialState((int)changeToTutorialState);
    }

    public void ChangeTutorialState(int changeToTutorialState)
    {
        // The int is cast straight to the enum with no range check, so values outside the defined
        // states are still stored.
        tutorialState = (tutorialStates)changeToTutorialState;

        //we send tutorial states above 500 other things too
        if (changeToTutorialState < (int)tutorialStates.SkipTutorialScreen)
        {
            // Only real tutorial steps are remembered here, so a screen such as the skip screen
            // can later send the player back to the step they were on.
            lastTutorialState = tutorialState;
        }
        

        // Every tutorial overlay is hidden first; each branch below then shows only what its step
        // needs.
        referenceToTackleBoxButton.SetActive(false);
        referenceToTapRodOverlay.SetActive(false);
        referenceToAimCastOverlay.SetActive(false);
        referenceToSwipeToCastOverlay.SetActive(false);
        referenceToSwipeUpOverlay.SetActive(false);
        referenceToPCMovementOverlay.SetActive(false);
        referenceToMobileMovementOverlay.SetActive(false);
        referenceToReelInOverlay.SetActive(false);
        referenceToReelInOverlayPC.SetActive(false);
        referenceToTensionZones.SetActive(false);
        referenceToTensionZonesPC.SetActive(false);


        // The shore marker is hidden for every state and shown again only by StartTutorial2.
        referenceToXMarkerOnShore.SetActive(false);


        // The tackle bar is shown again whenever the player is idle and in Playing GUI state,
        // whatever the tutorial step.
        if (fishingState.Equals(fishingStates.Nothing) && guiState.Equals(guiStates.Playing))
        {
            referenceToTackleBar.SetActive(true);
        }

        if (tutorialState.Equals(tutorialStates.Nothing))
        {
            // Entering the Nothing state clears the duck's speech text.
            referenceToTutorial_DuckPhrasesText.text = "";
        }

         
        if(tutorialState.Equals(tutorialStates.StartTutorial))
        {
            // Starting the tutorial places the duck through its own component, so the tutorial
            // duck object must carry TutorialDuckAI.
            referenceToTutorialDuck.GetComponent<TutorialDuckAI>().SetTutorialDuckSpawnPosition();
        }

        if (tutorialState.Equals(tutorialStates.StartTutorial2))
        {
            // Movement step: the shore marker plus a movement hint matching the platform, touch
            // overlay on mobile or the PC overlay otherwise.
            referenceToXMarkerOnShore.SetActive(true);
            if (isMobile)
            {
                referenceToMobileMovementOverlay.SetActive(true);
            }
            else
            {
                referenceToPCMovementOverlay.SetActive(true);
            }
                
        }

        if (tutorialState.Equals(tutorialStates.StartTutorial3))
        {
            referenceToTapRodOverlay.SetActive(true);
        }

        if (tutorialState.Equals(tutorialStates.StartTutorial4))
        {
            referenceToAimCastOverlay.SetActive(true);
        }

        if (tutorialState.Equals(tutorialStates.StartTutorial5))
        {
            referenceToSwipeToCastOverlay.SetActive(true);
        }

        if (tutorialState.Equals(tutorialStates.StartTutorial6))
        {
            referenceToSwipeUpOverlay.SetActive(true);
        }

        // Entering this step hides the duck phrases, tackle bar and quit button; the duck turns its
        // phrases back on to type the reeling hint. Later state changes do not turn the phrases or
        // quit button back on here.
        if (tutorialState.Equals(tutorialStates.StartTutorial7))
        {
            // Tension zones are picked by platform in the same way as the movement overlays.
            Debug.Log("Entered Tutorial State 7");
            if (isMobile)
            {
                referenceToTensionZones.SetActive(true);
            }
            else
            {
                referenceToTensionZonesPC.SetActive(true);
            }
            
            referenceToTutorial_DuckPhrases.SetActive(false);
            referenceToTackleBar.SetActive(false);
            referenceQuitTutorialButton.SetActive(false);
        }

        if (tutorialState.Equals(tutorialStates.StartTutorialWalkOntoWater))
        {
            // Reel-in overlay is chosen by platform, mirroring the tension zone choice.
            if (isMobile)
            {
                referenceToReelInOverlay.SetActive(true);
            }
            else
            {
                referenceToReelInOverlayPC.SetActive(true);
            }
        }

    }

    public void PlayTurnPageSFX()
    {
        // Shared page-turn sound played at the player's position, used by the hint pages.
        referenceAudioScript.PlaySFX("Turn Page", transform.position, 1f);
    }

    public void OpenPrivacyPolicyLink()
    {
        // Opens the privacy policy page in the system browser or handler.
        Application.OpenURL("https://policies.example/privacy-policy");
    }

    public void OpenTermsOfServiceLink()
    {
        // Opens the terms of service page in the same way as the privacy policy link.
        Application.OpenURL("https://policies.example/terms-of-service");
    }

    public void AcceptPrivacyPolicyAndTermsOfService()
    {
        // Sets the agreement flag and hides the popup; this method does not save the flag.
        agreedToPrivacyPolicyAndTermsOfService = true;
        referenceToAgreementPopup.SetActive(false);
    }

    public void DeclinePrivacyPolicyAndTermsOfService()
    {
        // The click sound is started before the app quits; Application.Quit has no effect inside
        // the editor.
        referenceAudioScript.PlaySFX("Click Interface", transform.position, 1f);
        agreedToPrivacyPolicyAndTermsOfService = false;
        Application.Quit();
    }

    public void TreeCode()
    {
        // Each tree click adds one to numberTimesClick3, and each branch below matches an exact
        // count, so a reward fires once at that count unless the counters are reset elsewhere.
        ++numberTimesClick3;

        //sunny day, cave position
        if (numberTimesClick3 == 10 && numberTimesClick1 == 3 && numberTimesClick2 == 3)
        {
            // Needs weatherState equal to 2 as well; with any other weather this count gives
            // nothing.
            if (weatherState == 2)
            {
                // Gives 100 gold and 50 exp before showing the message and sound.
                gold += 100;
                exp += 50;
                SetTextPhrasesState((int)textPhrasesStates.PlongFoundTreeCodeAndCreateNewSaveDataLevelTree);
                referenceAudioScript.PlaySFX("Alpine Cave", transform.position, 1f);
            }
        }
        //cloudy day, cave position
        else if (numberTimesClick3 == 13 && numberTimesClick1 == 3 && numberTimesClick2 == 7)
        {
            // Needs weatherState equal to 1; this branch deletes global save data through
            // DeleteGlobalGameInformation("0").
            if (weatherState == 1)
            {
                referenceAudioScript.PlaySFX("Redrock Cave", transform.position, 1f);
                DeleteGlobalGameInformation("0");
                SetTextPhrasesState((int)textPhrasesStates.DeletedAllSaveData);
            }
        }
        //spawn 10 squirrels
        else if (numberTimesClick3 == 100)
        {
            // At exactly 100 clicks ten squirrels spawn, whatever the other counters or weather.
            SetTextPhrasesState((int)textPhrasesStates.AfterPlongNoCreateNewSaveData);
            referenceAudioScript.PlaySFX("Redrock Cave", transform.position, 1f);

            for (int i = 0; i < 10; i++)
            {
                // If ForestPondLevel has no child whose name contains "NPCs In Scene", the spawned
                // animal is parented to the player object.
                GameObject tempParent = this.gameObject;

                for (int x = 0; x < ForestPondLevel.transform.childCount; x++)
                {
                    if (ForestPondLevel.transform.GetChild(x).name.Contains("NPCs In Scene"))
                    {
                        tempParent = ForestPondLevel.transform.GetChild(x).gameObject;
                        break;
                    }
                }

                // All ten squirrels spawn on the same point at the player's x and y with z set to
                // 0.
                Vector3 tempSpawnPosition = new Vector3(transform.position.x, transform.position.y, 0.0f);
                GameObject tempSquirrel = Instantiate(squirrelPrefab, tempSpawnPosition, Quaternion.identity);
                tempSquirrel.transform.SetParent(tempParent.transform);
            }
        }
        //spawn 15 elks
        else if (numberTimesClick3 == 1000)
        {
            // At exactly 1000 clicks fifteen elks spawn around the player.
            SetTextPhrasesState((int)textPhrasesStates.Level20VeteranTreeMessage);
            referenceAudioScript.PlaySFX("Redrock Cave", transform.position, 1f);

            for (int i = 0; i < 15; i++)
            {
                GameObject tempParent = this.gameObject;

                for (int x = 0; x < ForestPondLevel.transform.childCount; x++)
                {
                    if (ForestPondLevel.transform.GetChild(x).name.Contains("NPCs In Scene"))
                    {
                        tempParent = ForestPondLevel.transform.GetChild(x).gameObject;
                        break;
                    }
                }

                // Each elk is offset by a random amount between -0.2 and 0.2 on x and y, so they
                // do not stack on one point.
                Vector3 tempSpawnPosition = new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f), transform.position.y + Random.Range(-0.2f, 0.2f), 0.0f);
                GameObject tempElk = Instantiate(elkPrefab, tempSpawnPosition, Quaternion.identity);
                tempElk.transform.SetParent(tempParent.transform);
            }
        }
        //spawn 15 bigfoots that are running away in your forest pond level
        else if (numberTimesClick3 == 10000)
        {
            // At exactly 10000 clicks fifteen bigfoots spawn with the same parent search and
            // random offset as the elks.
            SetTextPhrasesState((int)textPhrasesStates.SasquatchAttack);
            referenceAudioScript.PlaySFX("Alpine Cave", transform.position, 1f);

            for (int i = 0; i < 15; i++)
            {
                GameObject tempParent = this.gameObject;

                for (int x = 0; x < ForestPondLevel.transform.childCount; x++)
                {
                    if (ForestPondLevel.transform.GetChild(x).name.Contains("NPCs In Scene"))
                    {
                        tempParent = ForestPondLevel.transform.GetChild(x).gameObject;
                        break;
                    }
                }

                Vector3 tempSpawnPosition = new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f), transform.position.y + Random.Range(-0.2f, 0.2f), 0.0f);
                GameObject tempBigFoot = Instantiate(bigFootPrefab, tempSpawnPosition, Quaternion.identity);
                tempBigFoot.transform.SetParent(tempParent.transform);
                // These fields are set after Instantiate, so the prefab must carry LandNPCAI for
                // the spawned copy to be changed.
                tempBigFoot.GetComponent<LandNPCAI>().bigFootHasBeenSpooked = true;
                tempBigFoot.GetComponent<LandNPCAI>().movingType = 0; //we need to change the big foot variables when it is spawned
            }
        }
    }

   public void ToggleMutedAudio()
    {
        // Flips the flag, then SetAudioMuteGraphic applies the volume and saves.
        if (audioMuted)
        {
            audioMuted = false;
            SetAudioMuteGraphic();
        }
        else
        {
            audioMuted = true;
            SetAudioMuteGraphic();
        }
    }

    /// <summary>
    /// Syncs the button sprite and global volume with audioMuted: sprite 1 and volume 0 when muted,
    /// sprite 0 and volume 1 otherwise.
    /// </summary>
    public void SetAudioMuteGraphic()
    {
        if (audioMuted)
        {
            referenceToAudioMutingButton.sprite = audioMutedGraphics[1];
            AudioListener.volume = 0.0f;
        }
        else
        {
            referenceToAudioMutingButton.sprite = audioMutedGraphics[0];
            AudioListener.volume = 1.0f;
        }

        // Saves on every call, so the mute choice persists even when called only to refresh the
        // graphic.
        DoSaveGlobalGameInformation("0");
    }



    /// <summary>
    /// Hides all map popups, then shows the one at popupNumber, which must be a valid index into
    /// referenceToMapPopups.
    /// </summary>
    public void OpenMapPopup(int popupNumber)
    {
        for(int i = 0; i < referenceToMapPopups.Length; i++ )
        {
            referenceToMapPopups[i].SetActive(false);
        }

        referenceToMapPopups[popupNumber].SetActive(true);
        clickDelay = 0;//reset the click delay so we do not open and close menu immediately
        referenceAudioScript.PlaySFX("Click Interface", transform.position, 1f);
    }

    public void CloseAllMapPopups()
    {
        // Hides every map popup without the sound or click-delay reset that OpenMapPopup does.
        for (int i = 0; i < referenceToMapPopups.Length; i++)
        {
            referenceToMapPopups[i].SetActive(false);
        }
    }

    /// <summary>
    /// Copies the chosen trophy-room polaroid into the big polaroid view; clicking the one already
    /// shown does nothing until closeBigPolaroid resets currentPolaroidActive to -1.
    /// </summary>
    public void clickedOnPolaroid(int polaroidNumber)
    {
        if(polaroidNumber != currentPolaroidActive)
        {
            referenceToBigPolaroid.SetActive(true);
            // Both polaroids share the child layout: child 0 scene image, child 2 fish image,
            // child 3 caption text.
            referenceToBigPolaroid.transform.GetChild(3).gameObject.GetComponent<TMPro.TextMeshProUGUI>().text = TrophyRoomReference.transform.GetChild(polaroidNumber).transform.GetChild(3).transform.GetComponent<TMPro.TextMeshProUGUI>().text; //copies the fish name and weight to the copy

            referenceToBigPolaroid.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().sprite = TrophyRoomReference.transform.GetChild(polaroidNumber).transform.GetChild(0).transform.GetComponent<UnityEngine.UI.Image>().sprite; //copies the scene to the copy

            // Polaroids 0–7 and 10 copy their fish image; every other index shows no fish image.
            if (polaroidNumber < 8 || polaroidNumber == 10)
            {
                referenceToBigPolaroid.transform.GetChild(2).gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
                referenceToBigPolaroid.transform.GetChild(2).gameObject.GetComponent<UnityEngine.UI.Image>().sprite = TrophyRoomReference.transform.GetChild(polaroidNumber).transform.GetChild(2).transform.GetComponent<UnityEngine.UI.Image>().sprite; //copies the fish sprite to the big polaroid image
            }
            else
            {
                referenceToBigPolaroid.transform.GetChild(2).gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
                referenceToBigPolaroid.transform.GetChild(2).gameObject.GetComponent<UnityEngine.UI.Image>().sprite = null;
            }

            // The fish image object is kept active only when the caption contains "oz", which
            // links it to a recorded weight.
            if (!referenceToBigPolaroid.transform.GetChild(3).gameObject.GetComponent<TMPro.TextMeshProUGUI>().text.Contains("oz"))
            {
                referenceToBigPolaroid.transform.GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                referenceToBigPolaroid.transform.GetChild(2).gameObject.SetActive(true);
            }

            // Position and scale are copied so the fish sits in the big view as it does on the
            // small polaroid.
            referenceToBigPolaroid.transform.GetChild(2).gameObject.GetComponent<RectTransform>().localPosition = TrophyRoomReference.transform.GetChild(polaroidNumber).transform.GetChild(2).transform.GetComponent<RectTransform>().localPosition;
            referenceToBigPolaroid.transform.GetChild(2).gameObject.GetComponent<RectTransform>().localScale = TrophyRoomReference.transform.GetChild(polaroidNumber).transform.GetChild(2).transform.GetComponent<RectTransform>().localScale;



            // Stored so a repeat click on the same polaroid is ignored.
            currentPolaroidActive = polaroidNumber;
            referenceAudioScript.PlaySFX("Turn Page", transform.position, 1f);
        }
    }

    public void closeBigPolaroid()
    {
        referenceToBigPolaroid.SetActive(false);
        // Resetting to -1 lets any polaroid, including the last one shown, open again.
        currentPolaroidActive = -1;
    }


    ///
    ///Used to set the player's initial facing direction
    ///

    public void SetInitialFacingDirectionWithVelocity(int tempFacingDirection = 0)
    {
        // Only direction 0 is handled, setting the joystick to point up; any other value leaves
        // joyStickY unchanged.
        if (tempFacingDirection == 0)//up direction
        {
            joyStickY = 1.0f;
        }
    }

    public void ClickOnFishingRodButton()
    {
        // Tapping the rod only starts a cast when the player is idle; while waiting for a bite it
        // reels in instead.
        if (fishingState.Equals(fishingStates.Nothing))
        {
            // Any state after Nothing in the enum counts as tutorial mode.
            if (tutorialState > tutorialStates.Nothing)//in tutorial mode
            {
                // In the tutorial the rod only responds while facingDirection is 2; facing any
                // other way the tap does nothing.
                if (facingDirection == 2)//player is facing up towards the water
                {
                    if (PlayerInRangeOfWater)//player is facing up and is in water and in tutorial mode
                    {
                        // Even in range, casting starts only at the StartTutorial3 step; at other
                        // steps the tap is ignored.
                        if (tutorialState.Equals(tutorialStates.StartTutorial3))
                        {
                            ChangeFishingState((int)fishingStates.WaitingToCast1);
                            ChangeGUIState(guiStates.Fishing);
                        }
                    }
                    else
                    {
                        // Out of range of water the player gets a message instead of a cast.
                        SetTextPhrasesState((int)textPhrasesStates.MustBeOnDas);
                    }

                }
            }
            else
            {
                if (PlayerInRangeOfWater)//player is in range of water and not in tutorial mode
                {
                    // Outside the tutorial, being in range of water is the only condition for
                    // starting to cast.
                    ChangeFishingState((int)fishingStates.WaitingToCast1);
                    ChangeGUIState(guiStates.Fishing);//change interface
                }
                else
                {
                    SetTextPhrasesState((int)textPhrasesStates.MustBeOnDas);
                }
            }

        }
        else if (fishingState.Equals(fishingStates.WaitingToBite4))
        {
            // Reeling in by tap is blocked while the tutorial runs.
            if (tutorialState == 0)
            {
                Input_ReelInLine();
            }
        }
    }

    public void DownOnFishingRod()
    {
        // Holding the rod sets both reeling flags only outside the tutorial.
        if (tutorialState == 0)//if not in tutorial
        {
            reelingInLine = true;
            downOnFishingRodReelingIn = true;
        }
        
    }

    public void UpOnFishingRod()
    {
        // Releasing clears both flags in every state, so reeling always stops on release.
        reelingInLine = false;
        downOnFishingRodReelingIn = false;
    }

    public void ClickedOnMayFlyIcon()
    {
        // The mayfly message appears only when not fishing, with one phrase when a mayfly is
        // active and another when not.
        if (fishingState.Equals(fishingStates.Nothing))
        {
            if (mayflyIsActive)
            {
                SetTextPhrasesState((int)textPhrasesStates.PlayerStoked);
            }
            else
            {
                SetTextPhrasesState((int)textPhrasesStates.PlayerStokedFalse);
            }
        }
    }

    public void ClickedOnWeatherIcon()
    {
        // Weather report works only when not fishing; a weather state other than the three listed
        // shows no message.
        if (fishingState.Equals(fishingStates.Nothing))
        {
            if (weatherState == weatherStates.Sunny)
            {
                SetTextPhrasesState((int)textPhrasesStates.SkyReportSunny);
            }
            else if (weatherState == weatherStates.Cloudy)
            {
                SetTextPhrasesState((int)textPhrasesStates.SkyReportCloudy);
            }
            else if (weatherState == weatherStates.CloudyAndRainy)
            {
                SetTextPhrasesState((int)textPhrasesStates.SkyReportRainy);
            }
        }
    }

    /// <summary>
    /// Returns true when the point and the four points checkingRadius away along +x, -x, +y and -y
    /// all lie inside one water collider. For example, (2, 3) with radius 0.5 tests (2, 3), (2.5,
    /// 3), (1.5, 3), (2, 3.5) and (2, 2.5). With radius 0 only the point itself counts.
    /// </summary>
    public bool CheckIfPositionV2HasWater(Vector2 checkV2, float checkingRadius = 0)
    {
        bool returnBool = false;

        // Every child of ActiveWaterCollidersReference must have a PolygonCollider2D; the loop
        // does not stop early, and one matching child is enough.
        for (int i = 0; i < ActiveWaterCollidersReference.transform.childCount; i++)
        {
            if (ActiveWaterCollidersReference.transform.GetChild(i).GetComponent<PolygonCollider2D>().OverlapPoint(checkV2))
            {
                if (ActiveWaterCollidersReference.transform.GetChild(i).GetComponent<PolygonCollider2D>().OverlapPoint(checkV2 + new Vector2(checkingRadius, 0)))
                {
                    if (ActiveWaterCollidersReference.transform.GetChild(i).GetComponent<PolygonCollider2D>().OverlapPoint(checkV2 + new Vector2(-checkingRadius, 0)))
                    {
                        if (ActiveWaterCollidersReference.transform.GetChild(i).GetComponent<PolygonCollider2D>().OverlapPoint(checkV2 + new Vector2(0, checkingRadius)))
                        {
                            if (ActiveWaterCollidersReference.transform.GetChild(i).GetComponent<PolygonCollider2D>().OverlapPoint(checkV2 + new Vector2(0, -checkingRadius)))
                            {
                                returnBool = true;
                            }
                        }
                    }
                }              
            }
        }
        return returnBool;
    }

    public void SetAllShopItemCostText()
    {
        // Owned items show an empty cost label, unowned items show their price.
        if (owned_DryFly)
        {
            DryFly_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            DryFly_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = DryFly_Cost.ToString();
        }

        if (owned_Streamer)
        {
            Streamer_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            Streamer_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = Streamer_Cost.ToString();
        }

        if (owned_WetFly)
        {
            WetFly_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            WetFly_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = WetFly_Cost.ToString();
        }

        if (owned_WadingBoots)
        {
            WadingBoots_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            WadingBoots_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = WadingBoots_Cost.ToString();
        }

        if (owned_FlyRodLight)
        {
            FlyRodLight_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            FlyRodLight_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = FlyRodLight_Cost.ToString();
        }

        if (owned_FlyRodMedium)
        {
            FlyRodMedium_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            FlyRodMedium_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = FlyRodMedium_Cost.ToString();
        }

        if (owned_Flashlight)
        {
            Flashlight_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            Flashlight_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = Flashlight_Cost.ToString();
        }

        if (owned_Sunglasses)
        {
            Sunglasses_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            Sunglasses_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = Sunglasses_Cost.ToString();
        }

        if (owned_FishIDGuide)
        {
            FishIDGuide_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            FishIDGuide_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = FishIDGuide_Cost.ToString();
        }

        if (owned_FishingGuide)
        {
            FishingGuide_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            FishingGuide_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = FishingGuide_Cost.ToString();
        }

        if (owned_WinterCoat)
        {
            WinterCoat_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            WinterCoat_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = WinterCoat_Cost.ToString();
        }

        if (owned_BoneBracelet)
        {
            BoneBracelet_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = "";
        }
        else
        {
            BoneBracelet_Cost_Text_Reference.GetComponent<TMPro.TextMeshProUGUI>().text = BoneBracelet_Cost.ToString();
        }
    }

    public void BuyItemFromShop()
    {
        // Each branch needs the highlighted slot to match, the item to be unowned and gold to
        // cover the price; if none matches, nothing is bought but the text refresh and save below
        // still run.
        if (ShopItemHighlighted == 1 && !owned_DryFly && gold >= DryFly_Cost)
        {
            gold -= DryFly_Cost;
            owned_DryFly = true;
            // Re-highlighting after the purchase refreshes the item's details for its new owned
            // state.
            HighlightShopItem(1);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 2 && !owned_Streamer && gold >= Streamer_Cost)
        {
            gold -= Streamer_Cost;
            owned_Streamer = true;
            HighlightShopItem(2);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 3 && !owned_WetFly && gold >= WetFly_Cost)
        {
            gold -= WetFly_Cost;
            owned_WetFly = true;
            HighlightShopItem(3);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 4 && !owned_WadingBoots && gold >= WadingBoots_Cost)
        {
            gold -= WadingBoots_Cost;
            owned_WadingBoots = true;
            // Wading boots also change shallow water through IfOwnBootsDisableTagShallowWater
            // right after they are marked owned.
            IfOwnBootsDisableTagShallowWater();
            HighlightShopItem(4);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 5 && !owned_FlyRodLight && gold >= FlyRodLight_Cost)
        {
            gold -= FlyRodLight_Cost;
            owned_FlyRodLight = true;
            HighlightShopItem(5);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 6 && !owned_FlyRodMedium && gold >= FlyRodMedium_Cost)
        {
            gold -= FlyRodMedium_Cost;
            owned_FlyRodMedium = true;
            HighlightShopItem(6);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 7 && !owned_Flashlight && gold >= Flashlight_Cost)
        {
            gold -= Flashlight_Cost;
            owned_Flashlight = true;
            HighlightShopItem(7);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 8 && !owned_Sunglasses && gold >= Sunglasses_Cost)
        {
            gold -= Sunglasses_Cost;
            owned_Sunglasses = true;
            HighlightShopItem(8);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 9 && !owned_FishIDGuide && gold >= FishIDGuide_Cost)
        {
            gold -= FishIDGuide_Cost;
            owned_FishIDGuide = true;
            HighlightShopItem(9);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 10 && !owned_FishingGuide && gold >= FishingGuide_Cost)
        {
            gold -= FishingGuide_Cost;
            owned_FishingGuide = true;
            HighlightShopItem(10);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 11 && !owned_WinterCoat && gold >= WinterCoat_Cost)
        {
            gold -= WinterCoat_Cost;
            owned_WinterCoat = true;
            HighlightShopItem(11);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }
        else if (ShopItemHighlighted == 12 && !owned_BoneBracelet && gold >= BoneBracelet_Cost)
        {
            gold -= BoneBracelet_Cost;
            owned_BoneBracelet = true;
            HighlightShopItem(12);
            referenceAudioScript.PlaySFX("Buy Item", transform.position, 1f);
        }


        // Gold labels, cost texts and the save all run after the purchase branch, so they reflect
        // the new gold and owned flags.
        ShopTotalGoldGUIText.GetComponent<TMPro.TextMeshProUGUI>().text = "My Gold " + gold.ToString();

        UpdateDisplayExpOrGold();
        SetAllShopItemCostText();
        DoSaveGlobalGameInformation("0");
    }

}
