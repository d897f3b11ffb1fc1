/*
 * Drives gem use for a class-26 player. Hunger and extra stamina change at once, a usage report
 * goes out, and the petrification drop lands after a short delay. ZeroRuleTests adds a teammate
 * the player looks at, to check feeding a healing gem with the zero rule on or off.
 */
using System.Linq;
using RollOfTheScout.Shared;
using UnityEngine;
using Xunit;

namespace RollOfTheScout.Tests
{
    public class GemTests : RoomTest
    {
        private const byte Report = MilesSoulLocal.KindUsageReport;

        public GemTests() => FromMaster(State);

        /// <summary>
        /// Each row's numbers are that gem's State fields, with petrification times 100. For
        /// healing, hunger goes 0.5 → 0.39, stamina stays 0, and petrification goes 60 → 50 after
        /// 0.4 s but not at 0.3 s. Self-use is reported as the gem name with usage 0.
        /// </summary>
        [Theory]
        [InlineData("Amulet_Healing", 10, 0.11f, 0f)]
        [InlineData("Amulet_SuperJump", 20, 0.12f, 0.30f)]
        [InlineData("Amulet_Clone", 25, 0.13f, 0.35f)]
        [InlineData("Amulet_InfiniteStamina", 15, 0.14f, 0.40f)]
        public void EachGemLowersHungerThenPetrificationGrantsStaminaAndIsReported(string gem, int petrify, float hunger, float stamina)
        {
            Use(gem);
            Assert.Equal(0.5f - hunger, Hunger, 3);
            Assert.Equal(stamina, Player.data.extraStamina, 3);
            Assert.Equal((Report, gem + "|0"), (Sent.Last().Kind, Sent.Last().Data));
            Engine.Step(0.3f);
            Assert.Equal(60, Player.data.petrifyAmount);
            Engine.Step(0.1f);
            Assert.Equal(60 - petrify, Player.data.petrifyAmount);
        }

        [Fact]
        public void OneUseReportedByTwoPatchesCountsOnceAndUsesInsideTheDelayAddUp()
        {
            GameObject healing = Gem(MilesSoulLocal.AmuletHealing).gameObject;
            // Toggle and RunAction on the same healing gem count as one use: one report, and
            // hunger lowered by 0.11 only once.
            healing.AddComponent<AmuletBase>().Toggle();
            healing.AddComponent<Action_HealingGem>().RunAction();
            Assert.Equal(1, Count(Report));
            Assert.Equal(0.39f, Hunger, 3);

            Engine.Step(0.2f);
            // Healing was used 0.2 s earlier. The second use restarts the delay, so at 0.5 s
            // nothing has dropped yet, and at 0.6 s both drops land together: 60 − 10 − 20 = 30.
            Use(MilesSoulLocal.AmuletSuperJump);
            Engine.Step(0.3f);
            Assert.Equal(60, Player.data.petrifyAmount);
            Engine.Step(0.1f);
            Assert.Equal(30, Player.data.petrifyAmount);

            Use(MilesSoulLocal.AmuletHealing);
            // A new healing gem is a new use, so the count reaches 3.
            Assert.Equal(3, Count(Report));
        }

        [Fact]
        public void AFailedCloneIsIgnored()
        {
            Gem(MilesSoulLocal.AmuletClone).gameObject.AddComponent<Action_CloneSelectedItem>().FinishClone(false);
            Engine.Step(0.4f);
            Assert.Equal(0, Count(Report));
            Assert.Equal((60, 0.5f, 0f), (Player.data.petrifyAmount, Hunger, Player.data.extraStamina));
        }
    }

    public class ZeroRuleTests : RoomTest
    {
        private readonly Character _teammate = new GameObject("Teammate").AddComponent<Character>();

        public ZeroRuleTests()
        {
            var interactible = _teammate.gameObject.AddComponent<CharacterInteractible>();
            interactible.character = _teammate;
            // Points the Interaction at the teammate's interactible, giving fed gems a teammate
            // whose downed flag each test sets.
            new GameObject("Interaction").AddComponent<Interaction>().LookAt(interactible);
        }

        [Fact]
        public void AHealingGemFedToADownedTeammateHoldsPetrificationForThreeSecondsAndGrantsStaminaOnce()
        {
            FromMaster(State);
            _teammate.data.fullyPassedOut = true;
            Gem(MilesSoulLocal.AmuletHealing).FeedItem();
            // Petrification raised to 75 after the feed is undone by 0.4 s, back to the 60 it was
            // before. 70 at 0.7 s is undone too, but 80 set past three seconds stays.
            Player.data.SetPetrify(75);
            Engine.Step(0.4f);
            Assert.Equal(60, Player.data.petrifyAmount);
            Assert.Equal(0.5f, Player.data.extraStamina, 3);
            Player.data.SetPetrify(70);
            Engine.Step(0.3f);
            Assert.Equal(60, Player.data.petrifyAmount);
            Engine.Step(2.4f);
            Player.data.SetPetrify(80);
            Engine.Step(0.3f);
            Assert.Equal(80, Player.data.petrifyAmount);
            // The 0.5 stamina comes from the State's last field and is granted once. Feeding a
            // downed teammate costs no hunger and is reported as usage 2.
            Assert.Equal(0.5f, Player.data.extraStamina, 3);
            Assert.Equal(0.5f, Hunger, 3);
            Assert.Equal("Amulet_Healing|2", Sent.Single(s => s.Kind == MilesSoulLocal.KindUsageReport).Data);
        }

        [Fact]
        public void WithoutASnapshotTheZeroRuleOnlyWarns()
        {
            FromMaster(State);
            _teammate.data.fullyPassedOut = true;
            // Calling NotifyGemUsed directly skips the FeedItem patch, so no snapshot exists. A
            // warning is logged and petrification is left alone, yet the use is still reported.
            string log = Logged(() => MilesSoulLocal.Instance.NotifyGemUsed(Gem(MilesSoulLocal.AmuletHealing), Player, MilesLocalGemUsage.FeedDowned));
            Assert.Contains("[Warning:RollOfTheScoutClient]", log);
            Player.data.SetPetrify(75);
            Engine.Step(0.5f);
            Assert.Equal((75, 0f), (Player.data.petrifyAmount, Player.data.extraStamina));
            Assert.Equal("Amulet_Healing|2", Sent.Last().Data);
        }

        [Theory]
        [InlineData(false, "1", 0.5f, 60, "|1")]
        [InlineData(true, "0", 0.39f, 50, "|2")]
        public void AnAwakeTeammateGetsNoClassEffectAndWithTheRuleOffFeedingHealsLikeSelfUse(bool downed, string rule, float hunger, int petrify, string usage)
        {
            string[] fields = State.Split('|');
            // Field 12 of the State is the zero rule flag.
            fields[12] = rule;
            FromMaster(string.Join("|", fields));
            _teammate.data.fullyPassedOut = downed;
            Gem(MilesSoulLocal.AmuletHealing).FeedItem();
            Engine.Step(0.4f);
            Assert.Equal((petrify, 0f), (Player.data.petrifyAmount, Player.data.extraStamina));
            Assert.Equal(hunger, Hunger, 3);
            Assert.Equal("Amulet_Healing" + usage, Sent.Last().Data);
        }
    }
}
