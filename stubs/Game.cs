// Stand-in for the game that loads the mod, not the game itself: written from what our code calls.
// Its characters, items, gem actions and UI hold state and nothing more; what a gem does in the game
// is not part of it. The methods that our Harmony patches hook are NoInlining, so that no patch is
// inlined away.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Photon.Pun;
using TMPro;
using UnityEngine;

namespace Peak
{
    public static class GameHandler
    {
        /// <summary>Set by the host while a gameplay scene is loaded.</summary>
        public static bool IsInGameplayScene { get; set; }
    }
}

public class Character : MonoBehaviour
{
    public static Character localCharacter;

    public PhotonView photonView;
    public CharacterData data = new CharacterData();
    public CharacterRefs refs = new CharacterRefs();

    public void MoraleBoost(float staminaAmount, int playerCount) => data.extraStamina += staminaAmount;
}

public class CharacterData
{
    public bool fullyPassedOut;
    public bool dead;
    public float extraStamina;

    /// <summary>Petrification from 0 to 100.</summary>
    public int petrifyAmount { get; private set; }

    public void SetPetrify(int amount) => petrifyAmount = Math.Clamp(amount, 0, 100);
}

public class CharacterRefs
{
    public CharacterAfflictions afflictions = new CharacterAfflictions();
}

public class CharacterAfflictions
{
    public enum STATUSTYPE { Hunger }

    private readonly float[] _status = new float[Enum.GetValues<STATUSTYPE>().Length];

    public float GetCurrentStatus(STATUSTYPE type) => _status[(int)type];

    /// <summary>Each status stays between 0 and 1.</summary>
    public void AdjustStatus(STATUSTYPE type, float amount, bool fromRPC) =>
        _status[(int)type] = Math.Clamp(_status[(int)type] + amount, 0f, 1f);
}

public class Item : MonoBehaviour
{
    public ushort itemID;
    public Character holderCharacter;
    public bool canUseOnFriend;

    /// <summary>Feeds this item to the teammate that Interaction has in sight.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FeedItem() { }
}

public static class ItemDatabase
{
    private static readonly Dictionary<ushort, Item> Prefabs = new Dictionary<ushort, Item>();

    public static void Add(Item prefab) => Prefabs[prefab.itemID] = prefab;

    public static bool TryGetItem(ushort itemID, out Item item) => Prefabs.TryGetValue(itemID, out item);
}

/// <summary>An action on an item's GameObject, run when the item is used; the Item goes on first.</summary>
public class ItemActionBase : MonoBehaviour
{
    protected Item item;

    protected virtual void Awake() => item = GetComponent<Item>();

    public virtual void RunAction() { }
}

public class Action_HealingGem : ItemActionBase
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void RunAction() { }
}

public class Action_SuperJumpAmulet : ItemActionBase
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void RunAction() { }
}

public class Action_CloneSelectedItem : ItemActionBase
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FinishClone(bool success) { }
}

public class AmuletBase : MonoBehaviour
{
    public Item item;
    public bool isOn;

    protected virtual void Awake() => item = GetComponent<Item>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Toggle() => isOn = !isOn;
}

public class Interaction : MonoBehaviour
{
    public static Interaction instance;

    private CharacterInteractible bestCharacter;

    private void Awake() => instance = this;

    /// <summary>The host's side: the teammate the local player looks at.</summary>
    public void LookAt(CharacterInteractible target) => bestCharacter = target;
}

public class CharacterInteractible : MonoBehaviour
{
    public Character character;
}

public class FontFallbackSwapper : MonoBehaviour
{
    public static FontFallbackSwapper instance;

    public TMP_FontAsset mainBaseFont;

    private void Awake() => instance = this;
}

public class PlayerName : MonoBehaviour
{
    public TMP_Text text;
}
