/*
 * Defines animator states as enum-like objects: each static instance pairs a numeric value with an
 * animator trigger name and the character it belongs to. Each constructor call records its
 * instance in a shared per-character table, so all the static fields register themselves, in
 * declaration order, when the class is first used. Init then turns that table, once, into matching
 * value and trigger-name lists for each CharacterID. The None entry holds the lists of every
 * character joined together. GetValues and GetTriggerNames call Init themselves, so callers need
 * no setup step.
 */
using System;
using System.Collections.Generic;
using SollaVik.Utilities;
using UnityEngine;

namespace Egg.Characters {
    public class CharacterStates {

        /// <summary>
        /// Filled only by the constructor, keyed by the character ID as an int; each list holds
        /// trigger name and value pairs in declaration order.
        /// </summary>
        private static Dictionary<int, List<ExtendedEnumHelperClass>> _dataSet;
        /// <summary>
        /// These two lookups are built together by Init and run in parallel: for a given ID, index
        /// i in the value list and index i in the name list describe the same state. E.g. Gilbert
        /// gives 100 paired with "Idle" at index 0.
        /// </summary>
        private static Dictionary<int, List<int>> _valuesByID;
        private static Dictionary<int, List<string>> _triggerNamesByID;

        /// <summary>
        /// States for CharacterID.None are shared states not tied to a single character; their
        /// values sit below the per-character ranges.
        /// </summary>
        public static readonly CharacterStates None = new CharacterStates(0, "None", CharacterID.None);
        public static readonly CharacterStates Run = new CharacterStates(1, "Run", CharacterID.None);
        public static readonly CharacterStates JumpStart = new CharacterStates(2, "Jump_start", CharacterID.None);
        public static readonly CharacterStates JumpMid = new CharacterStates(3, "Jump_mid", CharacterID.None);
        public static readonly CharacterStates JumpEnd = new CharacterStates(4, "Jump_end", CharacterID.None);
        public static readonly CharacterStates Death = new CharacterStates(5, "Death", CharacterID.None);
        public static readonly CharacterStates Idle = new CharacterStates(6, "Idle", CharacterID.None);
        
