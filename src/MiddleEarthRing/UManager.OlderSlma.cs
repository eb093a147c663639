/*
 * Registers one custom faction, eight units and their weapons, abilities, unit bases, clothing,
 * projectiles, effects and explosions, then tunes those objects through a set of Set methods. Init
 * loads each asset by name with MUTI.LoBuGaOb and adds it to UPool.MyPool. Items also get one
 * shared category string through MUTI.ItemCat.SetTag. SetBlueprint, SetUnits, SetWeapon,
 * SetCombatMove, SetEffects and SetExplosion later pick their targets by comparing against
 * UPool.MyPool.GetObject with the same names. Init therefore has to run before them, and the name
 * strings must match in both places. Several of these methods also wire assets to each other, such
 * as the warhammer spawning an explosion that applies the Soulsfire effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiddleEarthRingCustomScripts;
using Landfall.TABS;
using UnityEngine.Events;
using DM;
using Uti;
using SLMA;
using Unity.Entities;
using Landfall.TABS.AI.Components;
using Landfall.TABS.AI;
using Landfall.TABS.AI.Components.Modifiers;

namespace MiddleEarthRing
{
    /// <summary>
    /// Has no instance state; comment is its only static field. Each Set method with a body picks
    /// its targets either by a unit name string or by reference equality with an object fetched
    /// from UPool.MyPool, so renaming an asset means changing every string that refers to it.
    /// </summary>
    public static class UManager
    {
        /// <summary>
        /// Assigned only inside Init, where each write acts as a section heading in the source.
        /// After Init returns it holds the last divider string. Nothing in this class reads it
        /// back.
        /// </summary>
        public static string comment;
        /// <summary>
        /// Runs the registrations in a fixed order. The faction comes first because the unit
        /// creation calls right after it take it as an argument. Pooled assets follow, grouped by
        /// kind. Nothing here links assets to each other; that happens in the Set methods, which
        /// fetch the objects again by the names used here.
        /// </summary>
        public static void Init(LandfallContentDatabase db)
        {
            #region Setting
            // Each triple of assignments is a visual divider plus a title; the values overwrite
            // one another and have no effect on the registration.
            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Custom Object";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Shared by every IDChecker call below for weapons, abilities, unit bases, props and
            // projectiles. The faction call and the Move_GolemCarve call are the only ones that
            // pass their own literals instead.
            int id = 528982253;

            // Loaded once and reused as the sprite for every item, ability, unit base, prop and
            // projectile added below. Effects and explosions are added without a sprite.
            Sprite modLogo = MUTI.LoBuTex2Sprite("MiddleEarthRingItemLogoTexture");

            // Every object passed through MUTI.ItemCat.SetTag receives this same tag. Projectiles,
            // effects and explosions are added to the pool without it.
            string itemCategory = "Middle Earth Ring";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Customizing Faction";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // SLMATool.CreateFaction gets the name, null, an icon sprite and an IDChecker result.
            // The returned faction is passed through MUTI.SetFactionHidden before it is stored.
            // The same local is then handed to seven of the eight CreateUnit calls, so it must
            // exist before them.
            Faction faction = MUTI.SetFactionHidden
            (
                SLMATool.CreateFaction
                (
                    "Immortal Warlords",
                    null,
                    MUTI.LoBuTex2Sprite("Nordic_warlord"),
                    MUTI.IDChecker(AssetType.Faction, 12435343)
                )
            );

            // RGB of 0.5, 0.3 and 0.1 with alpha left at the Color constructor's default of 1.
            faction.m_FactionColor = new Color(0.5f, 0.3f, 0.1f);

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Custom Units";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Each CreateUnit call passes a display name, null, the faction and an icon sprite.
            // The display names are the exact strings SetBlueprint compares against
            // unit.Entity.Name and that SetCombatMove uses as SLMATool.SLMADic keys, so all three
            // places must change together.
            SLMATool.CreateUnit("Ancient Warrior", null, faction, MUTI.LoBuTex2Sprite("Ancient_Sword_Shield_Soldier"));

            SLMATool.CreateUnit("Ancient Archer", null, faction, MUTI.LoBuTex2Sprite("Ancient_Archers"));

            SLMATool.CreateUnit("Stone Man", null, faction, MUTI.LoBuTex2Sprite("Golem"));

            SLMATool.CreateUnit("Semi-Undead Blacksmith", null, faction, MUTI.LoBuTex2Sprite("Half-Revenant_Smith"));

            SLMATool.CreateUnit("Half-Undead Warrior", null, faction, MUTI.LoBuTex2Sprite("Half-Revenant_Warrior"));

            SLMATool.CreateUnit("Warlord Necromancer", null, faction, MUTI.LoBuTex2Sprite("Necromancer"));

            SLMATool.CreateUnit("Warlord Commander", null, faction, MUTI.LoBuTex2Sprite("Warlord_Monitor"));

            // Unlike the other seven units, this one is not placed in the new faction. It goes
            // into an existing faction looked up under "factions" and "FantasyEvil" in
            // SLMALoader.SDic. The lookup is cast to Faction and passed through
            // MUTI.SetFactionHidden like the custom one.
            SLMATool.CreateUnit("Black Swordsman", null, MUTI.SetFactionHidden((Faction)SLMALoader.SDic["factions"]["FantasyEvil"]), MUTI.LoBuTex2Sprite("icon_guts"));

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Custom Weapons";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Each block nests two calls. AddObject runs first with the pool name, the loaded
            // GameObject, hide and HideFlags.DontSave, the logo sprite and an IDChecker result for
            // AssetType.Weapon. Its return value is then tagged with itemCategory. The pool name
            // is the key that GetObject and the Set methods use later.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "ChoppedSteelSlasherSword", MUTI.LoBuGaOb("ChoppedSteelSlasherSword"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "FirefistPunch", MUTI.LoBuGaOb("FirefistPunch"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "IronworkerHammer", MUTI.LoBuGaOb("IronworkerHammer"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "UndeadBook", MUTI.LoBuGaOb("UndeadBook"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "UndeadStaff", MUTI.LoBuGaOb("UndeadStaff"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "SimpleHeavyAxe", MUTI.LoBuGaOb("SimpleHeavyAxe"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientArcherBow", MUTI.LoBuGaOb("AncientArcherBow"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorShield", MUTI.LoBuGaOb("AncientWarriorShield"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSword", MUTI.LoBuGaOb("AncientWarriorSword"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            // SetBlueprint gives this weapon to Black Swordsman, and SetWeapon adds
            // WeaponUnstuckBehaviour to it.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "GutsDragonslayer", MUTI.LoBuGaOb("GutsDragonslayer"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            // SetWeapon rewires this weapon. Its MeleeWeaponAddEffect gets the
            // DamageOverTimeEffect found in Eff_SoulsfireChange, and its SpawnObject is pointed at
            // Exp_UndeadWarhammer. Both of those assets are registered further down in Init.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "UndeadWarhammer", MUTI.LoBuGaOb("UndeadWarhammer"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            // Receives exactly the same rewiring in SetWeapon as UndeadWarhammer, so both need a
            // MeleeWeaponAddEffect and a SpawnObject somewhere in their hierarchy.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "UndeadWarhammerSideway", MUTI.LoBuGaOb("UndeadWarhammerSideway"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Weapon, id)
                ), itemCategory
            );

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Custom Abilities";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Abilities follow the same nested pattern with AssetType.Ability. They are attached
            // to units through objectsToSpawnAsChildren in SetBlueprint, and several receive extra
            // components in SetCombatMove.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_BackpoofDodge", MUTI.LoBuGaOb("Move_BackpoofDodge"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_HellfireAppraisal", MUTI.LoBuGaOb("Move_HellfireAppraisal"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            // SetCombatMove adds a RandomUnitBlueprintSpawner to this move that draws from the
            // Semi-Undead Blacksmith and Half-Undead Warrior blueprints. Warlord Commander carries
            // it.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_SummonReinforcement", MUTI.LoBuGaOb("Move_SummonReinforcement"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_GrapplingCharge", MUTI.LoBuGaOb("Move_GrapplingCharge"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            // The only ability whose IDChecker call uses a literal instead of the shared id.
            // SetCombatMove later points its child UnitSpawner at the Stone Man blueprint.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_GolemCarve", MUTI.LoBuGaOb("Move_GolemCarve"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, 32523324)
                ), itemCategory
            );

            // Shared by three units: Semi-Undead Blacksmith, Half-Undead Warrior and Warlord
            // Commander. SetCombatMove adds HardenedBodyPassiveMovement to the single pooled
            // object that all three reference.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_HardenedBodyPassive", MUTI.LoBuGaOb("Move_HardenedBodyPassive"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_SoulsAttackCommand", MUTI.LoBuGaOb("Move_SoulsAttackCommand"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            // Used only by Stone Man. SetCombatMove adds HardRockPassiveMovement with its own
            // indication object.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_HardRockPassive", MUTI.LoBuGaOb("Move_HardRockPassive"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_StrugglerPassive", MUTI.LoBuGaOb("Move_StrugglerPassive"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_BattlefieldExperience", MUTI.LoBuGaOb("Move_BattlefieldExperience"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_JumpSlam", MUTI.LoBuGaOb("Move_JumpSlam"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_StrongParry", MUTI.LoBuGaOb("Move_StrongParry"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_BigSlash", MUTI.LoBuGaOb("Move_BigSlash"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_RollBody", MUTI.LoBuGaOb("Move_RollBody"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Move_ForwardCharge", MUTI.LoBuGaOb("Move_ForwardCharge"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Ability, id)
                ), itemCategory
            );

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Custom Unit Bases";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Unit bases use AssetType.UnitBase. SetBlueprint assigns them to unit.UnitBase, and
            // SetUnits recognises units built from them by comparing gameObject names with these
            // pooled objects' names.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Humanoid_Undead_Buff", MUTI.LoBuGaOb("Humanoid_Undead_Buff"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.UnitBase, id)
                ), itemCategory
            );

            // Used as the base for Warlord Necromancer. In SetUnits it gets the same death-event
            // setup as AncientArcherBase.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HumanoidRottenBase", MUTI.LoBuGaOb("HumanoidRottenBase"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.UnitBase, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "StoneMan_UnitBase", MUTI.LoBuGaOb("StoneMan_UnitBase"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.UnitBase, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientArcherBase", MUTI.LoBuGaOb("AncientArcherBase"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.UnitBase, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "Humanoid_Buff", MUTI.LoBuGaOb("Humanoid_Buff"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.UnitBase, id)
                ), itemCategory
            );

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Custom Clothing";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Clothing is added with AssetType.Prop. Each unit's m_props array in SetBlueprint
            // lists its pieces by these pool names. A misspelt name there fetches a different
            // object or none at all, so the names have to match exactly.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "SpawnEyes_Ancient", MUTI.LoBuGaOb("SpawnEyes_Ancient"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitChestplate", MUTI.LoBuGaOb("AncientWarriorSuitChestplate"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitGauntlet", MUTI.LoBuGaOb("AncientWarriorSuitGauntlet"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitShawl", MUTI.LoBuGaOb("AncientWarriorSuitShawl"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );
            
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitArmArmor", MUTI.LoBuGaOb("AncientWarriorSuitArmArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitPants", MUTI.LoBuGaOb("AncientWarriorSuitPants"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitMask", MUTI.LoBuGaOb("AncientWarriorSuitMask"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitHemming", MUTI.LoBuGaOb("AncientWarriorSuitHemming"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitShirt", MUTI.LoBuGaOb("AncientWarriorSuitShirt"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitCalfArmor", MUTI.LoBuGaOb("AncientWarriorSuitCalfArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientWarriorSuitShoe", MUTI.LoBuGaOb("AncientWarriorSuitShoe"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientCalfArmor", MUTI.LoBuGaOb("AncientCalfArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientMetalHandguard", MUTI.LoBuGaOb("AncientMetalHandguard"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientArmletHandarmor", MUTI.LoBuGaOb("AncientArmletHandarmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BrokenAncientShoulderArmor", MUTI.LoBuGaOb("BrokenAncientShoulderArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientShoulderArmor", MUTI.LoBuGaOb("AncientShoulderArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientShoulderMetalArmor", MUTI.LoBuGaOb("AncientShoulderMetalArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientArcherQuiver", MUTI.LoBuGaOb("AncientArcherQuiver"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientArcherHelmet", MUTI.LoBuGaOb("AncientArcherHelmet"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "AncientArcherHemming", MUTI.LoBuGaOb("AncientArcherHemming"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "StoneManArmGuard", MUTI.LoBuGaOb("StoneManArmGuard"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "StoneManCalfArmor", MUTI.LoBuGaOb("StoneManCalfArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "StoneManHemming", MUTI.LoBuGaOb("StoneManHemming"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "StoneManLeash", MUTI.LoBuGaOb("StoneManLeash"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "StoneManPant", MUTI.LoBuGaOb("StoneManPant"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            // The seven Blacksmith pieces are listed in SetBlueprint in a different order from the
            // order they are registered here. The pool lookup is by name, so registration order
            // does not affect which piece a unit receives.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadBlacksmithApronsNBelt", MUTI.LoBuGaOb("HalfUndeadBlacksmithApronsNBelt"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadBlacksmithTrunks", MUTI.LoBuGaOb("HalfUndeadBlacksmithTrunks"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadBlacksmithMask", MUTI.LoBuGaOb("HalfUndeadBlacksmithMask"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadBlacksmithWristband", MUTI.LoBuGaOb("HalfUndeadBlacksmithWristband"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadBlacksmithThighArmor", MUTI.LoBuGaOb("HalfUndeadBlacksmithThighArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadBlacksmithCalf", MUTI.LoBuGaOb("HalfUndeadBlacksmithCalf"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadBlacksmithAnvil", MUTI.LoBuGaOb("HalfUndeadBlacksmithAnvil"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            // One of three SpawnEyes props. Each is placed first in its unit's m_props: Ancient
            // Warrior, Half-Undead Warrior and Black Swordsman.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "SpawnEyes_HalfUndead", MUTI.LoBuGaOb("SpawnEyes_HalfUndead"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadWarriorElbowArmor", MUTI.LoBuGaOb("HalfUndeadWarriorElbowArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadWarriorHair", MUTI.LoBuGaOb("HalfUndeadWarriorHair"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadWarriorCalfArmor", MUTI.LoBuGaOb("HalfUndeadWarriorCalfArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadWarriorArmGuard", MUTI.LoBuGaOb("HalfUndeadWarriorArmGuard"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadWarriorPants", MUTI.LoBuGaOb("HalfUndeadWarriorPants"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadWarriorHelmet", MUTI.LoBuGaOb("HalfUndeadWarriorHelmet"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadWarriorWristBand", MUTI.LoBuGaOb("HalfUndeadWarriorWristBand"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadWarriorHemming", MUTI.LoBuGaOb("HalfUndeadWarriorHemming"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "HalfUndeadWarriorArrowWounds", MUTI.LoBuGaOb("HalfUndeadWarriorArrowWounds"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordNecromancerPants", MUTI.LoBuGaOb("WarlordNecromancerPants"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordNecromancerPennant", MUTI.LoBuGaOb("WarlordNecromancerPennant"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordNecromancerRing", MUTI.LoBuGaOb("WarlordNecromancerRing"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordNecromancerOutwear", MUTI.LoBuGaOb("WarlordNecromancerOutwear"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordNecromancerSpikes", MUTI.LoBuGaOb("WarlordNecromancerSpikes"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordNecromancerShoulderArmor", MUTI.LoBuGaOb("WarlordNecromancerShoulderArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordNecromancerHemming", MUTI.LoBuGaOb("WarlordNecromancerHemming"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderThighArmor", MUTI.LoBuGaOb("WarlordCommanderThighArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderElbowArmor", MUTI.LoBuGaOb("WarlordCommanderElbowArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderKneeArmor", MUTI.LoBuGaOb("WarlordCommanderKneeArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderPants", MUTI.LoBuGaOb("WarlordCommanderPants"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderFingerhookGloves", MUTI.LoBuGaOb("WarlordCommanderFingerhookGloves"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderBackFur", MUTI.LoBuGaOb("WarlordCommanderBackFur"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderHemming", MUTI.LoBuGaOb("WarlordCommanderHemming"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderHelmetArmor", MUTI.LoBuGaOb("WarlordCommanderHelmetArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderChestArmor", MUTI.LoBuGaOb("WarlordCommanderChestArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );
            
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderCalfArmor", MUTI.LoBuGaOb("WarlordCommanderCalfArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderWaistArmor", MUTI.LoBuGaOb("WarlordCommanderWaistArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderShoulderArmor", MUTI.LoBuGaOb("WarlordCommanderShoulderArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderArmArmor", MUTI.LoBuGaOb("WarlordCommanderArmArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "WarlordCommanderShoesArmor", MUTI.LoBuGaOb("WarlordCommanderShoesArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            // The thirteen Black Swordsman pieces here, including SpawnEyes_Guts at the end, match
            // the thirteen slots of that unit's m_props array in SetBlueprint.
            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanThighArmor", MUTI.LoBuGaOb("BlackSwordsmanThighArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanHair", MUTI.LoBuGaOb("BlackSwordsmanHair"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanCape", MUTI.LoBuGaOb("BlackSwordsmanCape"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanChestplate", MUTI.LoBuGaOb("BlackSwordsmanChestplate"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanShoulderArmor", MUTI.LoBuGaOb("BlackSwordsmanShoulderArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanLeftArmBandage", MUTI.LoBuGaOb("BlackSwordsmanLeftArmBandage"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanRightArmBandage", MUTI.LoBuGaOb("BlackSwordsmanRightArmBandage"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanPants", MUTI.LoBuGaOb("BlackSwordsmanPants"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanUpperArmArmor", MUTI.LoBuGaOb("BlackSwordsmanUpperArmArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanFeetArmor", MUTI.LoBuGaOb("BlackSwordsmanFeetArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanLeftGlove", MUTI.LoBuGaOb("BlackSwordsmanLeftGlove"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "BlackSwordsmanKneeArmor", MUTI.LoBuGaOb("BlackSwordsmanKneeArmor"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            MUTI.ItemCat.SetTag
            (

                UPool.MyPool.AddObject
                (
                    "SpawnEyes_Guts", MUTI.LoBuGaOb("SpawnEyes_Guts"),
                    hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                    MUTI.IDChecker(AssetType.Prop, id)
                ), itemCategory
            );

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Custom Projectiles";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Projectiles are pooled with AssetType.Projectile but not passed through SetTag, so
            // they carry no itemCategory tag.
            UPool.MyPool.AddObject
            (
                "P_Soulfire", MUTI.LoBuGaOb("P_Soulfire"),
                hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                MUTI.IDChecker(AssetType.Projectile, id)
            );

            UPool.MyPool.AddObject
            (
                "P_AncientBow", MUTI.LoBuGaOb("P_AncientBow"),
                hide: true, flag: HideFlags.DontSave, sprite: modLogo,
                MUTI.IDChecker(AssetType.Projectile, id)
            );

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Custom Effect";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Effects are added with only the name, object, hide and flag arguments, without a
            // sprite or IDChecker result. SetEffects later adds components to Eff_SoulsfireChange,
            // and SetWeapon and SetExplosion read its DamageOverTimeEffect.
            UPool.MyPool.AddObject
            (
                "Eff_SoulsfireChange", MUTI.LoBuGaOb("Eff_SoulsfireChange"),
                hide: true, flag: HideFlags.DontSave
            );

            UPool.MyPool.AddObject
            (
                "Eff_FieryEmbers", MUTI.LoBuGaOb("Eff_FieryEmbers"),
                hide: true, flag: HideFlags.DontSave
            );

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            comment = "Custom Explosions";

            comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Explosions use the same short form of AddObject as the effects.
            UPool.MyPool.AddObject
            (
                "Exp_ReinforcementPoof", MUTI.LoBuGaOb("Exp_ReinforcementPoof"),
                hide: true, flag: HideFlags.DontSave
            );
            
            UPool.MyPool.AddObject
            (
                "Exp_HellfireAppraisal", MUTI.LoBuGaOb("Exp_HellfireAppraisal"),
                hide: true, flag: HideFlags.DontSave
            );

            UPool.MyPool.AddObject
            (
                "Exp_SoulsfireChange", MUTI.LoBuGaOb("Exp_SoulsfireChange"),
                hide: true, flag: HideFlags.DontSave
            );

            UPool.MyPool.AddObject
            (
                "Exp_StoneManCarve", MUTI.LoBuGaOb("Exp_StoneManCarve"),
                hide: true, flag: HideFlags.DontSave
            );

            UPool.MyPool.AddObject
            (
                "Exp_NecromancerPoof", MUTI.LoBuGaOb("Exp_NecromancerPoof"),
                hide: true, flag: HideFlags.DontSave
            );

            // SetWeapon makes both warhammers spawn this explosion, and SetExplosion gives its
            // AddObjectEffect the Soulsfire damage-over-time effect. Both methods depend on this
            // registration having happened.
            UPool.MyPool.AddObject
            (
                "Exp_UndeadWarhammer", MUTI.LoBuGaOb("Exp_UndeadWarhammer"),
                hide: true, flag: HideFlags.DontSave
            );
            #endregion
        }
        /// <summary>
        /// Tunes a blueprint according to its display name. The checks are separate ifs rather than
        /// else-ifs, but the eight names are distinct, so at most one branch runs for any blueprint
        /// and any other name leaves it untouched. Every branch fills the arrays with
        /// UPool.MyPool.GetObject calls, so Init must have registered those names first.
        /// </summary>
        public static void SetBlueprint(UnitBlueprint unit, LandfallContentDatabase db)
        {
            // This is the only branch that does not assign UnitBase, so the unit keeps whatever
            // base CreateUnit gave it.
            if (unit.Entity.Name == "Ancient Warrior")
            {
                // Costs rise with each unit in CreateUnit order: 200, 240, 750, 1000, 1500, 1800,
                // 3000 and 6000.
                SLMATool.UnitCost(unit, 200);
                unit.health = 200;
                // Every branch uses 0.999 to 1.001 for the random size range. That spread of 0.002
                // around 1 leaves sizeMultiplier, 1.1 here, as the value that sets the unit's
                // scale factor.
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.1f;
                unit.massMultiplier = 5f;
                unit.balanceMultiplier = 1.2f;
                unit.balanceForceMultiplier = 1.2f;
                unit.movementSpeedMuiltiplier = 0.5f;
                // Left and right hands get separate weapons, and holdinigWithTwoHands is not set
                // in this branch.
                unit.LeftWeapon = UPool.MyPool.GetObject("AncientWarriorShield");
                unit.RightWeapon = UPool.MyPool.GetObject("AncientWarriorSword");
                // The array length, 11, must equal the number of initialisers; adding a prop means
                // changing both. Any name missing from the pool leaves whatever GetObject returns
                // for it in that slot.
                unit.m_props = new GameObject[11]
                {
                    UPool.MyPool.GetObject("SpawnEyes_Ancient"),
                    UPool.MyPool.GetObject("AncientWarriorSuitChestplate"),
                    UPool.MyPool.GetObject("AncientWarriorSuitGauntlet"),
                    UPool.MyPool.GetObject("AncientWarriorSuitShawl"),
                    UPool.MyPool.GetObject("AncientWarriorSuitArmArmor"),
                    UPool.MyPool.GetObject("AncientWarriorSuitPants"),
                    UPool.MyPool.GetObject("AncientWarriorSuitMask"),
                    UPool.MyPool.GetObject("AncientWarriorSuitHemming"),
                    UPool.MyPool.GetObject("AncientWarriorSuitShirt"),
                    UPool.MyPool.GetObject("AncientWarriorSuitCalfArmor"),
                    UPool.MyPool.GetObject("AncientWarriorSuitShoe")
                };
                // Sound settings are passed to SLMA.s.SetField as field names in strings, so a
                // mistyped field name is not caught at compile time. Every branch passes the same
                // four names: VocalRef, DeathRef, footRef and VoicePitch.
                SLMA.s.SetField(unit, "VocalRef", "Ancient Attack Vocals/Hoplite");
                SLMA.s.SetField(unit, "DeathRef", "Ancient Death Vocals/Hoplite");
                SLMA.s.SetField(unit, "footRef", "Footsteps/Medium");
                SLMA.s.SetField(unit, "VoicePitch", 0.5f);
            }
            // The only branch that also fills m_propData.
            if (unit.Entity.Name == "Ancient Archer")
            {
                SLMATool.UnitCost(unit, 240);
                // AncientArcherBase is one of the bases SetUnits checks, so units built from this
                // blueprint also get the skull-and-bones death event.
                unit.UnitBase = UPool.MyPool.GetObject("AncientArcherBase");
                unit.health = 70;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.25f;
                unit.massMultiplier = 5;
                // Set to true for the bow, which goes only into RightWeapon; LeftWeapon is not
                // assigned here.
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = UPool.MyPool.GetObject("AncientArcherBow");
                unit.m_props = new GameObject[9]
                {
                    UPool.MyPool.GetObject("AncientCalfArmor"),
                    UPool.MyPool.GetObject("AncientMetalHandguard"),
                    UPool.MyPool.GetObject("AncientArmletHandarmor"),
                    UPool.MyPool.GetObject("BrokenAncientShoulderArmor"),
                    UPool.MyPool.GetObject("AncientShoulderArmor"),
                    UPool.MyPool.GetObject("AncientShoulderMetalArmor"),
                    UPool.MyPool.GetObject("AncientArcherQuiver"),
                    UPool.MyPool.GetObject("AncientArcherHelmet"),
                    UPool.MyPool.GetObject("AncientArcherHemming")
                };
                // Six PropItemData entries with equip types Belt, Belt, Chest, Belt, Chest, Chest
                // in that order. Only m_equip is set on each; every other field keeps its default
                // value.
                unit.m_propData = new PropItemData[6]
                {
                    new() { m_equip = UnitRig.EquipType.Belt },
                    new() { m_equip = UnitRig.EquipType.Belt },
                    new() { m_equip = UnitRig.EquipType.Chest},
                    new() { m_equip = UnitRig.EquipType.Belt },
                    new() { m_equip = UnitRig.EquipType.Chest},
                    new() { m_equip = UnitRig.EquipType.Chest}
                };
                SLMA.s.SetField(unit, "VocalRef", "Halloween Attack Vocals/SkeletonArcher");
                SLMA.s.SetField(unit, "DeathRef", "Halloween Death Vocals/SkeletonArcher");
                SLMA.s.SetField(unit, "footRef", "Footsteps/Skeleton");
                SLMA.s.SetField(unit, "VoicePitch", 0.75f); 
            }
            // Stone Man is also the blueprint that the Move_GolemCarve spawner creates, as wired
            // in SetCombatMove, so these settings apply to those spawned units too.
            if (unit.Entity.Name == "Stone Man")
            {
                SLMATool.UnitCost(unit, 750);
                unit.UnitBase = UPool.MyPool.GetObject("StoneMan_UnitBase");
                unit.health = 400;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.25f;
                // With a mass multiplier of 20 against a speed multiplier of 0.8, this unit is
                // four times the Ancient Warrior's mass of 5 and moves faster than that unit's
                // 0.5.
                unit.massMultiplier = 20;
                unit.movementSpeedMuiltiplier = 0.8f;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = UPool.MyPool.GetObject("SimpleHeavyAxe");
                unit.m_props = new GameObject[5]
                {
                    UPool.MyPool.GetObject("StoneManArmGuard"),
                    UPool.MyPool.GetObject("StoneManCalfArmor"),
                    UPool.MyPool.GetObject("StoneManHemming"),
                    UPool.MyPool.GetObject("StoneManLeash"),
                    UPool.MyPool.GetObject("StoneManPant")
                };
                // The single child move is the pooled Move_HardRockPassive, which SetCombatMove
                // gives HardRockPassiveMovement.
                unit.objectsToSpawnAsChildren = new GameObject[1]
                {
                    UPool.MyPool.GetObject("Move_HardRockPassive")
                };
                SLMA.s.SetField(unit, "VocalRef", "Effects/TombStoneImpact");
                SLMA.s.SetField(unit, "DeathRef", "Effects/TombStonePush");
                SLMA.s.SetField(unit, "footRef", "Footsteps/Minotaur");
                SLMA.s.SetField(unit, "VoicePitch", 0.8f);
            }
            // Uses the Humanoid_Undead_Buff base, which SetUnits configures with fixed rigidbody
            // sizes and eyes.
            if (unit.Entity.Name == "Semi-Undead Blacksmith")
            {
                SLMATool.UnitCost(unit, 1000);
                unit.UnitBase = UPool.MyPool.GetObject("Humanoid_Undead_Buff");
                unit.health = 700;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.25f;
                unit.massMultiplier = 10;
                unit.balanceMultiplier = 1.2f;
                unit.balanceForceMultiplier = 1.2f;
                unit.holdinigWithTwoHands = false;
                unit.LeftWeapon = UPool.MyPool.GetObject("FirefistPunch");
                unit.RightWeapon = UPool.MyPool.GetObject("IronworkerHammer");
                unit.m_props = new GameObject[7]
                {
                    UPool.MyPool.GetObject("HalfUndeadBlacksmithWristband"),
                    UPool.MyPool.GetObject("HalfUndeadBlacksmithThighArmor"),
                    UPool.MyPool.GetObject("HalfUndeadBlacksmithTrunks"),
                    UPool.MyPool.GetObject("HalfUndeadBlacksmithAnvil"),
                    UPool.MyPool.GetObject("HalfUndeadBlacksmithApronsNBelt"),
                    UPool.MyPool.GetObject("HalfUndeadBlacksmithCalf"),
                    UPool.MyPool.GetObject("HalfUndeadBlacksmithMask")
                };
                // Mixes two pooled moves with the built-in "Dodge" move taken from
                // SLMALoader.SDic. The as cast yields null instead of throwing if that entry is
                // not a GameObject. Move_GolemCarve is the move that SetCombatMove points at the
                // Stone Man blueprint.
                unit.objectsToSpawnAsChildren = new GameObject[3]
                {
                    UPool.MyPool.GetObject("Move_GolemCarve"),
                    UPool.MyPool.GetObject("Move_HardenedBodyPassive"),
                    SLMALoader.SDic["moves"]["Dodge"] as GameObject
                };
                SLMA.s.SetField(unit, "VocalRef", "Viking Attack Vocals/Brawler");
                SLMA.s.SetField(unit, "DeathRef", "Viking Death Vocals/Brawler");
                SLMA.s.SetField(unit, "footRef", "Footsteps/Big");
                SLMA.s.SetField(unit, "VoicePitch", 0.6f);
            }
            // The same base, voice and footstep settings as the Blacksmith, but with much heavier
            // physics and slower motion.
            if (unit.Entity.Name == "Half-Undead Warrior")
            {
                SLMATool.UnitCost(unit, 1500);
                unit.UnitBase = UPool.MyPool.GetObject("Humanoid_Undead_Buff");
                unit.health = 800;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.3f;
                unit.massMultiplier = 40f;
                unit.balanceMultiplier = 1.5f;
                unit.balanceForceMultiplier = 1.5f;
                unit.dragMultiplier = 1.25f;
                unit.animationMultiplier = 0.5f;
                unit.stepMultiplier = 0.5f;
                // A multiplier of 0.15 is the lowest in this method; compared with Stone Man's
                // 0.8, it is about 5.3 times smaller.
                unit.movementSpeedMuiltiplier = 0.15f;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = UPool.MyPool.GetObject("ChoppedSteelSlasherSword");
                unit.m_props = new GameObject[10]
                {
                    UPool.MyPool.GetObject("SpawnEyes_HalfUndead"),
                    UPool.MyPool.GetObject("HalfUndeadWarriorCalfArmor"),
                    UPool.MyPool.GetObject("HalfUndeadWarriorHelmet"),
                    UPool.MyPool.GetObject("HalfUndeadWarriorArrowWounds"),
                    UPool.MyPool.GetObject("HalfUndeadWarriorElbowArmor"),
                    UPool.MyPool.GetObject("HalfUndeadWarriorHair"),
                    UPool.MyPool.GetObject("HalfUndeadWarriorArmGuard"),
                    UPool.MyPool.GetObject("HalfUndeadWarriorHemming"),
                    UPool.MyPool.GetObject("HalfUndeadWarriorWristBand"),
                    UPool.MyPool.GetObject("HalfUndeadWarriorPants")
                };
                // Two pooled moves followed by three built-in ones from SLMALoader.SDic under
                // "moves": SwordArtParry, Boxer_Dodge and Dodge. Each built-in entry is cast with
                // as, so a wrong type yields null in its slot.
                unit.objectsToSpawnAsChildren = new GameObject[5]
                {
                    UPool.MyPool.GetObject("Move_GrapplingCharge"),
                    UPool.MyPool.GetObject("Move_HardenedBodyPassive"),
                    SLMALoader.SDic["moves"]["SwordArtParry"] as GameObject,
                    SLMALoader.SDic["moves"]["Boxer_Dodge"] as GameObject,
                    SLMALoader.SDic["moves"]["Dodge"] as GameObject
                };
                // Assigns a new list holding one KeepPreferredDistance, replacing any movement
                // components the blueprint had.
                unit.MovementComponents = new List<IMovementComponent>
                {
                    new KeepPreferredDistance()
                };
                SLMA.s.SetField(unit, "VocalRef", "Viking Attack Vocals/Brawler");
                SLMA.s.SetField(unit, "DeathRef", "Viking Death Vocals/Brawler");
                SLMA.s.SetField(unit, "footRef", "Footsteps/Big");
                SLMA.s.SetField(unit, "VoicePitch", 0.6f);
            }
            // Uses HumanoidRottenBase, so SetUnits also attaches the skull-and-bones death event
            // to this unit.
            if (unit.Entity.Name == "Warlord Necromancer")
            {
                SLMATool.UnitCost(unit, 1800);
                unit.UnitBase = UPool.MyPool.GetObject("HumanoidRottenBase");
                unit.health = 400;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.2f;
                unit.massMultiplier = 3f;
                unit.holdinigWithTwoHands = false;
                // UndeadStaff goes in the left hand and UndeadBook in the right. SetWeapon gives
                // the book an UndeadBookBehavior whose unitToSpawn is the
                // UNIT_HALLOWEEN_SKELETONWARRIOR blueprint.
                unit.LeftWeapon = UPool.MyPool.GetObject("UndeadStaff");
                unit.RightWeapon = UPool.MyPool.GetObject("UndeadBook");
                unit.m_props = new GameObject[7]
                {
                    UPool.MyPool.GetObject("WarlordNecromancerPants"),
                    UPool.MyPool.GetObject("WarlordNecromancerPennant"),
                    UPool.MyPool.GetObject("WarlordNecromancerRing"),
                    UPool.MyPool.GetObject("WarlordNecromancerOutwear"),
                    UPool.MyPool.GetObject("WarlordNecromancerSpikes"),
                    UPool.MyPool.GetObject("WarlordNecromancerShoulderArmor"),
                    UPool.MyPool.GetObject("WarlordNecromancerHemming")
                };
                // The only child move is Move_SoulsAttackCommand, which SetCombatMove does not
                // change.
                unit.objectsToSpawnAsChildren = new GameObject[1]
                {
                    UPool.MyPool.GetObject("Move_SoulsAttackCommand")
                };
                SLMA.s.SetField(unit, "VocalRef", "Medieval Attack Vocals/Priest");
                SLMA.s.SetField(unit, "DeathRef", "Medieval Death Vocals/Priest");
                SLMA.s.SetField(unit, "footRef", "Footsteps/Medium");
                SLMA.s.SetField(unit, "VoicePitch", 0.55f);
            }
            // The heaviest custom unit: the mass multiplier of 200 is 40 times Ancient Warrior's 5
            // and 10 times the Stone Man's 20.
            if (unit.Entity.Name == "Warlord Commander")
            {
                SLMATool.UnitCost(unit, 3000);
                unit.UnitBase = UPool.MyPool.GetObject("Humanoid_Buff");
                unit.health = 1500;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.8f;
                unit.massMultiplier = 200f;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = UPool.MyPool.GetObject("UndeadWarhammer");
                unit.m_props = new GameObject[14]
                {
                    UPool.MyPool.GetObject("WarlordCommanderThighArmor"),
                    UPool.MyPool.GetObject("WarlordCommanderElbowArmor"),
                    UPool.MyPool.GetObject("WarlordCommanderKneeArmor"),
                    UPool.MyPool.GetObject("WarlordCommanderPants"),
                    UPool.MyPool.GetObject("WarlordCommanderFingerhookGloves"),
                    UPool.MyPool.GetObject("WarlordCommanderBackFur"),
                    UPool.MyPool.GetObject("WarlordCommanderHemming"),
                    UPool.MyPool.GetObject("WarlordCommanderHelmetArmor"),
                    UPool.MyPool.GetObject("WarlordCommanderChestArmor"),
                    UPool.MyPool.GetObject("WarlordCommanderCalfArmor"),
                    UPool.MyPool.GetObject("WarlordCommanderWaistArmor"),
                    UPool.MyPool.GetObject("WarlordCommanderShoulderArmor"),
                    UPool.MyPool.GetObject("WarlordCommanderArmArmor"),
                    UPool.MyPool.GetObject("WarlordCommanderShoesArmor")
                };
                // Move_SummonReinforcement is the move that SetCombatMove turns into a random
                // spawner of Blacksmith and Half-Undead Warrior blueprints, so those two
                // blueprints must exist in SLMATool.SLMADic when that method runs.
                unit.objectsToSpawnAsChildren = new GameObject[5]
                {
                    UPool.MyPool.GetObject("Move_HellfireAppraisal"),
                    UPool.MyPool.GetObject("Move_BackpoofDodge"),
                    UPool.MyPool.GetObject("Move_SummonReinforcement"),
                    UPool.MyPool.GetObject("Move_HardenedBodyPassive"),
                    SLMALoader.SDic["moves"]["Dodge"] as GameObject,
                };
                SLMA.s.SetField(unit, "VocalRef", "Viking Attack Vocals/Brawler");
                SLMA.s.SetField(unit, "DeathRef", "Viking Death Vocals/Brawler");
                SLMA.s.SetField(unit, "footRef", "Footsteps/Big");
                SLMA.s.SetField(unit, "VoicePitch", 0.6f);
            }
            // Belongs to the existing FantasyEvil faction rather than the custom one, and has the
            // highest cost and health here.
            if (unit.Entity.Name == "Black Swordsman")
            {
                SLMATool.UnitCost(unit, 6000);
                // Passes the string key to unit.Entity.SetUnlockKey; the branch sets no other
                // unlock condition.
                unit.Entity.SetUnlockKey("SECRET_GUTSBERSERK");
                unit.UnitBase = UPool.MyPool.GetObject("Humanoid_Buff");
                unit.health = 3000;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.4f;
                unit.stepMultiplier = 2f;
                unit.massMultiplier = 100;
                unit.balanceMultiplier = 10;
                unit.animationMultiplier = 2;
                // Besides the two-handed weapon, this branch sets removeCloseRangeMiss,
                // animationMultiplier of 2 and stepMultiplier of 2. No other branch sets
                // removeCloseRangeMiss.
                unit.removeCloseRangeMiss = true;
                unit.movementSpeedMuiltiplier = 0.8f;
                unit.holdinigWithTwoHands = true;
                unit.RightWeapon = UPool.MyPool.GetObject("GutsDragonslayer");
                unit.m_props = new GameObject[13]
                {
                    UPool.MyPool.GetObject("SpawnEyes_Guts"),
                    UPool.MyPool.GetObject("BlackSwordsmanThighArmor"),
                    UPool.MyPool.GetObject("BlackSwordsmanHair"),
                    UPool.MyPool.GetObject("BlackSwordsmanCape"),
                    UPool.MyPool.GetObject("BlackSwordsmanChestplate"),
                    UPool.MyPool.GetObject("BlackSwordsmanShoulderArmor"),
                    UPool.MyPool.GetObject("BlackSwordsmanLeftArmBandage"),
                    UPool.MyPool.GetObject("BlackSwordsmanRightArmBandage"),
                    UPool.MyPool.GetObject("BlackSwordsmanPants"),
                    UPool.MyPool.GetObject("BlackSwordsmanUpperArmArmor"),
                    UPool.MyPool.GetObject("BlackSwordsmanFeetArmor"),
                    UPool.MyPool.GetObject("BlackSwordsmanLeftGlove"),
                    UPool.MyPool.GetObject("BlackSwordsmanKneeArmor")
                };
                // Seven pooled moves and three built-in dodges. Move_StrugglerPassive and
                // Move_BattlefieldExperience get their behaviours in SetCombatMove; the other five
                // pooled moves are used as registered.
                unit.objectsToSpawnAsChildren = new GameObject[10]
                {
                    UPool.MyPool.GetObject("Move_StrugglerPassive"),
                    UPool.MyPool.GetObject("Move_BattlefieldExperience"),
                    UPool.MyPool.GetObject("Move_JumpSlam"),
                    UPool.MyPool.GetObject("Move_StrongParry"),
                    UPool.MyPool.GetObject("Move_BigSlash"),
                    UPool.MyPool.GetObject("Move_ForwardCharge"),
                    UPool.MyPool.GetObject("Move_RollBody"),
                    SLMALoader.SDic["moves"]["Shogun_Dodge"] as GameObject,
                    SLMALoader.SDic["moves"]["Boxer_Dodge"] as GameObject,
                    SLMALoader.SDic["moves"]["Dodge"] as GameObject
                };
                // Replaces the movement components with a single NeverStopRunning.
                unit.MovementComponents = new List<IMovementComponent>
                {
                    new NeverStopRunning()
                };
                SLMA.s.SetField(unit, "VocalRef", "Viking Attack Vocals/Jarl");
                SLMA.s.SetField(unit, "DeathRef", "Viking Death Vocals/Jarl");
                SLMA.s.SetField(unit, "footRef", "Footsteps/Big");
                SLMA.s.SetField(unit, "VoicePitch", 0.65f);
            }
        }
        /// <summary>
        /// Adds two components to the pooled Eff_SoulsfireChange object. Each is added only when
        /// TryGetComponent finds none, so calling this more than once does not stack duplicates.
        /// </summary>
        public static void SetEffects(GameObject effect)
        {
            // The assignment inside the condition sets effect to the pooled Eff_SoulsfireChange,
            // and the bool cast uses Unity's implicit object test, which is false for null or
            // destroyed objects. The branch therefore runs whenever that pooled object exists.
            if ((bool)(effect = UPool.MyPool.GetObject("Eff_SoulsfireChange")))
            {
                // The discard pattern out DeathEventActiveCheckerBehaviour _ checks only for
                // presence; the found instance is not kept.
                if (!effect.TryGetComponent(out DeathEventActiveCheckerBehaviour _)) effect.AddComponent<DeathEventActiveCheckerBehaviour>();
                // unitSpawner is the first UnitSpawner found on the effect or its children; if
                // none exists, GetComponentInChildren returns null and the field stays null.
                if (!effect.TryGetComponent(out SetTeamInstantBehaviour _)) effect.AddComponent<SetTeamInstantBehaviour>().unitSpawner = effect.GetComponentInChildren<UnitSpawner>();
            }
        }
        /// <summary>
        /// Reference equality with the pooled object means only that exact GameObject matches; a
        /// copy with the same name does not.
        /// </summary>
        public static void SetExplosion(GameObject explosion)
        {
            // Exp_UndeadWarhammer is the object that SetWeapon makes both warhammers spawn.
            if (explosion == UPool.MyPool.GetObject("Exp_UndeadWarhammer"))
            {
                AddObjectEffect ef = explosion.GetComponent<AddObjectEffect>();
                // Requires an AddObjectEffect on the explosion root, since GetComponent returns
                // null otherwise and this line then throws a NullReferenceException. The prefab is
                // the DamageOverTimeEffect component inside Eff_SoulsfireChange, the same one
                // SetWeapon assigns to the warhammers' MeleeWeaponAddEffect.
                ef.EffectPrefab = UPool.MyPool.GetObject("Eff_SoulsfireChange").GetComponentInChildren<DamageOverTimeEffect>();
            }
        }
        /// <summary>
        /// Matches a unit by comparing its GameObject name with the name of each pooled unit base,
        /// so a unit whose name differs from the base's name is left unchanged. Every matching
        /// branch adds KeepTorsoOffGroundBehaviour and StabilizeMainRigRotationBehaviour and tags
        /// the unit's skinned meshes; the branches differ in what they add beyond that.
        /// </summary>
        public static void SetUnits(Unit unit, LandfallContentDatabase db)
        {
            // Identical to the AncientArcherBase branch below, so Warlord Necromancer and Ancient
            // Archer share the same death event and VFX.
            if (unit.gameObject.name == UPool.MyPool.GetObject("HumanoidRottenBase").name)
            {
                unit.gameObject.AddComponent<KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<StabilizeMainRigRotationBehaviour>();
                AncientArcherDeathEventBehaviour deathEvent = unit.gameObject.AddComponent<AncientArcherDeathEventBehaviour>();
                deathEvent.skull = MUTI.LoBuGaOb("AncientSkullVFX");
                deathEvent.bones = MUTI.LoBuGaOb("AncientBonesVFX");
                // Every GameObject holding a SkinnedMeshRenderer under the unit gets the tag
                // "UnitMesh". Unity requires a tag to be defined in the project before it is
                // assigned.
                foreach (SkinnedMeshRenderer render in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) render.gameObject.tag = "UnitMesh";
            }
            // The death-event skull and bones prefabs are loaded with MUTI.LoBuGaOb on each
            // matching call, not taken from UPool.MyPool.
            if (unit.gameObject.name == UPool.MyPool.GetObject("AncientArcherBase").name)
            {
                unit.gameObject.AddComponent<KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<StabilizeMainRigRotationBehaviour>();
                AncientArcherDeathEventBehaviour deathEvent = unit.gameObject.AddComponent<AncientArcherDeathEventBehaviour>();
                deathEvent.skull = MUTI.LoBuGaOb("AncientSkullVFX");
                deathEvent.bones = MUTI.LoBuGaOb("AncientBonesVFX");
                foreach (SkinnedMeshRenderer render in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) render.gameObject.tag = "UnitMesh";
            }
            // Adds StoneManBehaviour with the same sound string that SetBlueprint uses as the
            // Stone Man's DeathRef.
            if (unit.gameObject.name == UPool.MyPool.GetObject("StoneMan_UnitBase").name)
            {
                unit.gameObject.AddComponent<KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<StabilizeMainRigRotationBehaviour>();
                StoneManBehaviour sBehav = unit.gameObject.AddComponent<StoneManBehaviour>();
                sBehav.soundEffect = "Effects/TombStonePush";
                // Requires a RigidbodyHolder in the hierarchy; if GetComponentInChildren finds
                // none, it returns null and this line throws. Turning off size randomisation here
                // fits the near-fixed 0.999 to 1.001 random size range that SetBlueprint sets.
                unit.GetComponentInChildren<RigidbodyHolder>().randomizeRigidbodySizes = false;
                foreach (SkinnedMeshRenderer render in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) render.gameObject.tag = "UnitMesh";
            }
            // Used by Semi-Undead Blacksmith and Half-Undead Warrior. This branch and the
            // Humanoid_Buff branch below do the same work.
            if (unit.gameObject.name == UPool.MyPool.GetObject("Humanoid_Undead_Buff").name)
            {
                unit.gameObject.AddComponent<KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<StabilizeMainRigRotationBehaviour>();
                unit.GetComponentInChildren<RigidbodyHolder>().randomizeRigidbodySizes = false;
                // Needs an EyeSpawner in the hierarchy as well, under the same null rule as the
                // RigidbodyHolder line above.
                unit.GetComponentInChildren<EyeSpawner>().randomizeEyes = false;
                foreach (SkinnedMeshRenderer render in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) render.gameObject.tag = "UnitMesh";
            }
            // Covers Warlord Commander and Black Swordsman, the two blueprints that assign
            // Humanoid_Buff.
            if (unit.gameObject.name == UPool.MyPool.GetObject("Humanoid_Buff").name)
            {
                unit.gameObject.AddComponent<KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<StabilizeMainRigRotationBehaviour>();
                unit.GetComponentInChildren<RigidbodyHolder>().randomizeRigidbodySizes = false;
                unit.GetComponentInChildren<EyeSpawner>().randomizeEyes = false;
                foreach (SkinnedMeshRenderer render in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) render.gameObject.tag = "UnitMesh";
            }
        }
        /// <summary>
        /// Compares the weapon by reference with pooled weapons and adds behaviours to matches.
        /// Only the weapon argument is read, and the checks are independent ifs, so a weapon
        /// matching none of the pooled objects passes through unchanged.
        /// </summary>
        public static void SetWeapon(GameObject weapon, HoldingHandler.HandType hand, Team team, Unit unit, MeleeWeapon melee, RangeWeapon range, LandfallContentDatabase db)
        {
            // The blueprint is looked up in SLMALoader.SDic under "blueprints"; the as cast gives
            // null instead of throwing if that entry is not a UnitBlueprint.
            if (weapon == UPool.MyPool.GetObject("UndeadBook")) weapon.AddComponent<UndeadBookBehavior>().unitToSpawn = SLMALoader.SDic["blueprints"]["UNIT_HALLOWEEN_SKELETONWARRIOR"] as UnitBlueprint;
            // WeaponUnstuckBehaviour is added here and to the sword, both warhammers and
            // GutsDragonslayer. None of these checks guards against a second call adding another
            // copy.
            if (weapon == UPool.MyPool.GetObject("SimpleHeavyAxe")) weapon.AddComponent<WeaponUnstuckBehaviour>();
            if (weapon == UPool.MyPool.GetObject("ChoppedSteelSlasherSword")) weapon.AddComponent<WeaponUnstuckBehaviour>();
            // Three steps: add the unstuck behaviour, set the hit effect, then set what the weapon
            // spawns. The second and third steps each need their component somewhere under the
            // weapon, or GetComponentInChildren returns null and the assignment throws.
            if (weapon == UPool.MyPool.GetObject("UndeadWarhammer"))
            {
                weapon.AddComponent<WeaponUnstuckBehaviour>();
                // ef is the first MeleeWeaponAddEffect under the weapon. Only that first one
                // receives the Soulsfire DamageOverTimeEffect; any others keep their own prefab.
                MeleeWeaponAddEffect ef = weapon.GetComponentInChildren<MeleeWeaponAddEffect>();
                ef.EffectPrefab = UPool.MyPool.GetObject("Eff_SoulsfireChange").GetComponentInChildren<DamageOverTimeEffect>();

                // Points the first SpawnObject under the weapon at the pooled Exp_UndeadWarhammer.
                // SetExplosion in turn gives that explosion the same Soulsfire effect.
                weapon.GetComponentInChildren<SpawnObject>().objectToSpawn = UPool.MyPool.GetObject("Exp_UndeadWarhammer");
            }
            // Same three steps as UndeadWarhammer, so both variants apply the Soulsfire effect and
            // spawn the same explosion.
            if (weapon == UPool.MyPool.GetObject("UndeadWarhammerSideway"))
            {
                weapon.AddComponent<WeaponUnstuckBehaviour>();
                MeleeWeaponAddEffect ef = weapon.GetComponentInChildren<MeleeWeaponAddEffect>();
                ef.EffectPrefab = UPool.MyPool.GetObject("Eff_SoulsfireChange").GetComponentInChildren<DamageOverTimeEffect>();

                weapon.GetComponentInChildren<SpawnObject>().objectToSpawn = UPool.MyPool.GetObject("Exp_UndeadWarhammer");
            }
            // Only the unstuck behaviour is added to this weapon.
            if (weapon == UPool.MyPool.GetObject("GutsDragonslayer")) weapon.AddComponent<WeaponUnstuckBehaviour>();
        }
        public static void SetProjectile(GameObject proj, ProjectileHit projhit, LandfallContentDatabase db)
        {

        }
        /// <summary>
        /// Adds or configures behaviours on pooled moves, matched by reference equality. Only move
        /// is read among the parameters. Blueprint lookups go through SLMATool.SLMADic by the unit
        /// display names from Init, so those units must already be created when this runs.
        /// </summary>
        public static void SetCombatMove(GameObject move, DodgeMove dodge, BlockMove block, SpawnObject spawn, Cost cost, Wings wings, ReaperWings reaper, LandfallContentDatabase db)
        {
            // This move is carried by Warlord Commander, so the Commander can bring in the two
            // mid-tier custom units.
            if (move == UPool.MyPool.GetObject("Move_SummonReinforcement"))
            {
                RandomUnitBlueprintSpawner unspawn = move.AddComponent<RandomUnitBlueprintSpawner>();
                // A fixed two-element array; the explicit cast throws InvalidCastException if a
                // SLMADic entry is not a UnitBlueprint.
                unspawn.unitBlueprints = new UnitBlueprint[2]
                {
                    (UnitBlueprint) SLMATool.SLMADic["Semi-Undead Blacksmith"],
                    (UnitBlueprint) SLMATool.SLMADic["Half-Undead Warrior"]
                };
            }
            // Needs a UnitSpawner under the move. Only the first one found is set to spawn Stone
            // Man, the unit whose blueprint is tuned in SetBlueprint.
            if (move == UPool.MyPool.GetObject("Move_GolemCarve")) move.GetComponentInChildren<UnitSpawner>().unitBlueprint = (UnitBlueprint)SLMATool.SLMADic["Stone Man"];
            // The indication object is loaded through MUTI.LoBuGaOb, not the pool. Because three
            // units share this pooled move, the component is added once to that single object.
            if (move == UPool.MyPool.GetObject("Move_HardenedBodyPassive")) move.AddComponent<HardenedBodyPassiveMovement>().indicationObject = MUTI.LoBuGaOb("HardenedBodyIndicationObject");
            // Uses a different indication asset, HardBodyIndicationObject, from the hardened-body
            // move above.
            if (move == UPool.MyPool.GetObject("Move_HardRockPassive")) move.AddComponent<HardRockPassiveMovement>().indicationObject = MUTI.LoBuGaOb("HardBodyIndicationObject");
            // Added with default settings; nothing else on the component is set.
            if (move == UPool.MyPool.GetObject("Move_StrugglerPassive")) move.AddComponent<StrugglerPassiveMovementBehaviour>();
            // Like the struggler passive, this adds the behaviour with its defaults. Both moves
            // belong only to Black Swordsman.
            if (move == UPool.MyPool.GetObject("Move_BattlefieldExperience")) move.AddComponent<BattlefieldAIBehaviour>();
        }
        public static void SetClothes(GameObject cloth, CharacterItem ci, Renderer render, MeshRenderer mesh, SkinnedMeshRenderer skinnedMesh, LandfallContentDatabase db)
        {

        }
        public static void SetAllGameObject(GameObject all, LandfallContentDatabase db)
        {
            
        }
    }
}
