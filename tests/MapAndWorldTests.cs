/*
 * Integration tests for level travel and exp locks, cave warps, walking by keys and touch stick,
 * wading, weather, the mayfly hatch, floating phrases, info popups, cave gold, the Alpine Lake
 * cold timer, and tree click codes. Each test starts a fresh game, places the player through
 * EnterLevel or by writing pc.transform.position, then drives time with Tick and input with Hold,
 * Run and Mouse. Clock-driven checks set a counter one tick short of its limit so a single Tick
 * crosses it. Results are read from player fields, sprites and texts, the sound log and the JSON
 * save file.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 4, 5, 12, 13 and 14: map and travel, walking, weather and mayfly, phrases, tree code.</summary>
    public class MapAndWorldTests : GameTest
    {
        /// <summary>
        /// Reads the text now shown by the floating phrase above the player. An empty string means
        /// no phrase is shown.
        /// </summary>
        string Phrase => pc.TextPhrasesReference.GetComponent<TextMeshPro>().text;

        [Fact]
        public void FirstMapVisitOpensTheTutorialThenTheMapScreenAndAMap()
        {
            // With 0 exp, the first map request runs the duck tutorial in Falls Creek and marks
            // the tutorial completed instead of showing the map.
            Start();
            Tick(10);
            Run("call Player ChangeGUIState 20");
            Assert.True(pc.completedTutorial);
            Assert.True(pc.FallsCreekLevel.activeSelf);
            Assert.True(pc.referenceToDuckTutorialGameObject.activeSelf);
            Assert.Equal(PlayerController.tutorialStates.StartTutorial, pc.tutorialState);

            pc.exp = 12;
            // With 12 exp, the maps that unlock at 0, 3, 6 and 10 exp are open, giving 4. Those at
            // 15, 20 and 30 are locked, giving 3. Opening the map screen also writes the save
            // file.
            Run("call Player ChangeGUIState 20");
            Assert.False(pc.FallsCreekLevel.activeSelf);
            Assert.True(pc.SelectMapReference.activeSelf);
            Assert.True(pc.referenceToMapPopups[5].activeSelf);
            Assert.Equal("4", Get("mapPopupsReferenceTotalMapsUnlocked", "text"));
            Assert.Equal("3", Get("mapPopupsReferenceTotalMapsLocked", "text"));
            Assert.Equal("12", Get("referenceToMapSelectionScreen_FishingLicensePopup/Exp", "text"));
            Assert.Equal("listOfMapSelectionPolaroidPopups[0]", Get("referenceToMapPopups[0]", "sprite"));
            Assert.True(File.Exists(Path.Combine(dataPath, "GlobalGameInformation_0.json")));

            // A switch sent right after opening the map screen is not taken. After ten ticks the
            // same call loads Pine Creek at (2.8, 0.25), switches to Pine Creek's water colliders
            // and plays ambient clip 4.
            Run("call Player SwitchToLevel \"Pine Creek\"");
            Assert.False(pc.PineCreekLevel.activeSelf);
            Tick(10);
            Run("sounds");
            Run("call Player SwitchToLevel \"Pine Creek\"");
            Assert.True(pc.PineCreekLevel.activeSelf);
            Assert.Equal(new Vector3(2.8f, 0.25f, 0), pc.transform.position);
            Assert.Equal(PlayerController.guiStates.Playing, pc.guiState);
            Assert.Equal(pc.PineCreekWaterCollidersReference, pc.ActiveWaterCollidersReference);
            Assert.Contains("ambientClips[4]", Run("sounds"));
        }

        /// <summary>
        /// Each case is a level, the exp that unlocks it, and the currentLevelNumber it gets once
        /// entered.
        /// </summary>
        [Theory]
        [InlineData("Forest Pond", 0, 5)]
        [InlineData("Pine Creek", 3, 4)]
        [InlineData("Beaver Pond", 6, 0)]
        [InlineData("Falls Creek", 10, 3)]
        [InlineData("Rocky Canyon", 15, 6)]
        [InlineData("Redrock Canyon", 20, 2)]
        [InlineData("Alpine Lake", 30, 1)]
        public void EachMapUnlocksAtItsExp(string level, int exp, int number)
        {
            Start();
            EnterLevel(level, exp);
            Assert.Equal(number, pc.currentLevelNumber);
            // Forest Pond needs 0 exp, so it has no below-threshold case to try.
            if (exp == 0) return;
            Run("call Player ChangeGUIState 20");
            Tick(10);
            // One exp short, the switch plays the "Errored" sound, leaves currentLevelNumber at 0
            // and leaves every level object inactive.
            pc.exp = exp - 1;
            Run("sounds");
            Run("call Player SwitchToLevel \"" + level + "\"");
            Assert.Contains("Errored", Run("sounds"));
            Assert.Equal(0, pc.currentLevelNumber);
            Assert.DoesNotContain(new[] { pc.BeaverPondLevel, pc.AlpineLakeLevel, pc.RedrockCanyonLevel, pc.FallsCreekLevel, pc.PineCreekLevel, pc.ForestPondLevel, pc.RockyCanyonLevel }, l => l.activeSelf);
        }

        [Fact]
        public void WarpsTakeThePlayerIntoCavesOnlyWithTheFlashlight()
        {
            Start();
            EnterLevel("Rocky Canyon");
            // This Rocky Canyon spot leads into the cave when walking up. Without the flashlight
            // the player stays on level 6.
            pc.transform.position = new Vector3(2.18f, 3.2f, 0);
            Hold("w", 20);
            Assert.Equal(6, pc.currentLevelNumber);

            pc.owned_Flashlight = true;
            pc.transform.position = new Vector3(2.18f, 3.2f, 0);
            Hold("w", 20);
            // With the flashlight the player warps into the cave, level 16. The flashlight overlay
            // and the 5 gold object show, and all three weather effects are off.
            Assert.Equal(16, pc.currentLevelNumber);
            Assert.True(pc.ReferenceToFlashLightOverlay.activeSelf);
            Assert.True(pc.referenceTo5GoldInRockyCanyonCave.activeSelf);
            Assert.False(pc.sunnyEffectReference.activeSelf || pc.cloudEffectReference.activeSelf || pc.rainEffectReference.activeSelf);

            // Walking further in collects the 5 gold, hides it and sets phrase 250. Walking back
            // down returns to level 6 near the same x.
            Hold("w", 45);
            Assert.Equal(5, pc.gold);
            Assert.False(pc.referenceTo5GoldInRockyCanyonCave.activeSelf);
            Assert.Equal(250, pc.textPhrasesState);
            Hold("s", 80);
            Assert.Equal(6, pc.currentLevelNumber);
            Assert.Equal(2.18f, pc.transform.position.x, 2);

            Tick(10);
            // Re-entering the cave does not show the gold again, and walking over its spot leaves
            // gold at 5, so the pickup happens once.
            pc.transform.position = new Vector3(2.18f, 3.2f, 0);
            Hold("w", 20);
            Assert.Equal(16, pc.currentLevelNumber);
            Assert.False(pc.referenceTo5GoldInRockyCanyonCave.activeSelf);
            Hold("w", 45);
            Assert.Equal(5, pc.gold);
        }

        [Fact]
        public void BigfootMayAppearAtPineCreekOneAtATime()
        {
            Start();
            EnterLevel("Pine Creek");
            GameObject first = null;
            // Bigfoot spawns by chance, so the test re-enters Pine Creek up to 300 times with
            // spawning allowed until one appears.
            for (int i = 0; i < 300 && first == null; i++)
            {
                pc.bigFootCanSpawn = true;
                Tick(10);
                Run("call Player SwitchToLevel \"Pine Creek\"");
                Tick();
                first = pc.referenceToBigFootInScene;
            }
            Assert.NotNull(first);
            Assert.Equal("NPCs In Scene", first.transform.parent.gameObject.name);
            // Spawning clears bigFootCanSpawn. The next entry then removes the old Bigfoot and
            // spawns none.
            Assert.False(pc.bigFootCanSpawn);
            Tick(10);
            Run("call Player SwitchToLevel \"Pine Creek\"");
            Tick();
            // Uses Unity's overloaded equality, where a destroyed object compares equal to null,
            // to check that the old Bigfoot was destroyed.
            Assert.True(first == null);
            Assert.True(pc.referenceToBigFootInScene == null);
        }

        [Fact]
        public void HeldKeysWalkThePlayerWithSteps()
        {
            Start();
            EnterLevel("Forest Pond");
            Run("sounds");
            Vector3 start = pc.transform.position;
            Run("key a");
            Tick(10);
            // Ten ticks of holding "a" move the player 10 × 45 × 0.02 × 0.02 = 0.18 units left.
            // Facing direction 2 is left, and the grass step sound plays.
            Assert.Equal(start.x - 10 * 45 * 0.02f * 0.02f, pc.transform.position.x, 3);
            Assert.Equal(2, pc.facingDirection);
            Assert.True(pc.referenceAudioScript.walkingOnGrassSource.isPlaying);
            Run("release a");
            Tick();
            // After release, one tick brings the player to a stop. The position then holds and the
            // step sound ends.
            Vector3 stopped = pc.transform.position;
            Tick(5);
            Assert.Equal(stopped, pc.transform.position);
            Assert.False(pc.referenceAudioScript.walkingOnGrassSource.isPlaying);
            // The remaining facing codes are 0 for up (w), 1 for down (s) and 3 for right.
            Hold("w", 5);
            Assert.Equal(0, pc.facingDirection);
            Hold("s", 5);
            Assert.Equal(1, pc.facingDirection);
            Hold("rightarrow", 5);
            Assert.Equal(3, pc.facingDirection);
            // The camera follows the player's x but never past sceneEndX. Moving the player to x
            // 0.3 below shows it also stops at sceneStartX.
            Assert.Equal(Math.Min(pc.transform.position.x, pc.sceneEndX), Camera.main.transform.position.x, 3);

            // Walking up and left reaches the water's edge, setting PlayerInRangeOfWater. Walking
            // back down clears it.
            Hold("w", 40);
            Hold("a", 10);
            Assert.True(pc.PlayerInRangeOfWater);
            Hold("s", 40);
            Assert.False(pc.PlayerInRangeOfWater);

            pc.transform.position = new Vector3(0.3f, 0.3f, 0);
            Tick(2);
            Assert.Equal(pc.sceneStartX, Camera.main.transform.position.x, 3);
        }

        [Fact]
        public void SnowStepsAtTheAlpineLake()
        {
            Start();
            EnterLevel("Alpine Lake");
            Hold("a", 5);
            Assert.True(pc.referenceAudioScript.walkingOnSnowSource.isPlaying);
            Assert.False(pc.referenceAudioScript.walkingOnGrassSource.isPlaying);
        }

        [Fact]
        public void ThePhoneStickWalksThePlayer()
        {
            // On the phone build, dragging from screen point (640, 360) to (600, 400) points left
            // and up, since screen y grows upward. The player moves more than 0.05 each way, and
            // the stick x returns to 0 two ticks after release.
            Start(android: true);
            EnterLevel("Forest Pond");
            Vector3 start = pc.transform.position;
            Mouse(640, 360);
            Run("down");
            Tick(2);
            Mouse(600, 400);
            Tick(10);
            Run("up");
            Assert.True(pc.transform.position.x < start.x - 0.05f);
            Assert.True(pc.transform.position.y > start.y + 0.05f);
            Tick(2);
            Assert.Equal(0f, pc.joyStickX);
        }

        [Fact]
        public void ShallowWaterBlocksUntilBootsLetThePlayerWade()
        {
            Start();
            EnterLevel("Pine Creek");
            // Without boots, shallow water at Pine Creek stops the player short of x 1.5 and shows
            // phrase 20.
            Hold("a", 100);
            Assert.True(pc.transform.position.x > 1.5f);
            Assert.Equal(20, pc.textPhrasesState);
            Assert.False(pc.isWalkingOnWater);

            // 8 gold covers the wading boots, item 4. Buying them removes the shallow water
            // blocker at once.
            pc.gold = 8;
            Run("call Player ChangeGUIState 40");
            Run("call Player HighlightShopItem 4");
            Run("call Player BuyItemFromShop");
            Assert.True(pc.owned_WadingBoots);
            Assert.False(Find("Pine Creek/Shallow Water").activeSelf);
            Run("call Player ChangeGUIState 100");
            Run("sounds");
            // With boots the player walks into the water past x 1.3, isWalkingOnWater is set, and
            // the water step sound replaces the grass one.
            Hold("a", 40);
            Assert.True(pc.transform.position.x < 1.3f);
            Assert.True(pc.isWalkingOnWater);
            Run("key a");
            Tick(3);
            Assert.True(pc.referenceAudioScript.walkingOnWaterSource.isPlaying);
            Assert.False(pc.referenceAudioScript.walkingOnGrassSource.isPlaying);
        }

        [Fact]
        public void WeatherChangesOnItsClockAndShowsItsEffect()
        {
            Start();
            EnterLevel("Forest Pond");
            pc.weatherState = 0;
            pc.bigFootCanSpawn = false;
            // One tick short of 15 × 3600, a single Tick changes the weather to another state,
            // resets the clock and re-enables the Bigfoot spawn.
            pc.clockCounterSinceWeatherChange = 15 * 3600 - 1;
            Tick();
            Assert.NotEqual(0, pc.weatherState);
            Assert.Equal(0, pc.clockCounterSinceWeatherChange);
            Assert.True(pc.bigFootCanSpawn);
            Assert.Equal("weatherSpriteIcons[" + pc.weatherState + "]", Get("WeatherIconReference", "sprite"));

            // SetWeather names the weather from weatherState and isDownPour. On level 1, Alpine
            // Lake, state 2 reads Snowing, or Blizzard in a downpour. Elsewhere state 2 in a
            // downpour reads Downpour.
            pc.weatherState = 0;
            Run("call Player SetWeather");
            Assert.Equal("Weather Sunny", Get("WeatherTextReference", "text"));
            Assert.True(pc.sunnyEffectReference.activeSelf);
            Assert.Equal("sunnyEffectSprites[5]", Get("sunnyEffectReference", "sprite"));
            pc.weatherState = 2;
            pc.isDownPour = true;
            Run("call Player SetWeather");
            Assert.Equal("Weather Downpour", Get("WeatherTextReference", "text"));
            Assert.True(pc.downpourEffectReference.activeSelf);
            Assert.False(pc.sunnyEffectReference.activeSelf);
            pc.currentLevelNumber = 1;
            Run("call Player SetWeather");
            Assert.Equal("Weather Blizzard", Get("WeatherTextReference", "text"));
            pc.isDownPour = false;
            Run("call Player SetWeather");
            Assert.Equal("Weather Snowing", Get("WeatherTextReference", "text"));
            Assert.True(pc.snowEffectReference.activeSelf);
        }

        [Fact]
        public void WeatherMovesOnlyToAnotherStateWithItsSurfacingOdds()
        {
            Start();
            int downpours = 0, rains = 0;
            // Over 600 random changes the new state always differs from the old one, and a
            // downpour only ever occurs in state 2.
            for (int i = 0; i < 600; i++)
            {
                int before = pc.weatherState;
                pc.RandomlyChangeWeatherState();
                Assert.NotEqual(before, pc.weatherState);
                Assert.False(pc.isDownPour && pc.weatherState != 2);
                // Expected surfacing odds: 50 in state 0, 40 in state 1, 60 in plain rain, and 20
                // in a downpour.
                int odds = pc.weatherState == 0 ? 50 : pc.weatherState == 1 ? 40 : pc.isDownPour ? 20 : 60;
                Assert.Equal(odds, pc.oddsOfFishSurfacing);
                if (pc.weatherState == 2) { rains++; if (pc.isDownPour) downpours++; }
            }
            // Downpours must make up between a twelfth and a third of the rainy draws. For
            // example, 120 rains allows 10 to 40 downpours.
            Assert.InRange(downpours, rains / 12, rains / 3);
        }

        [Fact]
        public void MayflyHatchTogglesWithItsIconAndTheIconsSpeak()
        {
            Start();
            EnterLevel("Forest Pond");
            pc.mayflyIsActive = false;
            // One tick short of the limit of 3600 × lengthOfMayFlyInMinutes, a Tick starts the
            // hatch, shows icon 1, draws a new length of 4 to 5 and resets the clock.
            pc.clockCounterSinceMayflyActivated = 3600 * pc.lengthOfMayFlyInMinutes - 1;
            Tick();
            Assert.True(pc.mayflyIsActive);
            Assert.Equal("mayflySpriteIcons[1]", Get("mayFlyIconReference", "sprite"));
            Assert.InRange(pc.lengthOfMayFlyInMinutes, 4, 5);
            Assert.Equal(0, pc.clockCounterSinceMayflyActivated);
            Run("call Player ClickedOnMayFlyIcon");
            Assert.Equal(220, pc.textPhrasesState);
            // At the limit the hatch ends and the next length is drawn from 15 to 20. Clicking the
            // icon now says there is no hatch.
            pc.clockCounterSinceMayflyActivated = 3600 * pc.lengthOfMayFlyInMinutes;
            Tick();
            Assert.False(pc.mayflyIsActive);
            Assert.InRange(pc.lengthOfMayFlyInMinutes, 15, 20);
            Run("call Player ClickedOnMayFlyIcon");
            Assert.Equal("No Bug Hatch right now..", Phrase);

            // Clicking the weather icon speaks the current weather. State 2 without a downpour on
            // level 1 says it is snowing.
            pc.weatherState = 1;
            Run("call Player ClickedOnWeatherIcon");
            Assert.Equal("It's Cloudy.", Phrase);
            pc.weatherState = 2;
            pc.isDownPour = false;
            pc.currentLevelNumber = 1;
            Run("call Player ClickedOnWeatherIcon");
            Assert.Equal("It's Snowing.", Phrase);
        }

        [Fact]
        public void PhrasesShowAboveThePlayerAndClear()
        {
            Start();
            EnterLevel("Forest Pond");
            Run("call Player SetTextPhrasesState 50");
            Assert.Equal(50, pc.textPhrasesState);
            // After one tick the phrase sits at the player's height. Its x is held so the text
            // fits: a 24 character phrase gives x at most 6.4 - 0.65 = 5.75.
            Tick();
            Vector3 text = pc.TextPhrasesReference.transform.position;
            Assert.True(text.x <= 6.4f - 0.65f * Phrase.Length / 24f + 0.001f);
            Assert.Equal(pc.transform.position.y, text.y, 3);
            // The phrase is still shown after 80 ticks in all and clears on the 81st, which also
            // resets textPhrasesState to 0.
            Tick(79);
            Assert.NotEqual("", Phrase);
            Tick();
            Assert.Equal("", Phrase);
            Assert.Equal(0, pc.textPhrasesState);

            // During the StartTutorial2 step, phrase 240 shows no text.
            pc.tutorialState = PlayerController.tutorialStates.StartTutorial2;
            Run("call Player SetTextPhrasesState 240");
            Assert.Equal("", Phrase);
        }

        /// <summary>
        /// Each case gives the popup type, the gear owned, and whether walking onto the popup sets
        /// textPhrasesState to its type. Type 20 is silenced by boots, type 200 only by boots with
        /// the flashlight, and type 300 speaks regardless of gear.
        /// </summary>
        [Theory]
        [InlineData(20, false, false, true)]
        [InlineData(20, true, false, false)]
        [InlineData(200, false, false, true)]
        [InlineData(200, true, true, false)]
        [InlineData(300, true, true, true)]
        public void InfoPopupsSpeakByTypeAndGear(int type, bool boots, bool flashlight, bool speaks)
        {
            Start();
            EnterLevel("Forest Pond");
            Tick();
            pc.owned_WadingBoots = boots;
            pc.owned_Flashlight = flashlight;
            var popup = Find("Forest Pond/Easter Egg Popup").GetComponent<InfoPopup>();
            popup.type = type;
            pc.transform.position = popup.transform.position;
            Tick(2);
            Assert.Equal(speaks ? type : 0, pc.textPhrasesState);
        }

        [Fact]
        public void CaveGoldIsPickedUpOnceAndSaved()
        {
            Start();
            pc.owned_Flashlight = true;
            // With the flashlight and the winter coat, "Enter Alpine Cave" loads level 11.
            EnterLevel("Alpine Lake");
            pc.owned_WinterCoat = true;
            Run("call Player SwitchToLevel \"Enter Alpine Cave\"");
            Tick();
            Assert.Equal(11, pc.currentLevelNumber);
            // Standing on the gold adds 2, hides it and saves the pickup flag right away.
            pc.transform.position = pc.referenceTo2GoldInAlpineLakeCave3.transform.position;
            Tick(2);
            Assert.Equal(2, pc.gold);
            Assert.False(pc.referenceTo2GoldInAlpineLakeCave3.activeSelf);
            Assert.Contains("\"pickedUp2GoldInAlpineLakeCave3\":true", File.ReadAllText(Path.Combine(dataPath, "GlobalGameInformation_0.json")));
            // Reactivating the collected gold and stepping away then back adds nothing, because
            // the saved pickup flag blocks a second pickup.
            pc.referenceTo2GoldInAlpineLakeCave3.SetActive(true);
            pc.transform.position = new Vector3(2.9f, 2f, 0);
            Tick(2);
            pc.transform.position = pc.referenceTo2GoldInAlpineLakeCave3.transform.position;
            Tick(2);
            Assert.Equal(2, pc.gold);
            // A second cave's gold brings the total to 4, and that is saved too.
            pc.transform.position = pc.referenceTo2GoldInAlpineLakeCave2.transform.position;
            Tick(2);
            string save = File.ReadAllText(Path.Combine(dataPath, "GlobalGameInformation_0.json"));
            Assert.Contains("\"gold\":4", save);
            Assert.Contains("\"pickedUp2GoldInAlpineLakeCave2\":true", save);
        }

        [Fact]
        public void WithoutACoatTheAlpineLakeSendsThePlayerBack()
        {
            Start();
            EnterLevel("Alpine Lake");
            // Entering Alpine Lake without a coat shows phrase 1800. The cold counter then raises
            // warnings.
            Assert.Equal(1800, pc.textPhrasesState);
            // Crossing 3 × 3600 shows phrase 1803. Crossing 4 × 3600 + 1800 shows phrase 1802.
            // Crossing 5 × 3600 sends the player back to the map screen.
            pc.timeInAlpineWithoutACoatCounter = 3 * 3600 - 1;
            Tick();
            Assert.Equal(1803, pc.textPhrasesState);
            pc.timeInAlpineWithoutACoatCounter = 4 * 3600 + 1799;
            Tick();
            Assert.Equal(1802, pc.textPhrasesState);
            pc.timeInAlpineWithoutACoatCounter = 5 * 3600 - 1;
            Tick();
            Assert.Equal(PlayerController.guiStates.SelectMapScreen, pc.guiState);

            EnterLevel("Alpine Lake");
            // In a downpour, one tick crosses 3 × 3600 from three short, so the cold counter gains
            // more than one per tick and the frosty warning comes sooner.
            pc.isDownPour = true;
            pc.timeInAlpineWithoutACoatCounter = 3 * 3600 - 3;
            Tick();
            Assert.Equal(1803, pc.textPhrasesState);
            Assert.Equal("I'm feeling frosty..", Phrase);
        }

        [Fact]
        public void TreeClicksGiveTheirRewards()
        {
            Start();
            EnterLevel("Forest Pond", 0);
            // The tree code is a sequence: three weather icon clicks in state 2, three mayfly icon
            // clicks, then ten tree clicks. It grants 100 gold and 50 exp and saves the gold.
            pc.weatherState = 2;
            for (int i = 0; i < 3; i++) Run("call Player ClickedOnWeatherIcon");
            for (int i = 0; i < 3; i++) Run("call Player ClickedOnMayFlyIcon");
            for (int i = 0; i < 10; i++) Run("click \"Forest Pond/Tree\"");
            Assert.Equal(100, pc.gold);
            Assert.Equal(50, pc.exp);
            Assert.Equal("Tree Code Unlocked.", Phrase);
            Assert.Contains("\"gold\":100", File.ReadAllText(Path.Combine(dataPath, "GlobalGameInformation_0.json")));

            // Setting the tree click counter just below 100, 1000 and 10000 and clicking once more
            // spawns 10 squirrels, then 15 elk, then 15 Bigfoot, all already spooked, under NPCs
            // In Scene.
            pc.numberTimesClick3 = 99;
            Run("click \"Forest Pond/Tree\"");
            Tick();
            GameObject npcs = Find("Forest Pond/NPCs In Scene");
            Assert.Equal(10, npcs.transform.Cast<Transform>().Count(t => t.gameObject.name == "Squirrel(Clone)"));
            pc.numberTimesClick3 = 999;
            Run("click \"Forest Pond/Tree\"");
            Assert.Equal(15, npcs.transform.Cast<Transform>().Count(t => t.gameObject.name == "Elk(Clone)"));
            pc.numberTimesClick3 = 9999;
            Run("click \"Forest Pond/Tree\"");
            var bigfoots = npcs.transform.Cast<Transform>().Where(t => t.gameObject.name == "Bigfoot(Clone)").ToList();
            Assert.Equal(15, bigfoots.Count);
            Assert.All(bigfoots, b => Assert.True(b.GetComponent<LandNPCAI>().bigFootHasBeenSpooked));
        }

        [Fact]
        public void TheDeletingTreeCodeResetsProgress()
        {
            Start();
            EnterLevel("Forest Pond", 40);
            pc.gold = 30;
            pc.DoSaveGlobalGameInformation();
            // Three weather icon clicks in state 1, seven mayfly clicks and 13 tree clicks form
            // the deleting code. It zeroes gold and exp and removes the save file written just
            // before.
            pc.weatherState = 1;
            for (int i = 0; i < 3; i++) Run("call Player ClickedOnWeatherIcon");
            for (int i = 0; i < 7; i++) Run("call Player ClickedOnMayFlyIcon");
            for (int i = 0; i < 13; i++) Run("click \"Forest Pond/Tree\"");
            Assert.Equal(0, pc.gold);
            Assert.Equal(0, pc.exp);
            Assert.Equal("Tree Code: Deleted Save Data!", Phrase);
            Assert.False(File.Exists(Path.Combine(dataPath, "GlobalGameInformation_0.json")));
        }
    }
}
