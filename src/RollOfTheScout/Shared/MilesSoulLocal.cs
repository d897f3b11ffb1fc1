/*
 * Client-side component that never acts on the room master. It takes per-class tuning values that
 * the master sends over Photon event 197, and it applies gem effects locally when the local
 * character with class code 26 uses one of four amulet items. Harmony-style prefix methods below
 * call SnapshotPreUse to record petrify before a use, and postfix methods call NotifyGemUsed.
 * OnGemUsed then lowers hunger, boosts stamina, and queues either a delayed petrify reduction or a
 * hold back to the pre-use value. Update drives both through TickReduce and TickZero. During
 * gameplay it also sends a hello, ready acks and usage reports to the master.
 */
using System;
using System.Globalization;
using System.Reflection;
using ExitGames.Client.Photon;
using HarmonyLib;
using Peak;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace RollOfTheScout.Shared
{
    /// <summary>
    /// 接收房主只发给当前职业的同步数据，并用本机宝石结算结果补齐减石化和额外体力。
    /// </summary>
    public sealed class MilesSoulLocal : MonoBehaviour, IOnEventCallback
    {
        public const string ModId = "com.zenredor.RollOfTheScout";
        /// <summary>
        /// One event code is used in both directions. The Kind bytes in the payload tell the
        /// messages apart, and only KindGameplayState is accepted here.
        /// </summary>
        public const byte EventCode = 197;
        public const byte KindClientHello = 7;
        public const byte KindGameplayState = 8;
        public const byte KindUsageReport = 9;
        public const byte KindClientReady = 10;
        public const string AmuletHealing = "Amulet_Healing";
        public const string AmuletSuperJump = "Amulet_SuperJump";
        public const string AmuletClone = "Amulet_Clone";
        public const string AmuletInfiniteStamina = "Amulet_InfiniteStamina";
        /// <summary>
        /// A second report of the same gem within this many seconds is dropped, so one use counts
        /// once even if several hooks report it.
        /// </summary>
        private const float UseDedupWindow = 0.3f;
        /// <summary>
        /// Seconds to wait after a use before petrify is written, so the write lands after the
        /// game's own update.
        /// </summary>
        private const float ReduceDelay = 0.35f;
        /// <summary>
        /// Smallest gap between two forced petrify writes while a zero hold is running.
        /// </summary>
        private const float ZeroCorrectionInterval = 0.25f;
        /// <summary>
        /// When identical state keeps arriving, the ready ack is re-sent at most this often.
        /// </summary>
        private const float ReadyAckInterval = 8f;

        private Action<string> _info;
        private Action<string> _warning;
        private bool _hasState;
        private int _classCode;
        private float _nextHello;
        private string _lastStateData;
        private float _nextAckTime;
        private float _nextSceneCheck;
        private bool _cachedAirport;
        private float _healingPetrify;
        private float _healingHunger;
        private float _superJumpPetrify;
        private float _superJumpHunger;
        private float _superJumpStamina;
        private float _clonePetrify;
        private float _cloneHunger;
        private float _cloneStamina;
        private float _ambitionPetrify;
        private float _ambitionHunger;
        private float _ambitionStamina;
        private bool _ruleZeroAssist;
        private float _ruleZeroStamina;
        private string _guardGem;
        private float _guardUntil;
        private float _preUseAt;
        /// <summary>
        /// -1 means no pre-use petrify snapshot is stored.
        /// </summary>
        private int _preUsePetrify = -1;
        private PendingReduce _reduce;
        private PendingZero _zero;

        public static MilesSoulLocal Instance { get; private set; }

        public void Configure(Action<string> info, Action<string> warning)
        {
            _info = info; _warning = warning;
        }

        private void Awake() { Instance = this; PhotonNetwork.AddCallbackTarget(this); }

        private void OnDestroy()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
            if (Instance == this) Instance = null;
        }

        private void Update()
        {
            // The scene name is checked at most every 0.5 s, and the cached result is used in
            // between.
            if (Time.time >= _nextSceneCheck) { _nextSceneCheck = Time.time + 0.5f; _cachedAirport = IsInAirport(); }

            // Run state is cleared on every frame that is out of a room, on the master, or in an
            // Airport scene, so the next run starts without old state or pending effects.
            if (!PhotonNetwork.InRoom || PhotonNetwork.IsMasterClient || _cachedAirport) { ResetRun(); return; }
            bool gameplay = GameHandler.IsInGameplayScene;
            // The hello is sent every 2 s during gameplay, whether or not state has arrived yet.
            if (gameplay && Time.time >= _nextHello) { _nextHello = Time.time + 2f; SendToMaster(KindClientHello, "1"); }
            if (!gameplay || !IsActiveFor(Character.localCharacter)) return;
            // Pending effects only advance while gameplay is on and the local character qualifies.
            TickReduce(); TickZero();
        }

        private static bool IsInAirport()
        {
            string n = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            return n.IndexOf("Airport", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void ResetRun()
        {
            _hasState = false; _classCode = 0; _nextHello = 0f; _lastStateData = null; _nextAckTime = 0f;
            _guardGem = null; _guardUntil = 0f; _preUsePetrify = -1; _reduce = null; _zero = null;
        }

        public void OnEvent(EventData photonEvent)
        {
            // Only events that the current master sent are accepted. A master never handles this
            // event.
            if (photonEvent == null || photonEvent.Code != EventCode || PhotonNetwork.IsMasterClient) return;
            Player master = PhotonNetwork.MasterClient;
            if (master == null || photonEvent.Sender != master.ActorNumber) return;
            try
            {
                // The payload layout is [mod id, kind, data], the same shape that SendToMaster
                // builds.
                if (!(photonEvent.CustomData is object[] fields) || fields.Length < 3) return;
                if (!(fields[0] is string modId) || modId != ModId) return;
                if (Convert.ToByte(fields[1]) != KindGameplayState) return;
                ApplyGameplayState(fields[2] as string);
            }
            catch (Exception ex) { _warning?.Invoke("残魂本机状态同步失败：" + ex.Message); }
        }

        /// <summary>
        /// Data is 14 '|'-separated fields: field 0 is the class code, fields 1–11 and 13 are
        /// invariant-culture floats, and field 12 is an integer flag. If any field fails to parse,
        /// the whole update is ignored.
        /// </summary>
        private void ApplyGameplayState(string data)
        {
            if (string.IsNullOrEmpty(data)) return;
            // A repeat of the last data changes nothing. It only re-sends the ready ack once the
            // interval has passed.
            if (string.Equals(data, _lastStateData, StringComparison.Ordinal))
            {
                if (_classCode == 26 && Time.time >= _nextAckTime) SendReady();
                return;
            }
            string[] fields = data.Split('|');
            if (fields.Length != 14) return;
            if (!int.TryParse(fields[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int classCode)) return;
            float[] values = new float[12];
            // Maps value slots to fields, skipping field 12, so values[11] (zero-hold stamina)
            // comes from field 13.
            int[] sourceIndexes = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 13 };
            for (int i = 0; i < values.Length; i++)
                if (!float.TryParse(fields[sourceIndexes[i]], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) return;
            if (!int.TryParse(fields[12], out int zeroAssist)) return;

            // A change of class drops pending effects, the dedup guard and any snapshot, so they
            // cannot apply under the new class.
            if (_classCode != classCode)
            {
                _reduce = null; _zero = null; _guardGem = null; _preUsePetrify = -1;
            }
            _classCode = classCode;
            _healingPetrify = values[0]; _healingHunger = values[1];
            _superJumpPetrify = values[2]; _superJumpHunger = values[3]; _superJumpStamina = values[4];
            _clonePetrify = values[5]; _cloneHunger = values[6]; _cloneStamina = values[7];
            _ambitionPetrify = values[8]; _ambitionHunger = values[9]; _ambitionStamina = values[10];
            _ruleZeroAssist = zeroAssist != 0; _ruleZeroStamina = values[11];
            _hasState = true; _lastStateData = data;
            // Any new state received while the class code is 26 is acknowledged at once.
            if (_classCode == 26) SendReady();
        }

        private void SendReady() { _nextAckTime = Time.time + ReadyAckInterval; SendToMaster(KindClientReady, "26"); }

        /// <summary>
        /// Sent reliably to the master's actor only. With no master, or on an exception, the
        /// message is silently dropped.
        /// </summary>
        private static void SendToMaster(byte kind, string data)
        {
            Player master = PhotonNetwork.MasterClient;
            if (master == null) return;
            try
            {
                PhotonNetwork.RaiseEvent(EventCode,
                    new object[] { ModId, kind, data },
                    new RaiseEventOptions { TargetActors = new[] { master.ActorNumber } }, SendOptions.SendReliable);
            }
            catch { }
        }

        /// <summary>
        /// Splits at the last '|', so "Amulet_Clone|2" gives Amulet_Clone with usage 2. An empty
        /// name or empty number is rejected, and so is usage outside 0–3. gemName stays set even
        /// when the name is not a gem.
        /// </summary>
        public static bool TryParseUsageReport(string data, out string gemName, out int usage)
        {
            gemName = null; usage = 0;
            if (string.IsNullOrEmpty(data)) return false;
            int separator = data.LastIndexOf('|');
            if (separator <= 0 || separator + 1 >= data.Length) return false;
            if (!int.TryParse(data.Substring(separator + 1), out usage)) return false;
            gemName = data.Substring(0, separator);
            return IsGem(gemName) && usage >= 0 && usage <= 3;
        }

        public static bool IsGem(string name)
        {
            return name == AmuletHealing || name == AmuletSuperJump || name == AmuletClone || name == AmuletInfiniteStamina;
        }

        private bool IsActiveFor(Character character)
        {
            // Active only for class code 26 with received state, on a non-master client, for the
            // local character it owns.
            if (!_hasState || _classCode != 26 || PhotonNetwork.IsMasterClient) return false;
            if (character == null || character != Character.localCharacter) return false;
            return character.photonView != null && character.photonView.IsMine;
        }

        // --- 使用前快照 ----------------------------------------------------

        public void SnapshotPreUse(Item item)
        {
            if (item == null) return;
            Character holder = item.holderCharacter;
            if (!IsActiveFor(holder)) return;
            if (!TryGemName(item, out _)) return;
            // A snapshot under 0.5 s old is kept, so when several prefixes fire for one use, the
            // earliest value wins.
            if (_preUsePetrify >= 0 && Time.time - _preUseAt < 0.5f) return;
            _preUsePetrify = GetPetrify(holder);
            _preUseAt = Time.time;
        }

        public void NotifyGemUsed(Item item, Character holder, MilesLocalGemUsage usage, bool cloneSuccess = false)
        {
            if (item == null || !IsActiveFor(holder)) return;
            if (!TryGemName(item, out string gemName)) return;
            OnGemUsed(holder, gemName, usage, cloneSuccess);
        }

        public void NotifyCloneUsed(Character holder, bool success)
        {
            if (!success || !IsActiveFor(holder)) return;
            OnGemUsed(holder, AmuletClone, MilesLocalGemUsage.SelfUse, true);
        }

        private static bool TryGemName(Item item, out string gemName)
        {
            gemName = null;
            // The gem is identified by the name of the prefab looked up by itemID.
            if (item == null || !ItemDatabase.TryGetItem(item.itemID, out Item prefab) || prefab == null) return false;
            gemName = prefab.gameObject.name;
            return IsGem(gemName);
        }

        private void OnGemUsed(Character character, string gemName, MilesLocalGemUsage usage, bool cloneSuccess)
        {
            // A clone gem only counts when cloning succeeded.
            if (gemName == AmuletClone && !cloneSuccess) return;
            if (_guardGem == gemName && Time.time < _guardUntil) return;
            _guardGem = gemName; _guardUntil = Time.time + UseDedupWindow;

            // A snapshot counts only if it is at most 1.5 s old. Otherwise petrify is read now,
            // after the use. The snapshot is cleared either way, so it serves one use only.
            bool hasSnap = _preUsePetrify >= 0 && (Time.time - _preUseAt) <= 1.5f;
            int before = hasSnap ? _preUsePetrify : GetPetrify(character);
            _preUsePetrify = -1;

            if (gemName == AmuletHealing)
            {
                if (usage == MilesLocalGemUsage.FeedNormal)
                {
                    _info?.Invoke("童军的毅力：喂给未昏迷队友，无职业效果。");
                }
                else if (usage == MilesLocalGemUsage.FeedDowned && _ruleZeroAssist)
                {
                    // Holding petrify at its earlier level needs the pre-use value. Without a
                    // snapshot, no hold is queued and only a warning is logged.
                    if (!hasSnap)
                    {
                        _warning?.Invoke("零号守则：未记录到使用前的石化值，本次无法等量清除（请检查宝石动作 / 喂食前缀补丁是否生效）。");
                    }
                    else
                    {
                        // After the delay, petrify is held at the pre-use value for up to 3 s. For
                        // example, 40 before the use means any rise above 40 is written back to
                        // 40.
                        _zero = new PendingZero
                        {
                            Target = Mathf.Clamp(before, 0, 100),
                            FireAt = Time.time + ReduceDelay,
                            Until = Time.time + 3f,
                            Stamina = _ruleZeroStamina
                        };
                    }
                }
                else // 自用，以及零关闭时的喂食兼容
                {
                    // Self-use covers this branch, and so does feeding a downed teammate when zero
                    // assist is off.
                    AdjustStatus(character, CharacterAfflictions.STATUSTYPE.Hunger, -_healingHunger);
                    QueueReduce(_healingPetrify);
                }
            }
            else if (gemName == AmuletSuperJump)
            {
                AdjustStatus(character, CharacterAfflictions.STATUSTYPE.Hunger, -_superJumpHunger);
                QueueReduce(_superJumpPetrify);
                BoostStamina(character, _superJumpStamina);
            }
            else if (gemName == AmuletClone)
            {
                AdjustStatus(character, CharacterAfflictions.STATUSTYPE.Hunger, -_cloneHunger);
                QueueReduce(_clonePetrify);
                BoostStamina(character, _cloneStamina);
            }
            else if (gemName == AmuletInfiniteStamina)
            {
                AdjustStatus(character, CharacterAfflictions.STATUSTYPE.Hunger, -_ambitionHunger);
                QueueReduce(_ambitionPetrify);
                BoostStamina(character, _ambitionStamina);
            }

            // Every accepted use is reported, including a normal feed and a skipped zero hold, as
            // "gem|usage number".
            SendToMaster(KindUsageReport, gemName + "|" + ((int)usage).ToString());
        }

        // --- 石化减免 / 归零 ----------------------------------------------

        private void QueueReduce(float amount)
        {
            // Tuning values are fractions scaled to petrify points: 0.15 becomes 15. A zero or
            // negative amount queues nothing.
            int points = Mathf.RoundToInt(Mathf.Max(0f, amount) * 100f);
            if (points <= 0) return;
            if (_reduce == null) _reduce = new PendingReduce();
            // Reductions add up, and each new one pushes the fire time back, so quick uses are
            // applied in one write.
            _reduce.Amount += points;
            _reduce.FireAt = Time.time + ReduceDelay;
        }

        private void TickReduce()
        {
            if (_reduce == null || Time.time < _reduce.FireAt) return;
            Character local = Character.localCharacter;
            // If the character no longer qualifies, the queued reduction is dropped, not deferred.
            if (!IsActiveFor(local)) { _reduce = null; return; }
            int current = GetPetrify(local);
            // For example, current 60 minus a queued 15 gives 45. Results are clamped to 0–100.
            int target = Mathf.Clamp(current - _reduce.Amount, 0, 100);
            if (target != current) local.data.SetPetrify(target);
            _reduce = null;
        }

        private void TickZero()
        {
            if (_zero == null || Time.time < _zero.FireAt) return;
            Character local = Character.localCharacter;
            if (!IsActiveFor(local)) { _zero = null; return; }

            int current = GetPetrify(local);
            // Petrify above the target is written back at most every 0.25 s. NextWrite starts at
            // 0, so the first write happens at once.
            if (current > _zero.Target && Time.time >= _zero.NextWrite)
            {
                local.data.SetPetrify(_zero.Target);
                _zero.NextWrite = Time.time + ZeroCorrectionInterval;
                current = _zero.Target;
            }
            // Stamina is granted once, as soon as petrify is at or below the target.
            if (current <= _zero.Target && !_zero.StaminaApplied)
            {
                BoostStamina(local, _zero.Stamina);
                _zero.StaminaApplied = true;
            }
            // When the window ends, stamina is granted if it has not been yet, with a warning that
            // the target was never reached. The hold then ends.
            if (Time.time >= _zero.Until)
            {
                if (!_zero.StaminaApplied)
                {
                    BoostStamina(local, _zero.Stamina);
                    _zero.StaminaApplied = true;
                    _warning?.Invoke("零号守则：石化未在 3 秒窗口内回到使用前基准（当前 " + current + " > 基准 " + _zero.Target
                        + "），已在窗口结束时兜底发放额外体力（可能受石化上限影响）。");
                }
                _zero = null;
            }
        }

        private static int GetPetrify(Character character)
        {
            // A null character or null data reads as 0, and values are clamped to 0–100.
            return character == null || character.data == null ? 0 : Mathf.Clamp(character.data.petrifyAmount, 0, 100);
        }

        private static void AdjustStatus(Character character, CharacterAfflictions.STATUSTYPE type, float amount)
        {
            if (character == null || character.refs == null || character.refs.afflictions == null) return;
            // Near-zero amounts are skipped, so a tuning value of 0 does nothing.
            if (Mathf.Approximately(amount, 0f)) return;
            character.refs.afflictions.AdjustStatus(type, amount, false);
        }

        private static void BoostStamina(Character character, float amount)
        {
            if (character == null || Mathf.Approximately(amount, 0f)) return;
            character.MoraleBoost(amount, 1);
        }

        private static bool IsDowned(Character character)
        {
            // Downed means fully passed out but not dead.
            return character != null && character.data != null && character.data.fullyPassedOut && !character.data.dead;
        }

        internal static MilesLocalGemUsage UsageOfFeedTarget(Character target)
        {
            // A feed on a downed target takes the zero-hold path in OnGemUsed. Any other target
            // counts as a normal feed.
            return IsDowned(target) ? MilesLocalGemUsage.FeedDowned : MilesLocalGemUsage.FeedNormal;
        }

        private sealed class PendingReduce
        {
            /// <summary>
            /// Total petrify points still to subtract.
            /// </summary>
            public int Amount;
            public float FireAt;
        }

        private sealed class PendingZero
        {
            /// <summary>
            /// Petrify value to hold, the pre-use reading clamped to 0–100.
            /// </summary>
            public int Target;
            public float FireAt;
            public float Until;
            public float NextWrite;
            public float Stamina;
            public bool StaminaApplied;
        }
    }

    public static class MilesLocalClonePatch
    {
        /// <summary>
        /// Reads the action's non-public "item" field. If the field is not found, this stays null
        /// and the hooks that use it do nothing.
        /// </summary>
        private static readonly FieldInfo ItemField = AccessTools.Field(typeof(ItemActionBase), "item");

        /// <summary>
        /// Runs after a clone action. Only a successful clone is reported, and any exception is
        /// swallowed.
        /// </summary>
        public static void Postfix(Action_CloneSelectedItem __instance, bool success)
        {
            try
            {
                if (!success || MilesSoulLocal.Instance == null) return;
                Item item = ItemField == null ? null : ItemField.GetValue(__instance) as Item;
                if (item == null) return;
                MilesSoulLocal.Instance.NotifyGemUsed(item, item.holderCharacter, MilesLocalGemUsage.SelfUse, true);
            }
            catch { }
        }
    }

    public static class MilesLocalGemUsePatch
    {
        private static readonly FieldInfo ItemField = AccessTools.Field(typeof(ItemActionBase), "item");

        /// <summary>
        /// Records petrify before the gem toggles, so the matching postfix can compare against it.
        /// </summary>
        public static void ToggleGemPrefix(AmuletBase __instance)
        {
            var instance = MilesSoulLocal.Instance;
            if (instance != null) instance.SnapshotPreUse(__instance.item);
        }

        public static void ToggleGemPostfix(AmuletBase __instance)
        {
            var instance = MilesSoulLocal.Instance;
            if (instance != null) instance.NotifyGemUsed(__instance.item, __instance.item.holderCharacter, MilesLocalGemUsage.SelfUse);
        }

        public static void HealingGemPrefix(Action_HealingGem __instance)
        {
            FromActionPrefix(__instance);
        }

        public static void SuperJumpPrefix(Action_SuperJumpAmulet __instance)
        {
            FromActionPrefix(__instance);
        }

        public static void HealingGemPostfix(Action_HealingGem __instance)
        {
            FromAction(__instance);
        }

        public static void SuperJumpPostfix(Action_SuperJumpAmulet __instance)
        {
            FromAction(__instance);
        }

        private static void FromActionPrefix(ItemActionBase action)
        {
            var instance = MilesSoulLocal.Instance;
            // A null item is fine here, because SnapshotPreUse returns on null.
            Item item = ItemField == null ? null : ItemField.GetValue(action) as Item;
            if (instance != null) instance.SnapshotPreUse(item);
        }

        private static void FromAction(ItemActionBase action)
        {
            Item item = ItemField == null ? null : ItemField.GetValue(action) as Item;
            if (item == null) return;
            var instance = MilesSoulLocal.Instance;
            if (instance != null) instance.NotifyGemUsed(item, item.holderCharacter, MilesLocalGemUsage.SelfUse);
        }
    }

    public static class MilesLocalFeedPatch
    {
        /// <summary>
        /// Reads the interaction system's non-public current target to find who is being fed.
        /// </summary>
        private static readonly FieldInfo BestCharacterField = AccessTools.Field(typeof(Interaction), "bestCharacter");

        private static Character FeedTarget()
        {
            if (Interaction.instance == null || BestCharacterField == null) return null;
            var bestCharacter = BestCharacterField.GetValue(Interaction.instance) as CharacterInteractible;
            return bestCharacter == null ? null : bestCharacter.character;
        }

        /// <summary>
        /// The usage goes to the postfix through Harmony's __state. Unknown marks "not a feed on a
        /// character", and the postfix then skips.
        /// </summary>
        public static void Prefix(Item __instance, out MilesLocalGemUsage __state)
        {
            __state = MilesLocalGemUsage.Unknown;
            // Only items that can be used on a friend, with a current target, are treated as
            // feeds.
            if (__instance == null || !__instance.canUseOnFriend) return;
            Character target = FeedTarget();
            if (target == null) return;
            __state = MilesSoulLocal.UsageOfFeedTarget(target);
            var instance = MilesSoulLocal.Instance;
            if (instance != null) instance.SnapshotPreUse(__instance);
        }

        public static void Postfix(Item __instance, MilesLocalGemUsage __state)
        {
            // The holder, not the fed target, is passed as the character, since effects apply to
            // the local user.
            if (__state == MilesLocalGemUsage.Unknown || __instance == null) return;
            var instance = MilesSoulLocal.Instance;
            if (instance != null) instance.NotifyGemUsed(__instance, __instance.holderCharacter, __state);
        }
    }
}
