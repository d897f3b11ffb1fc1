/*
 * Builds the fixture every room test inherits, plus helpers to act in it. Events the client raises
 * are recorded in Sent. States arrive through FromMaster as Photon events from the master. Gem and
 * Use put a gem in the player's hands and run it through the game's code. Sent, Plugin and the
 * event hook are static and shared by all tests, so parallel runs are disabled for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx;
using Peak;
using Photon.Pun;
using RollOfTheScout.Shared;
using RollOfTheScoutClient;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RollOfTheScout.Tests
{
    /// <summary>
    /// The host's part for the tests: the plug-in, created once as BepInEx's loader would (Harmony's
    /// patches are process-wide), and for each test a new room whose master is actor 2, with a new
    /// local class-26 candidate at petrification 60 and hunger 0.5.
    /// </summary>
    public abstract class RoomTest
    {
        protected const int Master = 2;
        // Class 26; healing 10 / .11; super jump 20 / .12 / .30; clone 25 / .13 / .35;
        // ambition 15 / .14 / .40; zero rule on, its stamina .5.
        protected const string State = "26|0.10|0.11|0.20|0.12|0.30|0.25|0.13|0.35|0.15|0.14|0.40|1|0.5";
        protected static readonly string[] Gems =
            { MilesSoulLocal.AmuletHealing, MilesSoulLocal.AmuletSuperJump, MilesSoulLocal.AmuletClone, MilesSoulLocal.AmuletInfiniteStamina };
        protected static readonly List<(byte Kind, string Data, int[] Targets)> Sent = new List<(byte, string, int[])>();
        protected static readonly ClientPlugin Plugin;
        protected readonly Character Player;

        static RoomTest()
        {
            // The config folder is set before the plug-in exists, because the BaseUnityPlugin
            // constructor already builds its ConfigFile from Paths.ConfigPath.
            Paths.ConfigPath = Path.Combine(Path.GetTempPath(), "RollOfTheScout.Tests", Guid.NewGuid().ToString("N"));
            Plugin = new GameObject("BepInEx_Manager").AddComponent<ClientPlugin>();
            // Every raised event must carry this mod's code and id; only the kind, the data string
            // and the target actors are kept.
            PhotonNetwork.EventRaised += (code, content, targets) =>
            {
                var fields = (object[])content;
                Assert.Equal(MilesSoulLocal.EventCode, code);
                Assert.Equal(MilesSoulLocal.ModId, fields[0]);
                Sent.Add(((byte)fields[1], (string)fields[2], targets));
            };
        }

        protected RoomTest()
        {
            PhotonNetwork.LeaveRoom();
            SceneManager.LoadScene("Level_1");
            GameHandler.IsInGameplayScene = true;
            // Runs a frame outside any room, so whatever the previous test left is reset before
            // Sent is cleared.
            Engine.Step(0.6f);
            Sent.Clear();
            Player = new GameObject("Player").AddComponent<Character>();
            Player.photonView = Player.gameObject.AddComponent<PhotonView>();
            Player.photonView.IsMine = true;
            Player.data.SetPetrify(60);
            Player.refs.afflictions.AdjustStatus(CharacterAfflictions.STATUSTYPE.Hunger, 0.5f, false);
            Character.localCharacter = Player;
            PhotonNetwork.JoinRoom(1, Master);
            // This frame, now in the room, sends the single hello that the sync tests expect to
            // find.
            Engine.Step(0.1f);
        }

        protected float Hunger => Player.refs.afflictions.GetCurrentStatus(CharacterAfflictions.STATUSTYPE.Hunger);

        protected static int Count(byte kind) => Sent.Count(s => s.Kind == kind);

        protected static void FromMaster(string state, int sender = Master, object kind = null) =>
            PhotonNetwork.ReceiveEvent(sender, MilesSoulLocal.EventCode,
                new object[] { MilesSoulLocal.ModId, kind ?? MilesSoulLocal.KindGameplayState, state });

        /// <summary>A gem in the player's hands, its prefab in the item database.</summary>
        protected Item Gem(string name)
        {
            var item = new GameObject(name).AddComponent<Item>();
            // Ids run 1 to 4 in Gems order; a name not in Gems gets 0.
            item.itemID = (ushort)(Array.IndexOf(Gems, name) + 1);
            item.holderCharacter = Player;
            item.canUseOnFriend = true;
            ItemDatabase.Add(item);
            return item;
        }

        /// <summary>Uses the gem through the game's own method for it.</summary>
        protected void Use(string gem)
        {
            GameObject go = Gem(gem).gameObject;
            if (gem == MilesSoulLocal.AmuletHealing) go.AddComponent<Action_HealingGem>().RunAction();
            else if (gem == MilesSoulLocal.AmuletSuperJump) go.AddComponent<Action_SuperJumpAmulet>().RunAction();
            else if (gem == MilesSoulLocal.AmuletClone) go.AddComponent<Action_CloneSelectedItem>().FinishClone(true);
            else go.AddComponent<AmuletBase>().Toggle();
        }

        protected static string Logged(Action action)
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            // Captures log output, which the logger writes to the console; the finally puts the
            // console back even if the action throws.
            Console.SetOut(log);
            try { action(); }
            finally { Console.SetOut(console); }
            return log.ToString();
        }
    }
}
