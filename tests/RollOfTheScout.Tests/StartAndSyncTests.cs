/*
 * Checks start-up and the handshake with the master. The plug-in's config file, component and
 * patches exist. The client greets the master every two seconds in gameplay and answers an
 * accepted state with ready. It ignores states it can't accept, and starts over when the run is
 * reset.
 */
using System.IO;
using System.Linq;
using HarmonyLib;
using Peak;
using Photon.Pun;
using RollOfTheScout.Shared;
using RollOfTheScoutClient;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace RollOfTheScout.Tests
{
    public class StartAndSyncTests : RoomTest
    {
        private const byte Hello = MilesSoulLocal.KindClientHello;
        private const byte Ready = MilesSoulLocal.KindClientReady;

        [Fact]
        public void StartBindsTheConfigStartsMilesSoulLocalAndPatchesTheGame()
        {
            Assert.Contains("= Tab", File.ReadAllText(Path.Combine(BepInEx.Paths.ConfigPath, ClientPlugin.Guid + ".cfg")));
            Assert.Same(MilesSoulLocal.Instance, Plugin.gameObject.GetComponent<MilesSoulLocal>());
            var patched = new[]
            {
                AccessTools.Method(typeof(AmuletBase), "Toggle"), AccessTools.Method(typeof(Action_HealingGem), "RunAction"),
                AccessTools.Method(typeof(Action_SuperJumpAmulet), "RunAction"), AccessTools.Method(typeof(Action_CloneSelectedItem), "FinishClone"),
                AccessTools.Method(typeof(Item), "FeedItem"),
            };
            // Exactly one postfix per method, so the patches were applied once, even though one
            // plug-in serves every test.
            Assert.All(patched, m => Assert.Single(Harmony.GetPatchInfo(m).Postfixes));
            FromMaster(State);
            Gem(MilesSoulLocal.AmuletSuperJump).gameObject.AddComponent<AmuletBase>().Toggle();
            Assert.Equal((MilesSoulLocal.KindUsageReport, "Amulet_SuperJump|0"), (Sent.Last().Kind, Sent.Last().Data));
        }

        [Fact]
        public void HelloEveryTwoSecondsInGameplayAndTheMastersStateIsAnsweredWithReady()
        {
            // The constructor's join frame sent one hello, data "1", to the master alone.
            Assert.Equal((Hello, "1"), (Sent.Single().Kind, Sent.Single().Data));
            Assert.Equal(new[] { Master }, Sent.Single().Targets);
            Engine.Step(1.5f);
            Assert.Equal(1, Count(Hello));
            Engine.Step(0.6f);
            // The second hello comes between 1.5 s and 2.1 s after the first.
            Assert.Equal(2, Count(Hello));

            FromMaster(State);
            // Ready carries the class number from the state's first field.
            Assert.Equal((Ready, "26"), (Sent.Last().Kind, Sent.Last().Data));
            FromMaster(State);
            Assert.Equal(1, Count(Ready));
            Engine.Step(8.1f);
            FromMaster(State);
            // The same state again at once gets no second ready; 8.1 s later it does.
            Assert.Equal(2, Count(Ready));

            GameHandler.IsInGameplayScene = false;
            int hellos = Count(Hello);
            Engine.Step(2.1f);
            // Outside a gameplay scene no hello is sent.
            Assert.Equal(hellos, Count(Hello));
        }

        [Fact]
        public void StatesNotFromTheMasterOfAnotherKindMalformedOrForAnotherClassAreIgnored()
        {
            string[] fields = State.Split('|');
            string warnings = Logged(() =>
            {
                FromMaster(State, sender: 3);
                FromMaster(State, kind: MilesSoulLocal.KindUsageReport);
                FromMaster(State, kind: "x");
                FromMaster(string.Join("|", fields.Take(13)));
                FromMaster(State.Replace("|0.25|", "|a|"));
                PhotonNetwork.ReceiveEvent(Master, MilesSoulLocal.EventCode, new object[] { "other.mod", MilesSoulLocal.KindGameplayState, State });
                PhotonNetwork.ReceiveEvent(Master, MilesSoulLocal.EventCode, State);
                // In order: a sender that is not the master, a usage-report kind, a kind that is
                // not a byte, 13 fields instead of 14, a field that is not a number, another mod's
                // id, content that is not an object array, and class 10 instead of 26.
                FromMaster("10" + State.Substring(2));
            });
            Assert.Contains("[Warning", warnings);
            Assert.Equal(0, Count(Ready));
            Use(MilesSoulLocal.AmuletSuperJump);
            Engine.Step(0.5f);
            Assert.Equal(60, Player.data.petrifyAmount);
            // With no accepted state, the super jump has no effect and is not reported.
            Assert.Equal(0, Count(MilesSoulLocal.KindUsageReport));
        }

        [Theory]
        [InlineData("leave")]
        [InlineData("master")]
        [InlineData("airport")]
        public void LeavingTheRoomBecomingMasterOrTheAirportResetsTheRun(string how)
        {
            FromMaster(State);
            Use(MilesSoulLocal.AmuletSuperJump);
            if (how == "leave") PhotonNetwork.LeaveRoom();
            else if (how == "master") PhotonNetwork.SetMasterClient(1);
            else SceneManager.LoadScene("Airport");
            // Spends 0.6 s out of the room, as master (actor 1 is the local player), or in the
            // Airport, then returns to the normal room.
            Engine.Step(0.6f);
            if (how == "leave") PhotonNetwork.JoinRoom(1, Master);
            else if (how == "master") PhotonNetwork.SetMasterClient(Master);
            else SceneManager.LoadScene("Level_1");
            Sent.Clear();
            Engine.Step(0.6f);

            Assert.Equal(Hello, Sent.Single().Kind);
            // The super jump's drop, due during those 0.6 s, never landed, and the same state is
            // answered with ready again.
            Assert.Equal(60, Player.data.petrifyAmount);
            FromMaster(State);
            Assert.Equal(Ready, Sent.Last().Kind);
        }
    }
}
