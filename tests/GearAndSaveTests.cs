/*
 * Integration tests for the tackle box, the shop, the trophy room and the save file. Each test
 * calls Start, then reaches a screen by entering a level, by writing a seed JSON save at SavePath
 * before Start, or by sending console commands through Run. It then checks player fields, sprite
 * and text values read through Get, sounds drained with Run("sounds"), and the JSON that is
 * written back. Since Start reads the save file, writing SavePath must come before Start, and a
 * second Start reloads whatever the first session saved.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 8-11: the tackle box, the shop, the trophy room, and the save file.</summary>
    public class GearAndSaveTests : GameTest
    {
        /// <summary>
        /// Only the save slot named with suffix 0 is read and written by these tests.
        /// </summary>
        string SavePath => Path.Combine(dataPath, "GlobalGameInformation_0.json");
        string Save => File.ReadAllText(SavePath);
        /// <summary>
        /// Polaroids are the children of the trophy room in display order, so an index here is the
        /// polaroid slot the tests check.
        /// </summary>
        Transform Polaroid(int i) => pc.TrophyRoomReference.transform.GetChild(i);
        /// <summary>
        /// Child 3 of a polaroid holds its caption. Child 2 is hidden for locked entries.
        /// </summary>
        string Label(Transform polaroid) => polaroid.GetChild(3).GetComponent<TextMeshProUGUI>().text;

        [Fact]
        public void TheTackleBoxOpensShowsTheOwnedFliesAndEquips()
        {
            // Entering a level with exp 1234 lets the exp display be checked. The text shows "Exp
            // 999" while pc.exp reads 999, so the shown amount is at most 999.
            Start();
            EnterLevel("Forest Pond", 1234);
            pc.owned_WetFly = true;
            // A phrase is set before opening the box so the test can check that opening clears
            // textPhrasesState back to 0.
            Run("call Player SetTextPhrasesState 240");
            Hold("d", 2);
            Tick(16);
            // Drains the sound log so the later check sees only the click made when the box opens.
            Run("sounds");
            Hold("escape", 1);
            Assert.Equal(PlayerController.guiStates.TackleBoxScreen, pc.guiState);
            // Holding "d" set the player moving. Opening the box must zero the rigidbody velocity.
            Assert.Equal(Vector2.zero, pc.rb.velocity);
            Assert.Equal(0, pc.textPhrasesState);
            Assert.Contains("Click Interface", Run("sounds"));
            Assert.Equal("BaitSpritesForTensionMeter[0]", Get("tensionBarReference/Bait Icon", "sprite"));
            Assert.Equal("tackleBoxSprites[6]", Get("TackleBoxReference", "sprite"));
            Assert.False(pc.selectedBoxTackleReference.activeSelf);
            // Only the wet fly is owned, so compartments 0 and 1 are active and compartment 2 is
            // not.
            Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => pc.TackleBoxReference.transform.GetChild(i).gameObject.activeSelf));
            Assert.Equal("Exp 999", Get("referenceToInventoryGoldText", "text"));
            Assert.Equal(999, pc.exp);
            // Right after opening, the box shows sprite 6 with no selection frame. After 23 more
            // ticks it settles on sprite 2 with the frame shown.
            Tick(23);
            Assert.Equal("tackleBoxSprites[2]", Get("TackleBoxReference", "sprite"));
            Assert.True(pc.selectedBoxTackleReference.activeSelf);

            // With gold 5000 the gold display also reads 999. A second toggle returns to exp, so
            // the switch alternates between the two.
            pc.gold = 5000;
            Run("call Player SwitchToDisplayExpOrGold");
            Assert.Equal("Gold 999", Get("referenceToInventoryGoldText", "text"));
            Run("call Player SwitchToDisplayExpOrGold");
            Assert.Equal("Exp 999", Get("referenceToInventoryGoldText", "text"));

            // Equipping slot 1 moves the selection frame onto compartment 1, changes the bait
            // icon, and saves at once. The save JSON holds tackleSelected 1 without any explicit
            // save call.
            Run("call Player EquipTackle 1");
            Assert.Equal(pc.TackleBoxReference.transform.GetChild(1).position, pc.selectedBoxTackleReference.transform.position);
            Assert.Equal("BaitSpritesForTensionMeter[1]", Get("tensionBarReference/Bait Icon", "sprite"));
            Assert.Contains("\"tackleSelected\":1", Save);
            Tick(16);
            Hold("escape", 1);
            Assert.Equal(PlayerController.guiStates.Playing, pc.guiState);
        }

        /// <summary>
        /// The compartment sprite index is type + 4, where type counts the owned flies as bits: wet
        /// adds 2 and streamer adds 1. For example, streamer alone gives type 1 and
        /// tackleBoxSprites[5]. The first compartment is always shown.
        /// </summary>
        [Theory]
        [InlineData(false, false, 0, true, false, false)]
        [InlineData(false, true, 1, true, false, true)]
        [InlineData(true, false, 2, true, true, false)]
        [InlineData(true, true, 3, true, true, true)]
        public void CompartmentsFollowTheOwnedFlies(bool wet, bool streamer, int type, bool first, bool second, bool third)
        {
            Start();
            pc.owned_WetFly = wet;
            pc.owned_Streamer = streamer;
            Run("call Player ChangeGUIState 30");
            Assert.Equal("tackleBoxSprites[" + (type + 4) + "]", Get("TackleBoxReference", "sprite"));
            Assert.Equal(new[] { first, second, third }, Enumerable.Range(0, 3).Select(i => pc.TackleBoxReference.transform.GetChild(i).gameObject.activeSelf));
        }

        [Fact]
        public void TheShopSellsWhatGoldCoversOnce()
        {
            // Gold 12 covers the flashlight, which costs 3, but not the medium rod, which costs
            // 10. The test checks that a purchase happens once and that an unaffordable one
            // changes nothing.
            Start();
            pc.gold = 12;
            Run("call Player ChangeGUIState 40");
            Assert.Equal("My Gold 12", Get("ShopTotalGoldGUIText", "text"));
            // Highlighting item 7 moves the highlight box onto the flashlight and shows its cost
            // and the buy button.
            Run("call Player HighlightShopItem 7");
            Assert.Equal(pc.Shop_Flashlight_Reference.transform.position, pc.ShopHighlightBox_Reference.transform.position);
            Assert.Equal("Cost 3", Get("referenceToCostTextInShop", "text"));
            Assert.True(pc.BuyFromShopButton_Reference.activeSelf);
            Run("sounds");
            // The purchase takes 12 - 3 = 9 gold, marks the item owned, hides the buy button,
            // blanks the item's own cost label, plays "Buy Item" and saves owned_Flashlight.
            Run("call Player BuyItemFromShop");
            Assert.True(pc.owned_Flashlight);
            Assert.Equal(9, pc.gold);
            Assert.Equal("Owned", Get("referenceToCostTextInShop", "text"));
            Assert.False(pc.BuyFromShopButton_Reference.activeSelf);
            Assert.Equal("", Get("Flashlight_Cost_Text_Reference", "text"));
            Assert.Equal("My Gold 9", Get("ShopTotalGoldGUIText", "text"));
            Assert.Contains("Buy Item", Run("sounds"));
            Assert.Contains("\"owned_Flashlight\":true", Save);

            // Buying the already owned flashlight again leaves gold at 9.
            Run("call Player BuyItemFromShop");
            Assert.Equal(9, pc.gold);
            Run("call Player HighlightShopItem 6");
            Assert.Equal("Cost 10", Get("referenceToCostTextInShop", "text"));
            // The rod costs 10 against 9 gold, so nothing is bought, no sound plays (the log is
            // empty), and the rod's cost label still reads "10".
            Run("call Player BuyItemFromShop");
            Assert.False(pc.owned_FlyRodMedium);
            Assert.Equal(9, pc.gold);
            Assert.Equal("sounds: ", Run("sounds"));
            Assert.Equal("10", Get("FlyRodMedium_Cost_Text_Reference", "text"));
            // Item 1 is owned from the start, so its cost text reads "Owned" without any purchase.
            Run("call Player HighlightShopItem 1");
            Assert.Equal("Owned", Get("referenceToCostTextInShop", "text"));
        }

        [Fact]
        public void TheTrophyRoomShowsRecordsAndTitles()
        {
            // The seed save gives a rainbow trout record of 3 lb 4 oz, 50 fish caught and one
            // Bigfoot sighting. Every field it leaves out keeps its default.
            File.WriteAllText(SavePath, "{\"RainbowTrout_BiggestRecordedFishLb\":3,\"RainbowTrout_BiggestRecordedFishOz\":4," +
                "\"RainbowTrout_BiggestRecordedLocationCaught\":5,\"RainbowTrout_BiggestRecordedQuadrantCaught\":2,\"RainbowTroutSize\":5," +
                "\"achievements_TotalNumberOfFishCaught\":50,\"achievements_SpottedBigfoot\":1}");
            Start();
            // Clicking a polaroid before the trophy room is open must not open the big polaroid,
            // which the next assertions confirm.
            Run("call Player clickedOnPolaroid 0");
            Run("call Player ChangeGUIState 50");
            Assert.False(pc.referenceToBigPolaroid.activeSelf);
            Assert.True(pc.TrophyRoomReference.activeSelf);
            // Location 5 and quadrant 2 in the record pick background sprite 42 for the trout
            // photo.
            Assert.Equal("PolaroidBGSprites[42]", Get("Polaroid 0/Scene", "sprite"));
            Assert.Equal("mediumFishGUISpritesArray[0]", Get("Polaroid 0/Fish", "sprite"));
            Assert.Equal("Rainbow Trout\n3 lbs 4 oz", Label(Polaroid(0)));
            // Polaroid 1 has no record, so it reads "???" and its child 2 is hidden.
            Assert.Equal("???", Label(Polaroid(1)));
            Assert.False(Polaroid(1).GetChild(2).gameObject.activeSelf);
            // Polaroid 8 holds the catch-count title. Polaroid 9 stays "???" because one species
            // is far short of all nine. Polaroid 11 shows the sighting.
            Assert.Equal("True Angler\n50 Fish Caught!", Label(Polaroid(8)));
            Assert.Equal("???", Label(Polaroid(9)));
            Assert.Equal("Sasquatch Sighting!", Label(Polaroid(11)));
            Assert.Equal("PolaroidBGSprites[56]", Get("Polaroid 11/Scene", "sprite"));

            Run("sounds");
            // A first click opens the big polaroid with a copy of the small one's label, scene and
            // fish, and plays "Turn Page".
            Run("call Player clickedOnPolaroid 0");
            Assert.True(pc.referenceToBigPolaroid.activeSelf);
            Assert.Equal("Rainbow Trout\n3 lbs 4 oz", Get("referenceToBigPolaroid/Label", "text"));
            Assert.Equal("PolaroidBGSprites[42]", Get("referenceToBigPolaroid/Scene", "sprite"));
            Assert.Equal("mediumFishGUISpritesArray[0]", Get("referenceToBigPolaroid/Fish", "sprite"));
            Assert.True(Find("referenceToBigPolaroid/Fish").activeSelf);
            Assert.Equal("sounds: Turn Page", Run("sounds"));
            // Clicking the polaroid already shown plays no sound.
            Run("call Player clickedOnPolaroid 0");
            Assert.Equal("sounds: ", Run("sounds"));
            // Title polaroids such as 8 show their label, but the fish Image component is
            // disabled. An empty fish entry such as 1 deactivates the fish object instead.
            Run("call Player clickedOnPolaroid 8");
            Assert.Equal("True Angler\n50 Fish Caught!", Get("referenceToBigPolaroid/Label", "text"));
            Assert.False(Find("referenceToBigPolaroid/Fish").GetComponent<Image>().enabled);
            Run("call Player clickedOnPolaroid 1");
            Assert.False(Find("referenceToBigPolaroid/Fish").activeSelf);
            // Closing hides the big polaroid and sets currentPolaroidActive to -1, meaning none is
            // shown.
            Run("call Player closeBigPolaroid");
            Assert.False(pc.referenceToBigPolaroid.activeSelf);
            Assert.Equal(-1, pc.currentPolaroidActive);
        }

        /// <summary>
        /// Cases sample each side of the catch-count titles. 49 fish gives "???" unless the fish ID
        /// guide is owned, in which case the bare title "True Angler" shows with no count. Higher
        /// counts give "True Angler", "Fly Guy" or "Compleat Angler", each followed by the count.
        /// </summary>
        [Theory]
        [InlineData(49, false, "???")]
        [InlineData(49, true, "True Angler")]
        [InlineData(9999, false, "True Angler\n9999 Fish Caught!")]
        [InlineData(100000, false, "Fly Guy\n100000 Fish Caught!")]
        [InlineData(1000000, false, "Compleat Angler\n1000000 Fish Caught!")]
        public void TheCatchCountTitleFollowsItsThresholds(int caught, bool guide, string label)
        {
            Start();
            pc.achievements_TotalNumberOfFishCaught = caught;
            pc.owned_FishIDGuide = guide;
            Run("call Player ChangeGUIState 50");
            Assert.Equal(label, Label(Polaroid(8)));
            // With the guide, polaroid 10 shows a hint wrapped in question marks, not the plain
            // "???".
            string guideLabel = Label(Polaroid(10));
            Assert.Equal(guide, guideLabel != "???" && guideLabel.StartsWith('?') && guideLabel.EndsWith('?'));
        }

        [Fact]
        public void AllNineSpeciesCrownTheMultispeciesKing()
        {
            // All nine species names must each have a record. A 1 oz record for each is enough to
            // unlock "Multispecies King" on polaroid 9.
            string[] species = { "RainbowTrout", "CutthroatTrout", "BrownTrout", "BrookTrout", "GoldenTrout", "Grayling", "WhiteSucker", "Whitefish", "LakeTrout" };
            File.WriteAllText(SavePath, "{" + string.Join(",", species.Select(s => "\"" + s + "_BiggestRecordedFishOz\":1")) + "}");
            Start();
            Run("call Player ChangeGUIState 50");
            Assert.Equal("Multispecies King", Label(Polaroid(9)));
            Assert.Equal("PolaroidBGSprites[58]", Get("Polaroid 9/Scene", "sprite"));
            // Polaroid 10 shows the last species in the list, lake trout, with large fish sprite
            // 8. Its 1 oz record reads "0 lbs 1 oz".
            Assert.Equal("largeFishGUISpritesArray[8]", Get("Polaroid 10/Fish", "sprite"));
            Assert.Equal("Lake Trout\n0 lbs 1 oz", Label(Polaroid(10)));
        }

        [Fact]
        public void ProgressIsSavedAndLoadedBackOnStart()
        {
            Start();
            // Each field set here is expected back after the second Start, so the save must cover
            // exp, gold, gear, tackle, settings, cave pickups, records, mayfly state and the
            // tutorial flag.
            pc.exp = 21; pc.gold = 17;
            pc.owned_Streamer = true; pc.owned_WetFly = true; pc.owned_WadingBoots = true; pc.owned_WinterCoat = true;
            pc.tackleSelected = 2;
            pc.audioMuted = true; pc.vibrationMuted = true;
            pc.pickedUp3GoldInRedrockCanyonCave = true;
            pc.achievements_SpottedBigfoot = 1;
            pc.LakeTrout_BiggestRecordedFishLb = 22;
            pc.SetMayflyState(true);
            pc.clockCounterSinceMayflyActivated = 777;
            pc.completedTutorial = true;
            pc.DoSaveGlobalGameInformation();
            string saved = Save;
            // Uses reflection to require a JSON key for every public field of
            // GlobalGameInformationToSave. Adding a field to that type without saving it fails
            // here.
            foreach (var field in typeof(PlayerController.GlobalGameInformationToSave).GetFields())
                Assert.Contains("\"" + field.Name + "\":", saved);

            // A second Start reloads from the file just written.
            Start();
            Assert.Equal(21, pc.exp);
            Assert.Equal(17, pc.gold);
            // owned_DryFly was not set but is still true, because it is owned by default. The
            // flashlight was never bought and stays false.
            Assert.True(pc.owned_Streamer && pc.owned_WetFly && pc.owned_WadingBoots && pc.owned_WinterCoat && pc.owned_DryFly);
            Assert.False(pc.owned_Flashlight);
            Assert.Equal(2, pc.tackleSelected);
            Assert.Equal("BaitSpritesForTensionMeter[2]", Get("tensionBarReference/Bait Icon", "sprite"));
            Assert.True(pc.audioMuted && pc.vibrationMuted);
            // Loading audioMuted as true sets AudioListener.volume to 0.
            Assert.Equal(0f, AudioListener.volume);
            Assert.True(pc.pickedUp3GoldInRedrockCanyonCave);
            Assert.Equal(22, pc.LakeTrout_BiggestRecordedFishLb);
            Assert.True(pc.mayflyIsActive);
            Assert.Equal("mayflySpriteIcons[1]", Get("mayFlyIconReference", "sprite"));
            // 777 was saved, but the counter reads 778, so the mayfly clock has already moved one
            // step by the time Start returns.
            Assert.Equal(778, pc.clockCounterSinceMayflyActivated);
            Assert.True(pc.completedTutorial);
        }

        [Fact]
        public void AMissingOrEmptySaveLeavesTheDefaults()
        {
            // An empty save file and a deleted save file both leave the defaults: no gold or exp,
            // the dry fly and light rod owned, and the tutorial not done.
            File.WriteAllText(SavePath, "");
            Start();
            Assert.Equal(0, pc.gold);
            Assert.True(pc.owned_DryFly && pc.owned_FlyRodLight);
            File.Delete(SavePath);
            Start();
            Assert.Equal(0, pc.exp);
            Assert.False(pc.completedTutorial);
        }

        [Fact]
        public void DeletingTheSaveResetsProgressButKeepsSettings()
        {
            Start();
            pc.exp = 40; pc.gold = 30; pc.owned_Sunglasses = true; pc.audioMuted = true; pc.vibrationMuted = true;
            pc.completedTutorial = true;
            pc.pickedUp5GoldInRockyCanyonCave = true;
            pc.DoSaveGlobalGameInformation();
            // Deleting removes the file and resets progress, gear and cave pickups. It keeps the
            // privacy agreement and the mute settings, unlocks only Forest Pond, and restores the
            // Sunglasses shop label to its cost of "10".
            Run("call Player DeleteGlobalGameInformation 0");
            Assert.False(File.Exists(SavePath));
            Assert.Equal(0, pc.exp);
            Assert.Equal(0, pc.gold);
            Assert.False(pc.owned_Sunglasses || pc.completedTutorial || pc.pickedUp5GoldInRockyCanyonCave);
            Assert.True(pc.owned_DryFly);
            Assert.True(pc.agreedToPrivacyPolicyAndTermsOfService && pc.audioMuted && pc.vibrationMuted);
            Assert.True(pc.ForestPondLevelUnlocked);
            Assert.False(pc.PineCreekLevelUnlocked);
            Assert.Equal("10", Get("Sunglasses_Cost_Text_Reference", "text"));
        }
    }
}
