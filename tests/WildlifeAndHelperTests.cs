/*
 * Tests for wildlife AI and scene helpers. They set the states, counters, angles and positions of
 * NPCAI and LandNPCAI directly, move the player with held keys so that it counts as walking, and
 * then tick and check state changes, velocities, facing values and despawning. Private fields are
 * reached by reflection through Field. The helper tests check the sorting order by height, the
 * Verlet rope, the splash at the waterfall, the pointer blocker on a UI panel and the
 * TouchPosition extension on canvases.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 16 and 18: wildlife, and the scene helpers.</summary>
    public class WildlifeAndHelperTests : GameTest
    {
        /// <summary>
        /// Reads a non-public instance float by reflection. If the name is not found, GetField
        /// returns null and the call throws NullReferenceException, and a field that is not a float
        /// throws on the cast.
        /// </summary>
        static float Field(object o, string name) => (float)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// Level NPCs are looked up under the level's "NPCs In Scene" child.
        /// </summary>
        GameObject Npc(string level, string name) => Find(level + "/NPCs In Scene/" + name);

        [Fact]
        public void BeaversAndDucksWanderAndFleeTheWalkingPlayer()
        {
            Start();
            EnterLevel("Beaver Pond");
            var beaver = Npc("Beaver Pond", "Beaver").GetComponent<NPCAI>();
            var duck = Npc("Beaver Pond", "Mallard Duck").GetComponent<NPCAI>();
            Tick(2);
            // After two frames the animator's facing parameter matches the facing of the AI.
            Assert.Equal(beaver.facingDirection, beaver.GetComponent<Animator>().GetInteger("facingDirection"));
            // With the counter at 0 in state 1, it counts up to 299 over 299 frames. On frame 300
            // it resets to 0 and a new state from 0 to 2 is picked, so the state lasts 300 frames.
            duck.aiState = 1;
            duck.aiStateCounter = 0;
            Tick(299);
            Assert.Equal(299, duck.aiStateCounter);
            Tick();
            Assert.Equal(0, duck.aiStateCounter);
            Assert.InRange(duck.aiState, 0, 2);

            beaver.aiState = 0;
            beaver.aiStateCounter = 0;
            // The beaver sits 0.2 right of and 0.3 above the player, about 0.36 away. Two frames
            // of walking right switch it to state 3, the next frame sets the animator facing to 5,
            // and 30 frames later it is in state 4 facing 10.
            beaver.transform.position = new Vector3(3.4f, 0.75f, 0);
            pc.transform.position = new Vector3(3.2f, 0.45f, 0);
            Hold("d", 2);
            Assert.Equal(3, beaver.aiState);
            Tick();
            Assert.Equal(5, beaver.GetComponent<Animator>().GetInteger("facingDirection"));
            Tick(30);
            Assert.Equal(4, beaver.aiState);
            Assert.Equal(10, beaver.facingDirection);
        }

        [Theory]
        [InlineData(10, 3.0f, 1.8f)]
        [InlineData(11, 4.3f, 3.0f)]
        public void BeaversSwimToTheLodgeOrDamAndStop(int trip, float x, float y)
        {
            Start();
            EnterLevel("Beaver Pond");
            var beaver = Npc("Beaver Pond", "Beaver").GetComponent<NPCAI>();
            beaver.transform.position = new Vector3(x, y, 0);
            beaver.aiState = trip;
            // The counter starts at −500 instead of 0. Trip 10 heads for (3.563, 2.591) and trip
            // 11 for (5.104, 3.198), and arrival returns the beaver to state 3 within 0.3 of its
            // target in under 400 frames.
            beaver.aiStateCounter = -500;
            TickUntil(() => beaver.aiState == 3, 400, "the end of the trip");
            Vector2 target = trip == 10 ? new Vector2(3.563f, 2.591f) : new Vector2(5.104f, 3.198f);
            Assert.True(Vector2.Distance(beaver.transform.position, target) < 0.3f);
        }

        [Fact]
        public void WaterAnimalsTurnAroundOnHittingLand()
        {
            Start();
            EnterLevel("Beaver Pond");
            var duck = Npc("Beaver Pond", "Mallard Duck").GetComponent<NPCAI>();
            Tick(80);
            duck.aiState = 0;
            duck.aiStateCounter = 0;
            duck.transform.position = new Vector3(3.0f, 0.7f, 0);
            // The private heading is set to 180 by reflection. Meeting land turns it by 135 to 224
            // degrees, into 315 to 404, and keeps the duck above y 0.62.
            typeof(NPCAI).GetField("movingDirectionAngle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(duck, 180f);
            TickUntil(() => Field(duck, "movingDirectionAngle") != 180f, 100, "the shore");
            Assert.InRange(Field(duck, "movingDirectionAngle"), 180f + 135, 180f + 224);
            Assert.True(duck.transform.position.y > 0.62f);
        }

        [Fact]
        public void LandAnimalsRunFromTheWalkingPlayerAndBounceOffTheWalls()
        {
            Start();
            EnterLevel("Forest Pond");
            var squirrel = Npc("Forest Pond", "Squirrel").GetComponent<LandNPCAI>();
            squirrel.transform.position = new Vector3(5.9f, 0.5f, 0);
            // The squirrel is 0.23 left of and 0.25 above the player. Two frames of walking left
            // spook it into moving type 0, and one frame later its speed is 13 × 3 × 0.02 = 0.78.
            // It calms down within 100 more frames.
            pc.transform.position = new Vector3(6.13f, 0.25f, 0);
            Hold("a", 2);
            Assert.True(squirrel.spooked);
            Assert.Equal(0, squirrel.movingType);
            Tick();
            Assert.Equal(13 * 3 * 0.02f, squirrel.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
            Tick(100);
            Assert.False(squirrel.spooked);

            var elk = Npc("Forest Pond", "Elk").GetComponent<LandNPCAI>();
            elk.aiStateCounter = 0;
            // A counter length of 1000 keeps the elk in the same state for the whole check. Placed
            // just past the left edge at x −0.01 with heading 90, it flips to 270 in one frame and
            // sits at about x 0.19.
            elk.aiStateCounterLength = 1000;
            elk.movingType = 0;
            elk.aiState = 0;
            Tick(100);
            elk.transform.position = new Vector3(-0.01f, 2f, 0);
            elk.movingDirectionAngle = 90;
            Tick();
            Assert.Equal(270f, elk.movingDirectionAngle, 3);
            Assert.Equal(0.19f, elk.transform.position.x, 1);
        }

        [Fact]
        public void BigfootStandsUntilSpottedThenRoamsAndLeavesAtTheBoundary()
        {
            Start();
            EnterLevel("Pine Creek");
            // The prefab is placed under the level's NPC group by hand. Until it is spotted, it
            // keeps moving type 10 and zero velocity.
            GameObject bigfoot = Object.Instantiate(pc.bigFootPrefab, new Vector3(4.0f, 0.3f, 0), Quaternion.identity);
            bigfoot.transform.SetParent(Find("Pine Creek/NPCs In Scene").transform);
            var ai = bigfoot.GetComponent<LandNPCAI>();
            Tick(50);
            Assert.Equal(10, ai.movingType);
            Assert.Equal(Vector2.zero, bigfoot.GetComponent<Rigidbody2D>().velocity);

            Run("sounds");
            pc.transform.position = new Vector3(3.6f, 0.3f, 0);
            Hold("d", 2);
            // Spotting sets both flags and the achievement, plays the camera sound and saves the
            // achievement at once. A second approach plays no camera sound, so only the first
            // sighting counts.
            Assert.True(ai.bigFootHasBeenSpooked && ai.spooked);
            Assert.Equal(1, pc.achievements_SpottedBigfoot);
            Assert.Contains("Camera", Run("sounds"));
            Assert.Contains("\"achievements_SpottedBigfoot\":1", File.ReadAllText(Path.Combine(dataPath, "GlobalGameInformation_0.json")));
            ai.spooked = false;
            pc.transform.position = new Vector3(3.2f, 0.3f, 0);
            Hold("a", 2);
            Hold("d", 2);
            Assert.DoesNotContain("Camera", Run("sounds"));

            ai.movingType = 0;
            ai.aiStateCounterLength = 1000;
            ai.movingDirectionAngle = 180;
            bigfoot.transform.position = new Vector3(4.0f, 0.2f, 0);
            // Once it is made to roam at heading 180 near the boundary, the object is destroyed
            // within 100 frames, and TickUntil sees it through Unity's destroyed-object null
            // check.
            TickUntil(() => bigfoot == null, 100, "the boundary");
        }

        [Fact]
        public void BirdFlocksTakeOffFromTheWalkingPlayer()
        {
            Start();
            EnterLevel("Pine Creek");
            GameObject flock = Npc("Pine Creek", "BirdFlock");
            flock.transform.position = new Vector3(3.0f, 0.5f, 0);
            pc.transform.position = new Vector3(2.8f, 0.25f, 0);
            // The player walks right from 0.2 left of and 0.25 below the flock. This spooks the
            // flock, rotates it about z and sets the animator's moving type to 0.
            Hold("d", 2);
            var ai = flock.GetComponent<LandNPCAI>();
            Assert.True(ai.spooked);
            Assert.NotEqual(0f, flock.transform.eulerAngles.z);
            Assert.Equal(0, ai.GetComponent<Animator>().GetInteger("movingType"));
        }

        [Fact]
        public void SortingOrderFollowsHeight()
        {
            Start();
            EnterLevel("Forest Pond");
            // The order goes down as height goes up, about −100 per unit: y 2.345 gives −234 and y
            // −1.5 gives 150. The tree keeps its own fixed value of −70.
            pc.transform.position = new Vector3(3.2f, 2.345f, 0);
            Tick();
            Assert.Equal(-234, pc.GetComponent<SpriteRenderer>().sortingOrder);
            pc.transform.position = new Vector3(3.2f, -1.5f, 0);
            Tick();
            Assert.Equal(150, pc.GetComponent<SpriteRenderer>().sortingOrder);
            Assert.Equal(-70, Find("Forest Pond/Tree").GetComponent<SpriteRenderer>().sortingOrder);
        }

        [Fact]
        public void TheVerletLineFallsKeepsItsSpacingAndIsDrawn()
        {
            Start();
            EnterLevel("Falls Creek");
            Tick();
            var rope = Find("Falls Creek/Verlet Line").GetComponent<ParticleClass>();
            // In the scene's rope, neighbouring points sit 0.015 apart after one frame.
            Assert.Equal(0.015f, (rope.PointArray[51].Pos - rope.PointArray[50].Pos).magnitude, 3);
            // A length of 1.2 over 4 points gives a spacing of 0.3, so the points are laid at x 2,
            // 2.3, 2.6 and 2.9 from the second position.
            rope.SetLineInfo(1.2f, 4, new Vector3(3.2f, 2f, 0), new Vector3(2f, 2f, 0));
            Assert.Equal(new[] { 2f, 2.3f, 2.6f, 2.9f }, rope.PointArray.Select(p => (float)System.Math.Round(p.Pos.x, 3)));
            Tick(200);
            // After 200 frames every point has fallen below y 2 while the 0.3 spacing still holds.
            // The LineRenderer mirrors the points and draws at order −300.
            Assert.All(rope.PointArray, p => Assert.True(p.Pos.y < 2f));
            for (int i = 0; i + 1 < 4; i++)
                Assert.Equal(0.3f, (rope.PointArray[i + 1].Pos - rope.PointArray[i].Pos).magnitude, 2);
            LineRenderer line = rope.GetComponent<LineRenderer>();
            Assert.Equal(4, line.positionCount);
            Assert.Equal(rope.PointArray[3].Pos, line.GetPosition(3));
            Assert.Equal(-300, line.sortingOrder);
        }

        [Fact]
        public void FastBodiesSplashAtTheWaterfall()
        {
            Start();
            EnterLevel("Falls Creek");
            Run("sounds");
            // The body is given the Fish layer. Falling at 1 unit per second from above the falls,
            // it triggers five splash sounds in 20 frames, while at 0.1 it triggers none in 60, so
            // splashes depend on speed.
            var body = new GameObject("Falling Fish") { layer = Scene.Fish };
            body.AddComponent<CircleCollider2D>().radius = 0.03f;
            body.AddComponent<Rigidbody2D>().velocity = new Vector2(0, -1f);
            body.transform.position = new Vector3(3.2f, 4.5f, 0);
            Tick(20);
            Assert.Equal("sounds: " + string.Join(", ", Enumerable.Repeat("Random Jump", 5)), Run("sounds"));

            body.transform.position = new Vector3(3.2f, 4.5f, 0);
            body.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -0.1f);
            Tick(60);
            Assert.DoesNotContain("Random Jump", Run("sounds"));
        }

        [Fact]
        public void ThePointerOverAUiPanelBlocksGameInput()
        {
            Start();
            GameObject panel = Find("UI Blocker Panel");
            // The panel has two event triggers. BlockedByUI is static, so it is true while the
            // pointer is over the panel at (90, 660) and false at screen centre.
            Assert.Equal(2, panel.GetComponent<EventTrigger>().triggers.Count);
            Mouse(90, 660);
            Tick();
            Assert.True(MouseInputUIBlocker.BlockedByUI);
            Mouse(640, 360);
            Tick();
            Assert.False(MouseInputUIBlocker.BlockedByUI);
        }

        [Fact]
        public void TouchPositionDependsOnTheCanvasModeAndTheFinger()
        {
            Start();
            Mouse(700, 400);
            Canvas overlay = Find("Canvas").GetComponent<Canvas>();
            Canvas stick = Find("Joystick Canvas").GetComponent<Canvas>();
            // The overlay canvas returns the screen position unchanged, while the joystick canvas
            // returns the main camera's world point for it.
            Assert.Equal(new Vector3(700, 400, 0), overlay.TouchPosition(0));
            Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(700, 400, 0));
            Assert.Equal(new Vector2(world.x, world.y), (Vector2)stick.TouchPosition(0));
            // With two touches set, argument 1 returns the second touch, which has fingerId 1. In
            // world-space mode the result is zero.
            Input.touches = new[] { new Touch { position = new Vector2(100, 100) }, new Touch { fingerId = 1, position = new Vector2(900, 500) } };
            Assert.Equal(new Vector3(900, 500, 0), overlay.TouchPosition(1));
            stick.renderMode = RenderMode.WorldSpace;
            Assert.Equal(Vector3.zero, stick.TouchPosition(0));
        }
    }
}
