using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What the user does in the game scene, from the menu on, typed as a user would.
    /// </summary>
    public class GameTests : Session
    {
        /// <summary>
        /// Plays with a party of three, presses a key at the prompt and runs the spawn frame.
        /// </summary>
        private static Entity[] EnterGame()
        {
            // A clan keeps the whole party of three through the load; without one only the player
            // is kept, as PlayKeepsThePartyAndAKeyLoadsTheGame shows.
            Party(true);
            // The load needs three frames to climb 0.3 a frame to 0.9, so four frames reach the
            // prompt with the scene still waiting.
            Run("click PlayParty", "frames 4");
            // Read before the key, because once the spawn frame runs no Data objects remain to
            // compare against.
            Entity[] datas = GameObject.FindGameObjectsWithTag("Data").Select(d => d.GetComponent<Entity>()).ToArray();
            Run("key Return", "frames 1");
            return datas;
        }

        /// <summary>
        /// Party members and test enemies alike carry the Player tag.
        /// </summary>
        private static GameObject[] Bodies() { return GameObject.FindGameObjectsWithTag("Player"); }

        /// <summary>
        /// First throws if no body has Id 1.
        /// </summary>
        private static Controls Player() { return Bodies().First(b => b.GetComponent<Entity>().Id == 1).GetComponent<Controls>(); }

        private static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        [Fact]
        public void SpawnPutsTheKeptPartyOnTheGroundWithOnlyThePlayerControlled()
        {
            Entity[] datas = EnterGame();
            GameObject[] party = Bodies().Where(b => b.name != "TEST_ENEMY").ToArray();
            Assert.Equal(3, party.Length);
            // Four test enemies, one for each of the other zones.
            Assert.Equal(4, Bodies().Length - party.Length);
            foreach (GameObject body in party)
            {
                Entity entity = body.GetComponent<Entity>();
                Entity data = datas.Single(d => d.Id == entity.Id);
                Assert.Equal(data.Name, entity.Name);
                Assert.Equal(data.stats.MaxHealth, entity.stats.MaxHealth);
                Assert.Equal(data.mainStats.Agility, entity.mainStats.Agility);
                Assert.Equal(data.Appearance, body.GetComponentInChildren<Renderer>().material.color);
                // Placed 1 above the ground found by the upward cast, at height 5.
                Assert.InRange(body.transform.position.y, 5.9f, 6f);
                bool player = entity.Id == 1;
                Assert.Equal(player, body.GetComponent<Controls>().enabled);
                Assert.Equal(player, body.GetComponent<TPSControl>().enabled);
                // Disabled companion cameras leave the player's camera as the only one active.
                if (!player) { Assert.False(body.GetComponentInChildren<Camera>().enabled); }
            }
            Assert.Single(Object.FindObjectsOfType<TPSCamera>());
            // The other zones, each with a test enemy on the ground, lie within the map less its edge.
            foreach (GameObject enemy in Bodies().Except(party))
            {
                Assert.InRange(enemy.transform.position.x, -475f, 475f);
                Assert.InRange(enemy.transform.position.z, -475f, 475f);
                Assert.InRange(enemy.transform.position.y, 5.9f, 6f);
            }
            Assert.Empty(GameObject.FindGameObjectsWithTag("Data"));
            Assert.Empty(GameObject.FindGameObjectsWithTag("Respawn"));

            Run("frames 30");
            Assert.Equal(5.75f, party[0].transform.position.y, 3);
            Assert.True(Player().ground.isGrounded);

            // A zone with no ground under it leaves its test enemy where the zone stands.
            Object.Destroy(GameObject.Find("Ground"));
            Run("frames 1");
            GameObject zone = new GameObject("Zone");
            zone.transform.position = new Vector3(10f, 0f, 20f);
            zone.AddComponent<SpawnEntities>().Launch(1);
            // Exact equality holds only because no ground offset is added.
            Assert.Contains(Bodies(), b => Distance(b.transform.position, zone.transform.position) == 0f);
        }

        [Fact]
        public void ThirdPersonWalksRunsTurnsAndStops()
        {
            EnterGame();
            Run("frames 30");
            Controls player = Player();
            Transform body = player.transform;
            Vector3 start = body.position;
            // Holding W for 50 frames moves 3 units along +z in 49 frames, about 3 units a second,
            // with the body still facing 0 degrees.
            Run("key W 50", "frames 49");
            Assert.Equal(0f, Distance(start + new Vector3(0f, 0f, 3f), body.position), 1);
            Assert.Equal(0f, body.rotation.eulerAngles.y, 1);
            Run("frames 100");
            // Once W is released, 100 frames are enough for the body to stop rather than slide.
            Assert.True(player.others.rigidBody.velocity.magnitude < 1e-3f);
            start = body.position;
            Run("key LeftShift 51", "key D 50", "frames 49");
            // Shift doubles the pace: 6 units along +x with the body turned to 90 degrees.
            Assert.Equal(0f, Distance(start + new Vector3(6f, 0f, 0f), body.position), 2);
            Assert.Equal(90f, body.rotation.eulerAngles.y, 1);
            Run("frames 100");
            // Checks that the camera rig has caught up with the body within 0.1.
            Assert.True(Distance(GameObject.Find("Cameras(Clone)").transform.position, body.position) < 0.1f);
        }

        [Fact]
        public void MouseTurnsTheRigAndClampsItsPitch()
        {
            EnterGame();
            Transform rig = GameObject.Find("Cameras(Clone)").transform;
            Transform pivot = rig.GetChild(0);
            // Turns slowly, as _smoothTurn eases it in.
            Run("mouse 60 -100", "frames 3000");
            Assert.Equal(90f, rig.rotation.eulerAngles.y, 0);
            // The rig settles at 90 degrees of yaw, and pitch stops at 75 degrees; precision 0
            // compares whole degrees.
            Assert.Equal(75f, pivot.localRotation.eulerAngles.x, 0);
            Run("mouse 0 100", "frames 3000");
            // 315 is the wrapped form of -45, the upward limit.
            Assert.Equal(315f, pivot.localRotation.eulerAngles.x, 0);

            Transform body = Player().transform;
            Vector3 start = body.position;
            Run("key W 50", "frames 49");
            // W now moves along +x, because walking follows the rig's yaw of 90 degrees.
            Assert.Equal(3f, body.position.x - start.x, 1);
        }

        [Fact]
        public void FirstPersonLooksWalksAndJumps()
        {
            EnterGame();
            Run("frames 30", "key Alpha1");
            Controls player = Player();
            Camera head = player.cameras.FPS;
            Assert.True(head.enabled);
            Assert.True(head.GetComponent<AudioListener>().enabled);
            Assert.True(player.GetComponent<FPSControl>().enabled);
            // The third-person "Camera" object is no longer found while the head camera is on.
            Assert.False(Shown("Camera"));

            // Mouse X turns the body, Mouse Y tilts the head, which stops at 80 degrees up.
            Run("mouse 45 10");
            Assert.Equal(90f, player.transform.rotation.eulerAngles.y, 1);
            // 340 is the wrapped form of -20, a head tilted 20 degrees up.
            Assert.Equal(340f, head.transform.localRotation.eulerAngles.x, 1);
            Run("mouse 0 100");
            Assert.Equal(280f, head.transform.localRotation.eulerAngles.x, 1);
            Vector3 start = player.transform.position;
            Run("key W 50", "frames 49");
            Assert.Equal(0f, Distance(start + new Vector3(3f, 0f, 0f), player.transform.position), 1);

            Run("frames 100", "key Space", "frames 5");
            Assert.True(player.jump.jumping);
            Assert.False(player.ground.isGrounded);
            Assert.True(player.transform.position.y > 5.9f);
            Run("frames 60");
            Assert.False(player.jump.jumping);
            // The jump lands back at the resting height of 5.75 within 60 frames.
            Assert.Equal(5.75f, player.transform.position.y, 3);

            Run("key Alpha2");
            Assert.False(head.enabled);
            Assert.True(Find<Camera>("Camera").enabled);
        }

        [Fact]
        public void HudShowsTheSmoothedFrameTime()
        {
            EnterGame();
            Assert.Equal("2.0 ms (500 fps)", Find<Text>("FrameTime").text);
            Run("frames 200");
            Assert.Equal("20.0 ms (50 fps)", Find<Text>("FrameTime").text);
        }

        [Fact]
        public void SlopeCurveSlowsTheMoveOnSteepGround()
        {
            // Throws if the prefab was never added under that path, since Load then gives null.
            AnimationCurve slope = ((GameObject)Resources.Load("Prefabs/Player")).GetComponent<Controls>().SlopeCurveModifier;
            Assert.Equal(1f, slope.Evaluate(0f));
            Assert.Equal(0.5f, slope.Evaluate(45f));
            Assert.Equal(0f, slope.Evaluate(120f));
        }
    }
}
