// The host's part, and no more, for a try of the mod on the stand-ins in stubs/: BepInEx's loader
// creates the plug-in, the engine runs frames, and another player is the room's master, answering
// the mod's hello with a gameplay state for class 26. Then the local class-26 player uses a
// super-jump gem through the game's own method.
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx;
using Peak;
using PeakNativeUi;
using Photon.Pun;
using RollOfTheScout.Shared;
using RollOfTheScoutClient;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

const int masterActor = 2;
// Class code, then healing, super-jump, clone and ambition values (petrification, hunger, stamina),
// the zero-rule flag and the zero-rule stamina.
const string state = "26|0.2|0.1|0.25|0.15|0.3|0.2|0.1|0.25|0.2|0.1|0.25|1|0.4";

Paths.ConfigPath = Path.Combine(Environment.CurrentDirectory, "BepInEx", "config");
new GameObject("BepInEx_Manager").AddComponent<ClientPlugin>();

var sent = new List<string>();
PhotonNetwork.EventRaised += (code, content, targets) =>
{
    var fields = (object[])content;
    sent.Add($"kind {fields[1]} \"{fields[2]}\" to actor {string.Join(",", targets)}");
    if ((byte)fields[1] == MilesSoulLocal.KindClientHello)
        PhotonNetwork.ReceiveEvent(masterActor, code, new object[] { MilesSoulLocal.ModId, MilesSoulLocal.KindGameplayState, state });
};
SceneManager.LoadScene("Level_1");
GameHandler.IsInGameplayScene = true;
PhotonNetwork.JoinRoom(1, masterActor);

var player = new GameObject("Player").AddComponent<Character>();
player.photonView = player.gameObject.AddComponent<PhotonView>();
player.photonView.IsMine = true;
Character.localCharacter = player;
player.data.SetPetrify(60);
player.refs.afflictions.AdjustStatus(CharacterAfflictions.STATUSTYPE.Hunger, 0.5f, false);

var gem = new GameObject(MilesSoulLocal.AmuletSuperJump).AddComponent<Item>();
gem.itemID = 7;
gem.holderCharacter = player;
ItemDatabase.Add(gem);
var superJump = gem.gameObject.AddComponent<Action_SuperJumpAmulet>();

Engine.Step(0.1f);
Console.WriteLine($"Class: {ClassNames.Describe(26)}");
string Status() => $"petrification {player.data.petrifyAmount}, hunger {player.refs.afflictions.GetCurrentStatus(CharacterAfflictions.STATUSTYPE.Hunger):0.00}, extra stamina {player.data.extraStamina:0.00}";
Console.WriteLine("Before the gem: " + Status());
superJump.RunAction();
for (int i = 0; i < 5; i++) Engine.Step(0.1f);
Console.WriteLine("After the gem:  " + Status());
Console.WriteLine("Sent to the master:");
foreach (string message in sent) Console.WriteLine("  " + message);

new TMP_FontAsset("Daruma SDF", "ABC职业");
new TMP_FontAsset("NotoSansSC SDF", "ABC职业");
Console.WriteLine($"NativeFont picks: {NativeFont.Resolve().name}");
