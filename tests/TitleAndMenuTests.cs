/*
 * Tests for the title flow, run through the shared harness. Each test boots with Start, which can
 * first get a seeded save file, a screen size or the Android flag. It then advances frames with
 * Tick and presses keys with Hold, calls controller methods by name through Run("call Player …"),
 * and reads back controller fields and scene objects. Run("sounds") returns the log of played
 * sounds, and a bare call clears it before a step whose sounds are checked. The assertions pin
 * exact frame counts of the title animation, the canvas layout for each aspect ratio, the controls
 * for each platform, the menu and hint page chains, settings written to the JSON save, and the
 * consent gate.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 1-3: the start and title screen, the title menus, settings and consent.</summary>
    public class TitleAndMenuTests : GameTest
    {
        [Fact]
        public void StartLoadsTheSaveAndAnimatesTheTitle()
        {
            // The seeded save holds only gold and exp and has no consent field, yet after loading,
            // consent still reads as agreed and the agreement popup stays hidden.
            File.WriteAllText(Path.Combine(dataPath, "GlobalGameInformation_0.json"), "{\"gold\":7,\"exp\":4}");
            Start();
            Assert.Equal(7, pc.gold);
            Assert.True(pc.agreedToPrivacyPolicyAndTermsOfService);
            Assert.False(Find("referenceToAgreementPopup").activeSelf);
            Assert.Equal("Dry fly", Get("DetailNameDescriptionText_Reference", "text"));
            Assert.StartsWith("Weather ", Get("WeatherTextReference", "text"));
            Assert.Equal("titleScreenBGSprites[0]", Get("TitleReference", "sprite"));
            Assert.False(Find("referenceToTitleButtons").activeSelf);
            Assert.Contains("musicClip", Run("sounds"));

            // The bird's x is read before any frame runs so the move can be checked against it:
            // after 5 frames it has grown by 10, which is 2 units per frame.
            float birdX = Find("titleBird1Reference").transform.localPosition.x;
            Tick(5);
            Assert.Equal("titleCloudsAnimationSprites[1]", Get("titleCloudsReference", "sprite"));
            Assert.Equal(birdX + 10, Find("titleBird1Reference").transform.localPosition.x, 3);
            // The title buttons stay hidden through 5 + 83 = 88 frames. On frame 89 they appear
            // and the background moves to sprite 1, and 6 frames later, at frame 95, it moves to
            // sprite 2.
            Tick(83);
            Assert.False(Find("referenceToTitleButtons").activeSelf);
            Tick();
            Assert.True(Find("referenceToTitleButtons").activeSelf);
            Assert.Equal("titleScreenBGSprites[1]", Get("TitleReference", "sprite"));
            Tick(6);
            Assert.Equal("titleScreenBGSprites[2]", Get("TitleReference", "sprite"));
        }

        /// <summary>
        /// Each row gives the screen size, the expected reference height and the ratio number.
        /// 1280x720 (16:9) gives 600 and ratio 0, 1024x640 (16:10) gives 660 and ratio 1, 1440x960
        /// (3:2) gives 800 and ratio 4, and 1200x900 (4:3) gives 800 and ratio 3. The reference
        /// width is 800 in every case.
        /// </summary>
        [Theory]
        [InlineData(1280, 720, 600, 0)]
        [InlineData(1024, 640, 660, 1)]
        [InlineData(1440, 960, 800, 4)]
        [InlineData(1200, 900, 800, 3)]
        public void TheScreenAspectPicksTheCanvasLayout(int width, int height, float referenceHeight, int ratio)
        {
            Start(false, width, height);
            Assert.Equal(new Vector2(800, referenceHeight), pc.referenceToCanvasScaler.referenceResolution);
            Assert.Equal(ratio.ToString(), Get("Player", "ratioNumber"));
            // Only the 16:10 layout also moves the credit button, so only that row checks its
            // anchor.
            if (ratio == 1)
                Assert.Equal(new Vector2(433.4f, -290.2f), ((RectTransform)pc.referenceToCreditButton.transform).anchoredPosition);
        }

        [Fact]
        public void DesktopAndPhoneSetUpTheirOwnControls()
        {
            Start();
            Assert.False(pc.isMobile);
            Assert.False(pc.referenceToJoystick.activeSelf);
            Assert.True(pc.referenceToPCJoystickIcon.activeSelf);
            Assert.False(pc.referenceToVibrationMutingButton.gameObject.activeSelf);

            // Start is called again in the same test to reboot as Android. The phone run sets the
            // target frame rate to 60, swaps the desktop joystick icon for the on-screen joystick
            // and shows the vibration button.
            Start(android: true);
            Assert.True(pc.isMobile);
            Assert.Equal(60, Application.targetFrameRate);
            Assert.True(pc.referenceToJoystick.activeSelf);
            Assert.False(pc.referenceToPCJoystickIcon.activeSelf);
            Assert.True(pc.referenceToVibrationMutingButton.gameObject.activeSelf);
        }

        [Fact]
        public void TitleMenusOpenAndEscapeReturnsToTheTitle()
        {
            Start();
            Tick(20);
            // GUI states are passed as plain integers. State 12 shows the credits, and after two
            // frames the player and the camera sit at these fixed positions.
            Run("call Player ChangeGUIState 12");
            Tick(2);
            Assert.True(pc.CreditsReference.activeSelf);
            Assert.Equal(new Vector3(100, 100, 0), pc.transform.position);
            Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
            // Escape held for a single frame is enough to get back to the title screen from each
            // of the three menus opened here.
            Hold("escape", 1);
            Assert.Equal(PlayerController.guiStates.TitleScreen, pc.guiState);

            Run("call Player ChangeGUIState 11");
            Assert.Equal("tutorialSpriteArray[0]", Get("TutorialReference", "sprite"));
            Assert.True(pc.referenceQuitTutorialButton.activeSelf);
            Tick(12);
            // Slide navigation wraps both ways. One press of a on slide 0 goes to slide 10, and
            // one step forward with the right arrow or d moves 10 to 0 and then 0 to 1.
            Hold("a", 1);
            Assert.Equal(10, pc.currentTutorialSlideNumber);
            Hold("rightarrow", 13);
            Assert.Equal(0, pc.currentTutorialSlideNumber);
            Hold("d", 13);
            Assert.Equal(1, pc.currentTutorialSlideNumber);
            Tick(20);
            Hold("escape", 1);
            Assert.Equal(PlayerController.guiStates.TitleScreen, pc.guiState);

            Run("call Player ChangeGUIState 50");
            Tick(20);
            Hold("escape", 1);
            Assert.Equal(PlayerController.guiStates.TitleScreen, pc.guiState);
        }

        [Fact]
        public void HintsPagesFollowTheirChains()
        {
            Start();
            Run("call Player ChangeGUIState 13");
            Assert.Equal(0, pc.tempPageSaved);
            Assert.True(pc.referenceToHints_MainScreen.activeSelf);
            Run("sounds");
            // Each pair is a page and the page ClickOnNextCastingPage leads to from it.
            foreach (var (from, to) in new[] { (11, 12), (12, 13), (30, 31), (32, 33), (40, 41), (43, 44), (51, 52), (53, 54), (57, 58) })
            {
                Run("call Player GotoHintsPage " + from);
                Run("call Player ClickOnNextCastingPage");
                Assert.Equal(to, pc.tempPageSaved);
            }
            // Page 13 has no next page, so the click leaves it at 13 but still plays the page-turn
            // sound.
            Run("call Player GotoHintsPage 13");
            Run("call Player ClickOnNextCastingPage");
            Assert.Equal(13, pc.tempPageSaved);
            Assert.Contains("Turn Page", Run("sounds"));

            // The topic buttons jump from the section pages to sub-pages. The in-game menu goes to
            // 53 on desktop but to 51 on Android, the world map to 57, hooking tips to 61 and
            // fighting tips to 62. Pressing fighting tips again while on 62 stays on 62.
            Run("call Player GotoHintsPage 50");
            Run("call Player ClickedOnInGameMenuHintsButton");
            Assert.Equal(53, pc.tempPageSaved);
            Run("call Player GotoHintsPage 50");
            Run("call Player ClickedOnWorldMapMenuHintsButton");
            Assert.Equal(57, pc.tempPageSaved);
            Run("call Player GotoHintsPage 60");
            Run("call Player ClickedOnHookingFishTipsHintsButton");
            Assert.Equal(61, pc.tempPageSaved);
            Run("call Player GotoHintsPage 60");
            Run("call Player ClickedOnFightingFishTipsHintsButton");
            Assert.Equal(62, pc.tempPageSaved);
            Run("call Player ClickedOnFightingFishTipsHintsButton");
            Assert.Equal(62, pc.tempPageSaved);

            Start(android: true);
            Run("call Player GotoHintsPage 50");
            Run("call Player ClickedOnInGameMenuHintsButton");
            Assert.Equal(51, pc.tempPageSaved);
        }

        /// <summary>
        /// Each row takes one page from a range of pages together with the screen and image that
        /// range should show. The image's sprite index always equals the page number, so page 45
        /// shows hintsSprites[45].
        /// </summary>
        [Theory]
        [InlineData(5, "referenceToHints_DescriptionScreen", "referenceToHints_DescriptionImage")]
        [InlineData(15, "referenceToHints_DescriptionScreen2", "referenceToHints_DescriptionImage2")]
        [InlineData(25, "referenceToHints_DescriptionScreenLocationGuide", "referenceToHints_DescriptionImageLocationGuide")]
        [InlineData(45, "referenceToHints_DescriptionScreenFishSpecies", "referenceToHints_DescriptionImageFishSpecies")]
        [InlineData(55, "referenceToHints_DescriptionScreenControls", "referenceToHints_DescriptionImageControls")]
        [InlineData(65, "referenceToHints_DescriptionScreenCatchingFish", "referenceToHints_DescriptionImageCatchingFish")]
        [InlineData(75, "referenceToHints_DescriptionScreen3", "referenceToHints_DescriptionImage3")]
        public void EachHintsRangeShowsItsScreen(int page, string screen, string image)
        {
            Start();
            Run("call Player GotoHintsPage 1");
            Run("call Player GotoHintsPage " + page);
            Assert.True(Find(screen).activeSelf);
            Assert.False(pc.referenceToHints_FishingMenuScreen.activeSelf);
            Assert.Equal("hintsSprites[" + page + "]", Get(image, "sprite"));
        }

        [Fact]
        public void SettingsAreSavedAndLinksOpen()
        {
            Start();
            // Muting sets the global listener volume to 0 and switches the button to sprite 1, and
            // toggling again brings the volume back to 1.
            Run("call Player ToggleMutedAudio");
            Assert.Equal("audioMutedGraphics[1]", Get("referenceToAudioMutingButton", "sprite"));
            Assert.Equal(0f, AudioListener.volume);
            Run("call Player ToggleMutedVibration");
            // Both toggles are written to the save file at once, so the file is read as JSON text
            // straight after the calls.
            string save = File.ReadAllText(Path.Combine(dataPath, "GlobalGameInformation_0.json"));
            Assert.Contains("\"audioMuted\":true", save);
            Assert.Contains("\"vibrationMuted\":true", save);
            // On desktop the vibration button stays hidden even after its setting changes.
            Assert.False(pc.referenceToVibrationMutingButton.gameObject.activeSelf);
            Run("call Player ToggleMutedAudio");
            Assert.Equal(1f, AudioListener.volume);

            // Console output is redirected to capture what opening links and quitting print. The
            // finally restores the original writer even if a call throws, so later tests still
            // print to the real console.
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                Run("call Player OpenPrivacyPolicyLink");
                Run("call Player OpenTermsOfServiceLink");
                Run("call Player QuitGame");
            }
            finally { Console.SetOut(console); }
            // The captured lines are compared in order. Trim drops the trailing newline, so Split
            // yields exactly three entries.
            Assert.Equal(new[] { "open: https://policies.example/privacy-policy", "open: https://policies.example/terms-of-service", "quit" },
                output.ToString().Trim().Split(Environment.NewLine));
        }

        [Fact]
        public void WithoutConsentOnlyTheTitleOpensAndNothingQuits()
        {
            Start();
            // Consent is cleared directly on the field. Without it, state 40 is refused and the
            // screen stays on the title, and QuitGame does not set quitRequested.
            pc.agreedToPrivacyPolicyAndTermsOfService = false;
            Run("call Player ChangeGUIState 40");
            Assert.Equal(PlayerController.guiStates.TitleScreen, pc.guiState);
            Run("call Player QuitGame");
            Assert.False(Application.quitRequested);
            // Once consent is accepted, the same state 40 opens the shop.
            Run("call Player AcceptPrivacyPolicyAndTermsOfService");
            Run("call Player ChangeGUIState 40");
            Assert.Equal(PlayerController.guiStates.ShopScreen, pc.guiState);

            Run("sounds");
            // Declining plays only the interface click, requests quit and leaves consent false.
            Run("call Player DeclinePrivacyPolicyAndTermsOfService");
            Assert.Equal("sounds: Click Interface", Run("sounds"));
            Assert.True(Application.quitRequested);
            Assert.False(pc.agreedToPrivacyPolicyAndTermsOfService);
        }
    }
}
