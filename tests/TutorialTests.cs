/*
 * Tests for the duck tutorial. OpenTutorial boots, waits 10 frames and switches to GUI state 20,
 * which puts the player on the Falls Creek level at the first tutorial step. The long test walks
 * every step with keys, mouse swipes and TickUntil loops. Each loop has a frame limit and a label,
 * and the test checks the duck's position, the overlays, the dialogue text and the sounds on the
 * way. The shorter tests jump straight to step numbers with ChangeTutorialState to check which
 * overlays are shown, the return to the last step, the cleanup of tutorial fish and the rule for
 * when the rod may be used.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static PlayerController;

namespace Tests
{
    /// <summary>Job 15: the tutorial with the duck, from the tutorial level to the map screen.</summary>
    public class TutorialTests : GameTest
    {
        Transform Duck => pc.referenceToTutorialDuck.transform;
        string DuckText => pc.referenceToTutorial_DuckPhrasesText.text;

        /// <summary>
        /// The android flag is passed on to Start, so the same tutorial can be opened with phone
        /// controls.
        /// </summary>
        void OpenTutorial(bool android = false)
        {
            Start(android);
            Tick(10);
            Run("call Player ChangeGUIState 20");
        }

        /// <summary>A press, strokes left and right (the player faces left), and the release.</summary>
        void SwipeLeftRight(int strokes)
        {
            // The press starts at screen centre, then the pointer moves 60 pixels to either side,
            // to x 700 or 580, one frame per stroke. With 4 strokes it visits 700, 580, 700 and
            // 580, and the release follows one frame after the last stroke.
            Mouse(640, 360);
            Run("down");
            Tick();
            for (int i = 0; i < strokes; i++) { Mouse(i % 2 == 0 ? 700 : 580, 360); Tick(); }
            Run("up");
            Tick();
        }

        [Fact]
        public void TheWholeTutorialEndsOnTheMapScreen()
        {
            OpenTutorial();
            Assert.True(pc.FallsCreekLevel.activeSelf);
            Assert.Equal(new Vector3(4.562f, 3.877f, 0), pc.transform.position);
            Assert.Equal(tutorialStates.StartTutorial, pc.tutorialState);
            Tick();
            // One frame after the level opens, the duck is already just right of the player's
            // start and moving in.
            Assert.True(Duck.position.x < 4.891f && Duck.position.x > 4.8f);

            // Holding a while the duck arrives does not move the player, whose x stays at 4.562.
            // TickUntil stops at StartTutorial2 or gives up after 300 frames, naming what it
            // waited for.
            Run("key a");
            TickUntil(() => pc.tutorialState == tutorialStates.StartTutorial2, 300, "the duck's arrival");
            Run("release a");
            Assert.InRange(Duck.position.x, 4.226f, 4.246f);
            Assert.Equal(4.562f, pc.transform.position.x, 3);
            Assert.True(pc.referenceToXMarkerOnShore.activeSelf && pc.referenceToPCMovementOverlay.activeSelf);
            Run("sounds");
            Tick(20);
            // Twenty frames into the line, the text shows its first ten characters, and the same
            // holds for the later "Click anyw" check.
            Assert.Equal("Quack. Wel", DuckText);
            Assert.Contains("DuckDialog", Run("sounds"));
            // The duck's portrait is one of sprites 3, 4 or 5.
            Assert.Matches(@"duckIconSprites\[[345]\]", Get("referenceToDuckImage", "sprite"));

            Run("key a");
            TickUntil(() => pc.tutorialState == tutorialStates.StartTutorial3, 100, "the X");
            Run("release a");
            Assert.True(pc.referenceToTapRodOverlay.activeSelf);
            // Holding d for five frames turns the player to direction 2, and 16 more frames bring
            // it within reach of the water. Each space press then moves one step, from step 3 to 4
            // and from 4 to 5.
            Hold("d", 5);
            Assert.Equal(2, pc.facingDirection);
            Tick(16);
            Assert.True(pc.PlayerInRangeOfWater);
            Hold("space", 1);
            Tick();
            Assert.Equal(tutorialStates.StartTutorial4, pc.tutorialState);
            Assert.True(pc.referenceToAimCastOverlay.activeSelf);
            Tick(16);
            Hold("space", 1);
            Tick();
            Assert.Equal(tutorialStates.StartTutorial5, pc.tutorialState);
            Assert.True(pc.referenceToSwipeToCastOverlay.activeSelf);
            SwipeLeftRight(4);
            TickUntil(() => pc.tutorialState == tutorialStates.StartTutorialWalkOntoWater, 20, "the cast");
            // The bait always lands at this fixed spot, so the cast lands the same way on every
            // run.
            Assert.Equal(new Vector3(3.26f, 3.946f, 0), pc.BaitInWaterReference.transform.position);
            Assert.True(pc.referenceToReelInOverlayPC.activeSelf);

            Run("sounds");
            TickUntil(() => pc.tutorialState == tutorialStates.StartTutorial6, 400, "the duck's swim");
            Assert.InRange(Duck.position.x, 2.976f, 2.996f);
            Assert.Contains("Quack", Run("sounds"));
            Assert.True(pc.referenceToSwipeUpOverlay.activeSelf);

            // Space is held until the tutorial fish bites, for up to 6000 frames. While it is
            // hooked, the duck's phrases, the tackle bar and the quit button are hidden, and the
            // phrases come back 20 frames later.
            Run("key space");
            TickUntil(() => pc.tutorialState == tutorialStates.StartTutorial7, 6000, "a tutorial fish on the hook");
            Run("release space");
            Assert.Equal(LiveFish.fishTypes.BrookTrout, pc.FishOnHook.GetComponent<LiveFish>().fishType);
            Assert.True(pc.referenceToTensionZonesPC.activeSelf);
            Assert.False(pc.referenceToTutorial_DuckPhrases.activeSelf || pc.referenceToTackleBar.activeSelf || pc.referenceQuitTutorialButton.activeSelf);
            Tick(20);
            Assert.True(pc.referenceToTutorial_DuckPhrases.activeSelf);
            Assert.Equal("Click anyw", DuckText);

            Mouse(640, 700);
            // The mouse is held while tension is under 50 and released otherwise, every frame
            // until Netting8. The InRange check fails the test on the first frame tension leaves 2
            // to 98.
            TickUntil(() =>
            {
                Run(pc.tension < 50 ? "down" : "up");
                Assert.InRange(pc.tension, 2f, 98f);
                return pc.fishingState == fishingStates.Netting8;
            }, 3000, "the catch");
            // The button is released after the catch so that no held input carries into the
            // netting.
            Run("up");
            Run("sounds");
            TickUntil(() => pc.tutorialState == tutorialStates.StartTutorial9, 5, "the netting");
            Assert.Contains("Quack3", Run("sounds"));
            Assert.Equal(0, pc.textPhrasesState);

            // Each of the last two steps lasts 421 frames. After that the tutorial is marked
            // complete, the map screen is open and one fish is left in the spawner.
            Tick(421);
            Assert.Equal(tutorialStates.StartTutorial10, pc.tutorialState);
            Tick(421);
            Assert.Equal(tutorialStates.Nothing, pc.tutorialState);
            Assert.True(pc.completedTutorial);
            Assert.Equal(guiStates.SelectMapScreen, pc.guiState);
            Assert.Equal(fishingStates.Nothing, pc.fishingState);
            Assert.Equal(1, pc.referenceToFishSpawnerTutorial.transform.childCount);
        }

        /// <summary>
        /// Each row gives a step number, the platform and the one or two overlays that step should
        /// show. The movement overlay and the tension zones differ between desktop and phone.
        /// </summary>
        [Theory]
        [InlineData(51, false, "referenceToXMarkerOnShore", "referenceToPCMovementOverlay")]
        [InlineData(51, true, "referenceToXMarkerOnShore", "referenceToMobileMovementOverlay")]
        [InlineData(52, false, "referenceToTapRodOverlay", null)]
        [InlineData(53, false, "referenceToAimCastOverlay", null)]
        [InlineData(54, false, "referenceToSwipeToCastOverlay", null)]
        [InlineData(55, false, "referenceToSwipeUpOverlay", null)]
        [InlineData(56, false, "referenceToTensionZonesPC", null)]
        [InlineData(56, true, "referenceToTensionZones", null)]
        [InlineData(100, false, "referenceToReelInOverlayPC", null)]
        [InlineData(100, true, "referenceToReelInOverlay", null)]
        public void EachStepShowsOnlyItsOverlays(int state, bool android, string overlay, string second)
        {
            OpenTutorial(android);
            string[] all = { "referenceToTapRodOverlay", "referenceToAimCastOverlay", "referenceToSwipeToCastOverlay", "referenceToSwipeUpOverlay",
                "referenceToPCMovementOverlay", "referenceToMobileMovementOverlay", "referenceToReelInOverlay", "referenceToReelInOverlayPC",
                "referenceToTensionZones", "referenceToTensionZonesPC", "referenceToXMarkerOnShore" };
            // The state passes through 100 and 51 first, so other overlays have been shown before
            // the target step is entered. The loop then requires every overlay that is not listed
            // to be off.
            Run("call Player ChangeTutorialState 100");
            Run("call Player ChangeTutorialState 51");
            Run("call Player ChangeTutorialState " + state);
            foreach (string name in all)
                Assert.Equal(name == overlay || name == second, Find(name).activeSelf);
            // Step 56 also hides the quit button.
            if (state == 56) Assert.False(pc.referenceQuitTutorialButton.activeSelf);
        }

        [Fact]
        public void MenuStatesAboveFiveHundredAreNotRememberedAsSteps()
        {
            OpenTutorial();
            // Step 53 is StartTutorial4. Entering menu state 500 does not overwrite it as the last
            // step, so ChangeToLastTutorialState returns to 53.
            Run("call Player ChangeTutorialState 53");
            Run("call Player ChangeTutorialState 500");
            Assert.Equal(tutorialStates.SkipTutorialScreen, pc.tutorialState);
            Run("call Player ChangeToLastTutorialState");
            Assert.Equal(tutorialStates.StartTutorial4, pc.tutorialState);
        }

        [Fact]
        public void QuittingTheTutorialDeletesItsFishFromIndexOneUp()
        {
            OpenTutorial();
            Tick();
            // Seven tutorial fish exist after one frame. Quitting keeps child 0, the same object,
            // and removes the rest, which is counted after one more frame.
            Assert.Equal(7, pc.referenceToFishSpawnerTutorial.transform.childCount);
            Transform first = pc.referenceToFishSpawnerTutorial.transform.GetChild(0);
            Run("call Player QuitTutorialDeleteFish");
            Tick();
            Assert.Equal(1, pc.referenceToFishSpawnerTutorial.transform.childCount);
            Assert.Equal(first, pc.referenceToFishSpawnerTutorial.transform.GetChild(0));
        }

        [Fact]
        public void TheRodOnlyWorksFacingTheWaterAtItsStep()
        {
            OpenTutorial();
            // The rod works only at StartTutorial3 while facing direction 2. Step 2 facing 2 and
            // step 3 facing 0 both leave fishing at Nothing, and the allowed case starts
            // WaitingToCast1 without showing the cancel-aiming button.
            pc.tutorialState = tutorialStates.StartTutorial2;
            pc.transform.position = new Vector3(4.12f, 3.9f, 0);
            Tick(3);
            pc.facingDirection = 2;
            Run("call Player ClickOnFishingRodButton");
            Assert.Equal(fishingStates.Nothing, pc.fishingState);
            pc.tutorialState = tutorialStates.StartTutorial3;
            pc.facingDirection = 0;
            Run("call Player ClickOnFishingRodButton");
            Assert.Equal(fishingStates.Nothing, pc.fishingState);
            pc.facingDirection = 2;
            Run("call Player ClickOnFishingRodButton");
            Assert.Equal(fishingStates.WaitingToCast1, pc.fishingState);
            Assert.False(pc.referenceCancelAiming.activeSelf);
        }
    }
}