        /// <summary>
        /// Each character uses its own hundreds range, e.g. Gilbert 100–141. Trigger names repeat
        /// across characters, as with "Idle", so a state is identified by value and ID together.
        /// </summary>
        public static readonly CharacterStates GilbertIdle = new CharacterStates(100, "Idle", CharacterID.Gilbert);
		public static readonly CharacterStates GilbertRun = new CharacterStates(101, "Run", CharacterID.Gilbert);
		public static readonly CharacterStates GilbertJumpStart = new CharacterStates(102, "Jump_start", CharacterID.Gilbert);
		public static readonly CharacterStates GilbertJumpMid = new CharacterStates(103, "Jump_mid", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertJumpRoofImpact = new CharacterStates(104, "Jump_roofimpact", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertJumpEnd = new CharacterStates(105, "Jump_end", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertBounceStart = new CharacterStates(106, "Bounce_start", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertBounceMid = new CharacterStates(107, "Bounce_mid", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertEdgeHangStart = new CharacterStates(108, "EdgeHang_start", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertEdgeHangJump = new CharacterStates(109, "EdgeHang_jump", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertArmHangStart = new CharacterStates(110, "ArmHang_start", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertArmHangJump = new CharacterStates(111, "ArmHang_jump", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertNewAbility = new CharacterStates(112, "NewAbility", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertRunFlip = new CharacterStates(113, "RunFlip_start", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertDeath = new CharacterStates(114, "DeathPuke", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertWallIdle = new CharacterStates(115, "WallIdle", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertWallSlide = new CharacterStates(116, "WallSlide_start", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertWallSlideEnd = new CharacterStates(117, "WallSlide_end", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertWallSlideJump = new CharacterStates(118, "WallSlide_jump", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertStickyRoofStart = new CharacterStates(119, "StickyRoof_start", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertStickyRoofJump = new CharacterStates(120, "StickyRoof_jump", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertStickyWallStart = new CharacterStates(121, "StickyWall_start", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertStickyWallJump = new CharacterStates(122, "StickyWall_jump", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertSwimmingStart = new CharacterStates(123, "Swimming_start", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertSwimmingEnd = new CharacterStates(124, "Swimming_end", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertJetpackStart = new CharacterStates(125, "Jetpack_start", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertHairDefault = new CharacterStates(126, "Hair_default", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertHairSticky = new CharacterStates(127, "Hair_sticky", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertHairFire = new CharacterStates(128, "Hair_fire", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertHairRainbow = new CharacterStates(129, "Hair_rainbow", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertHairLightning = new CharacterStates(130, "Hair_lightning", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertWarpIn = new CharacterStates(131, "WarpIn", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertWarpOut = new CharacterStates(132, "WarpOut", CharacterID.Gilbert);
        
        public static readonly CharacterStates GilbertEnterNest = new CharacterStates(133, "EnterNest", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertExitNest = new CharacterStates(134, "ExitNest", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertIntroJumpLand = new CharacterStates(135, "Intro_Jump_land", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertIntroSlide = new CharacterStates(136, "Intro_slide", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertStunBounce = new CharacterStates(137, "StunnedBounce", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertStunBounceEnd = new CharacterStates(138, "StunnedBounce_end", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertHairLightningAbility = new CharacterStates(139, "Hair_lightningability", CharacterID.Gilbert);
        public static readonly CharacterStates GilbertHairRainbowJetpack = new CharacterStates(140, "Hair_rainbowjetpack", CharacterID.Gilbert);

        public static readonly CharacterStates GilbertEndGameSwirl = new CharacterStates(141, "EndGameSwirl", CharacterID.Gilbert);

		/// <summary>
		/// Ability egg states; CrackTop and CrackBody are forced in turn while an ability egg is
		/// killed.
		/// </summary>
		public static readonly CharacterStates AbilityEggCrack = new CharacterStates(200, "CrackOpen", CharacterID.AbilityEgg);
        public static readonly CharacterStates AbilityEggCrackTop = new CharacterStates(201, "CrackTop", CharacterID.AbilityEgg);
        public static readonly CharacterStates AbilityEggCrackBody = new CharacterStates(202, "CrackBody", CharacterID.AbilityEgg);

        public static readonly CharacterStates PunkerGuyChargeStart = new CharacterStates(300, "Charge_start", CharacterID.PunkerGuy);
        public static readonly CharacterStates PunkerGuyChargeEnd = new CharacterStates(301, "Charge_end", CharacterID.PunkerGuy);
        public static readonly CharacterStates PunkerGuyHeadbang = new CharacterStates(302, "Headbang", CharacterID.PunkerGuy);
        public static readonly CharacterStates PunkerGuyHeadbangStuck = new CharacterStates(303, "Headbang_stuck", CharacterID.PunkerGuy);
        public static readonly CharacterStates PunkerGuyGetHit = new CharacterStates(304, "GetHit", CharacterID.PunkerGuy);
        public static readonly CharacterStates PunkerGuyUnstuck = new CharacterStates(305, "Unstuck", CharacterID.PunkerGuy);

        public static readonly CharacterStates EggShooterShot = new CharacterStates(400, "Shoot", CharacterID.EggShooter);

        public static readonly CharacterStates EggCrusherCrackOpen = new CharacterStates(500, "CrackOpen", CharacterID.EggCrusher);
        public static readonly CharacterStates EggCrusherAttack = new CharacterStates(501, "Smash_start", CharacterID.EggCrusher);
        public static readonly CharacterStates EggCrusherVulnerable = new CharacterStates(502, "Smash_vulnerable", CharacterID.EggCrusher);
        public static readonly CharacterStates EggCrusherAttackComplete = new CharacterStates(503, "Smash_end", CharacterID.EggCrusher);

        public static readonly CharacterStates ClubGuyIdleAngry = new CharacterStates(600, "IdleAngry", CharacterID.ClubGuy);
        public static readonly CharacterStates ClubGuyRunAngry = new CharacterStates(601, "RunAngry", CharacterID.ClubGuy);
        public static readonly CharacterStates ClubGuySmash = new CharacterStates(602, "Smash (Not in use)", CharacterID.ClubGuy);
        public static readonly CharacterStates ClubGuyThrowUp = new CharacterStates(603, "ThrowUp", CharacterID.ClubGuy);
        public static readonly CharacterStates ClubGuyThrowUpAngry = new CharacterStates(604, "ThrowUpAngry", CharacterID.ClubGuy);
        public static readonly CharacterStates ClubGuyThrowUpToLoop = new CharacterStates(605, "ThrowUpToLoop", CharacterID.ClubGuy);
        public static readonly CharacterStates ClubGuyAttackDown = new CharacterStates(606, "AttackDown", CharacterID.ClubGuy);
        public static readonly CharacterStates ClubGuyAttackDownAngry = new CharacterStates(607, "AttackDownAngry", CharacterID.ClubGuy);
        public static readonly CharacterStates ClubGuyGetHit = new CharacterStates(608, "GetHit", CharacterID.ClubGuy);

        /// <summary>
        /// Values are grouped per character ID, so these sit apart from the ClubGuy states with the
        /// same numbers in the per-character lists; only the combined None list holds both sets.
        /// </summary>
        public static readonly CharacterStates MegaChickenStompStart = new CharacterStates(600, "Stomp_start", CharacterID.MegaChickenLegs);
        public static readonly CharacterStates MegaChickenStompEnd = new CharacterStates(601, "Stomp_end", CharacterID.MegaChickenLegs);
        public static readonly CharacterStates MegaChickenStuck = new CharacterStates(602, "Stuck", CharacterID.MegaChickenLegs);

        /// <summary>
        /// Setters are protected, so a state's value, name and owner are fixed once the constructor
        /// has run.
        /// </summary>
        public string triggerName { get; protected set; }
        public int value { get; protected set; }
        public CharacterID characterID { get; protected set; }

        /// <summary>
        /// The constructor is protected, so new states come only from this class or subclasses.
        /// _dataSet has no initializer, so the first instance built creates it here.
        /// </summary>
        protected CharacterStates(int value, string triggerName, CharacterID characterID)
        {
            this.value = value;
            this.triggerName = triggerName;
            this.characterID = characterID;

            if (_dataSet == null)
                _dataSet = new Dictionary<int, List<ExtendedEnumHelperClass>>();

            int id = (int)characterID;
            // Appending keeps declaration order, which becomes the list order returned by
            // GetValues and GetTriggerNames.
            if (_dataSet.ContainsKey(id))
            {
                _dataSet[id].Add(new ExtendedEnumHelperClass(triggerName, value));
            }
            else
            {
                _dataSet.Add(id, new List<ExtendedEnumHelperClass>() { new ExtendedEnumHelperClass(triggerName, value) });
            }
        }

        /// <summary>
        /// Checking _valuesByID makes this run once; later calls return at once, and states
        /// constructed afterwards are not added to the lookups.
        /// </summary>
        public static void Init()
        {
            if (_valuesByID != null)
            {
                return;
            }

            _valuesByID = new Dictionary<int, List<int>>();
            _triggerNamesByID = new Dictionary<int, List<string>>();

            List<int> allValues = new List<int>();
            List<string> allTriggerNames = new List<string>();

            // Every defined CharacterID gets an entry, so lookups by any defined enum value find a
            // list even when that character has no states.
            CharacterID[] ids = (CharacterID[])Enum.GetValues(typeof(CharacterID));
            foreach (CharacterID id in ids)
            {
                int idInt = (int)id;

                List<int> values = new List<int>();
                List<string> triggerNames = new List<string>();

                if (!CheckValidity(id, idInt))
                {
                    // An ID with no states also gets an empty _dataSet entry, so code reading
                    // _dataSet directly finds a list for it.
                    _dataSet.Add(idInt, new List<ExtendedEnumHelperClass>()); //create empty entry to prevent null pointer on some functions (mostly debug)
                    _valuesByID.Add(idInt, values);
                    _triggerNamesByID.Add(idInt, triggerNames);
                    continue;
                }
                List<ExtendedEnumHelperClass> data = _dataSet[idInt];

                int dataCount = data.Count;
                for (int i = 0; i < dataCount; i++)
                {
                    ExtendedEnumHelperClass state = data[i];
                    values.Add(state.value);
                    triggerNames.Add(state.name);
                }

                // None's own lists are not stored here because its slot is filled with the
                // combined lists at the end; adding it twice would throw on the duplicate key. Its
                // own states are still included in the combined lists.
                if (id != CharacterID.None)
                {
                    _valuesByID.Add(idInt, values);
                    _triggerNamesByID.Add(idInt, triggerNames);
                }

                allValues.AddRange(values);
                allTriggerNames.AddRange(triggerNames);
            }

            // The combined lists follow enum order and then declaration order, e.g. None's values
            // 0–6, then the next character's values.
            _valuesByID.Add((int)CharacterID.None, allValues);
            _triggerNamesByID.Add((int)CharacterID.None, allTriggerNames);
        }

        /// <summary>
        /// Returns the cached list itself, not a copy, so changing it changes every later result.
        /// An int cast to CharacterID that is not a defined member has no entry and throws
        /// KeyNotFoundException.
        /// </summary>
        public static List<int> GetValues(CharacterID id)
        {
            Init();

            return _valuesByID[(int)id];
        }

        public static List<string> GetTriggerNames(CharacterID id)
        {
            Init();

            return _triggerNamesByID[(int)id];
        }

        /// <summary>
        /// Returning the trigger name lets a state be used directly as an animator trigger string,
        /// e.g. GilbertRun gives "Run".
        /// </summary>
        public override string ToString()
        {
            return triggerName;
        }

        /// <summary>
        /// True only when at least one state was constructed with this ID.
        /// </summary>
        private static bool CheckValidity(CharacterID id, int idInt)
        {
            if (!_dataSet.ContainsKey(idInt))
                return false;

            return true;
        }
    }
}
