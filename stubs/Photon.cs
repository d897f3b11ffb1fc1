// Stand-in for Photon (PUN and its realtime and client layers), not Photon itself: written from what
// our code calls. An in-process room with no network: the host joins the local player to a room,
// switches its master or leaves, delivers events from other actors with ReceiveEvent, and gets
// every raised event through EventRaised.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class EventData
    {
        public byte Code;
        public int Sender;
        public object CustomData;
    }

    public struct SendOptions
    {
        public bool Reliability;

        public static readonly SendOptions SendReliable = new SendOptions { Reliability = true };
    }
}

namespace Photon.Realtime
{
    public class Player
    {
        public Player(int actorNumber) { ActorNumber = actorNumber; }

        public int ActorNumber { get; }
    }

    public class RaiseEventOptions
    {
        public int[] TargetActors;
    }

    public interface IOnEventCallback
    {
        void OnEvent(EventData photonEvent);
    }
}

namespace Photon.Pun
{
    public class PhotonView : MonoBehaviour
    {
        public bool IsMine { get; set; }
    }

    public static class PhotonNetwork
    {
        private static readonly List<object> Targets = new List<object>();

        public static Player LocalPlayer { get; private set; }

        public static Player MasterClient { get; private set; }

        public static bool InRoom => LocalPlayer != null;

        public static bool IsMasterClient => InRoom && MasterClient.ActorNumber == LocalPlayer.ActorNumber;

        /// <summary>Hands each raised event, with its code, content and target actors, to the other players.</summary>
        public static event Action<byte, object, int[]> EventRaised;

        public static void AddCallbackTarget(object target)
        {
            if (!Targets.Contains(target)) Targets.Add(target);
        }

        public static void RemoveCallbackTarget(object target) => Targets.Remove(target);

        public static bool RaiseEvent(byte eventCode, object eventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
        {
            if (!InRoom) return false;
            EventRaised?.Invoke(eventCode, eventContent, raiseEventOptions?.TargetActors);
            return true;
        }

        public static void JoinRoom(int localActor, int masterActor)
        {
            LocalPlayer = new Player(localActor);
            SetMasterClient(masterActor);
        }

        public static void SetMasterClient(int actor) =>
            MasterClient = actor == LocalPlayer.ActorNumber ? LocalPlayer : new Player(actor);

        public static void LeaveRoom() { LocalPlayer = null; MasterClient = null; }

        /// <summary>An event that another actor raised reaches every callback target.</summary>
        public static void ReceiveEvent(int senderActor, byte eventCode, object eventContent)
        {
            var data = new EventData { Code = eventCode, Sender = senderActor, CustomData = eventContent };
            foreach (IOnEventCallback target in Targets.OfType<IOnEventCallback>().ToArray()) target.OnEvent(data);
        }
    }
}
