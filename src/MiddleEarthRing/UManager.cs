/*
 * Registers a faction, eight units and a set of weapon, move, unit-base, clothing, projectile,
 * effect and explosion prefabs, then adjusts those objects when the game passes them back through
 * the Set* hooks. Init creates everything by name, and every later method finds those prefabs
 * again through DENLib.GetObject or DENLib.GetBlueprint using the same strings, so the hooks rely
 * on Init having run and names must match across methods. SetBlueprint picks a unit by its display
 * name and fills in its stats, voices, weapons, props, child moves and movement components.
 * SetUnits, SetWeapon, SetCombatMove, SetEffects and SetExplosion attach custom behaviour
 * components to prefabs matched by name or by reference. Pieces link across hooks: the warhammer
 * hit effect and the Exp_UndeadWarhammer explosion both take the DamageOverTimeEffect found under
 * Eff_SoulsfireChange.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Landfall.TABS;
using DirectEmbedNest.Libraries;
using DirectEmbedNest.Utilities;
using static MiddleEarthRing.Uti;


namespace MiddleEarthRing
{
    /// <summary>
    /// Static class with no instance state, so each hook works only on its parameters and on
    /// prefabs looked up by name. The only shared state is the registration that Init performs, and
    /// every other method depends on it.
    /// </summary>
    public static class UManager
    {
        /// <summary>
        /// Init overwrites this field at each section break, so after Init it holds the last line
        /// of dashes assigned there. No other method in this class reads it.
        /// </summary>
        public static string comment;
        
        /// <summary>
        /// Runs the registration in a fixed order: shared values first, then the faction, then the
        /// units that reference it, then every prefab. Each local holds a creation result, but the
        /// later hooks reach objects by name through DENLib rather than through these locals. The
        /// db parameter is not read here, and the Black Swordsman faction comes from
        /// TABSLib.landfallContentDatabase instead.
        /// </summary>
        public static void Init(DM.LandfallContentDatabase db)
        {
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Custom Object";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // Passed unchanged as the fourth argument to every InitObject call below, so all
            // registered prefabs share this one value.
            var id = "MiddleEarthRing";
            // The same number goes to CreateFaction, to every CreateUnit and to every InitObject
            // call, so editing it here changes the value that all of them receive at once.
            var colr = 528982253;
            // Passed with colr to every CreateUnit and InitObject call. None of the objects gets
            // its own value for this argument.
            var cpos = -5;
            // Loaded once and passed as the third argument to every InitObject call. Every weapon,
            // move, base, clothing item, projectile, effect and explosion receives this same
            // sprite.
            var csob = MUTI.LoadBundleSprite("MiddleEarthRingItemLogoTexture");
            // Tag text applied through MUTI.ItemCat.SetTag to weapons, moves, unit bases and
            // clothing. The projectiles, effects and explosions registered at the end of Init are
            // not tagged.
            var catt = "Middle Earth Ring";
            
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Customizing Faction";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // Created before the units because seven of the eight CreateUnit calls take fctn1 as
            // their faction argument. The three-argument Color constructor sets alpha to 1, so the
            // colour is r 0.5, g 0.3, b 0.1, a 1.
            var fctn1 = UTICreate.CreateFaction("Immortal Warlords", MUTI.LoadBundleSprite("Nordic_warlord"), true, true, new Color(0.5f, 0.3f, 0.1f), 9999, colr);
            
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Custom Units";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // The display name is the key that SetBlueprint compares against unit.Entity.Name and
            // that DENLib.GetBlueprint looks up, so renaming a unit here requires the same edit in
            // both places. The number after the name is separate from the health SetBlueprint
            // assigns: Ancient Archer is given 240 here but health 70 later.
            var tank1 = UTICreate.CreateUnit("Ancient Warrior", 200, cpos, colr, fctn1, MUTI.LoadBundleSprite("Ancient_Sword_Shield_Soldier"));
            var ranged1 = UTICreate.CreateUnit("Ancient Archer", 240, cpos, colr, fctn1, MUTI.LoadBundleSprite("Ancient_Archers"));
            var tank2 = UTICreate.CreateUnit("Stone Man", 750, cpos, colr, fctn1, MUTI.LoadBundleSprite("Golem"));
            var melee1 = UTICreate.CreateUnit("Semi-Undead Blacksmith", 1000, cpos, colr, fctn1, MUTI.LoadBundleSprite("Half-Revenant_Smith"));
            var melee2 = UTICreate.CreateUnit("Half-Undead Warrior", 1500, cpos, colr, fctn1, MUTI.LoadBundleSprite("Half-Revenant_Warrior"));
            var caster1 = UTICreate.CreateUnit("Warlord Necromancer", 1800, cpos, colr, fctn1, MUTI.LoadBundleSprite("Necromancer"));
            var support1 = UTICreate.CreateUnit("Warlord Commander", 3000, cpos, colr, fctn1, MUTI.LoadBundleSprite("Warlord_Monitor"));
            // Unlike the other seven, this unit does not join fctn1. Its faction is fetched from
            // the game database by DatabaseID and passed through MUTI.SetFactionHidden.
            // SetBlueprint also gives it an unlock key.
            var melee3 = UTICreate.CreateUnit("Black Swordsman", 6000, cpos, colr, MUTI.SetFactionHidden(TABSLib.landfallContentDatabase.GetFaction(new DatabaseID(-1, 1128865892))), MUTI.LoadBundleSprite("icon_guts"));
            
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Custom Weapons";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // Each weapon follows the same two-step pattern: InitObject registers the asset loaded
            // under the same name, then SetTag files it under catt. SetBlueprint and SetWeapon
            // later find it by this exact string.
            var wpch = UTICreate.InitObject("ChoppedSteelSlasherSword", MUTI.LoadBundleGameObject("ChoppedSteelSlasherSword"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpch, catt);
            
            var wpff = UTICreate.InitObject("FirefistPunch", MUTI.LoadBundleGameObject("FirefistPunch"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpff, catt);
            
            var wpih = UTICreate.InitObject("IronworkerHammer", MUTI.LoadBundleGameObject("IronworkerHammer"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpih, catt);
            
            var wpub = UTICreate.InitObject("UndeadBook", MUTI.LoadBundleGameObject("UndeadBook"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpub, catt);
            
            var wpus = UTICreate.InitObject("UndeadStaff", MUTI.LoadBundleGameObject("UndeadStaff"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpus, catt);
            
            var wpsa = UTICreate.InitObject("SimpleHeavyAxe", MUTI.LoadBundleGameObject("SimpleHeavyAxe"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpsa, catt);
            
            var wpab = UTICreate.InitObject("AncientArcherBow", MUTI.LoadBundleGameObject("AncientArcherBow"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpab, catt);
            
            var wpaa = UTICreate.InitObject("AncientWarriorShield", MUTI.LoadBundleGameObject("AncientWarriorShield"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpaa, catt);
            
            var wpas = UTICreate.InitObject("AncientWarriorSword", MUTI.LoadBundleGameObject("AncientWarriorSword"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpas, catt);
            
            var wpgd = UTICreate.InitObject("GutsDragonslayer", MUTI.LoadBundleGameObject("GutsDragonslayer"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpgd, catt);
            
            var wpuw = UTICreate.InitObject("UndeadWarhammer", MUTI.LoadBundleGameObject("UndeadWarhammer"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpuw, catt);
            
            // No unit in SetBlueprint holds this weapon directly, but SetWeapon gives it the same
            // unstuck component, hit effect and spawned explosion as UndeadWarhammer.
            var wpus2 = UTICreate.InitObject("UndeadWarhammerSideway", MUTI.LoadBundleGameObject("UndeadWarhammerSideway"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(wpus2, catt);
            
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Custom Abilities";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // Moves are registered like weapons. SetBlueprint places them on units through
            // objectsToSpawnAsChildren, and SetCombatMove adds behaviour to six of them by name.
            // The other moves keep their prefab setup.
            var move1 = UTICreate.InitObject("Move_BackpoofDodge", MUTI.LoadBundleGameObject("Move_BackpoofDodge"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move1, catt);
            
            var move2 = UTICreate.InitObject("Move_HellfireAppraisal", MUTI.LoadBundleGameObject("Move_HellfireAppraisal"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move2, catt);
            
            // SetCombatMove attaches a RandomUnitBlueprintSpawner to this move, listing the
            // Semi-Undead Blacksmith and Half-Undead Warrior blueprints. Warlord Commander is the
            // unit that carries it.
            var move3 = UTICreate.InitObject("Move_SummonReinforcement", MUTI.LoadBundleGameObject("Move_SummonReinforcement"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move3, catt);
            
            var move4 = UTICreate.InitObject("Move_GrapplingCharge", MUTI.LoadBundleGameObject("Move_GrapplingCharge"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move4, catt);
            
            // SetCombatMove points this move's UnitSpawner at the Stone Man blueprint. Since the
            // Semi-Undead Blacksmith carries this move, that unit is the one that spawns Stone
            // Men.
            var move5 = UTICreate.InitObject("Move_GolemCarve", MUTI.LoadBundleGameObject("Move_GolemCarve"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move5, catt);
            
            var move6 = UTICreate.InitObject("Move_HardenedBodyPassive", MUTI.LoadBundleGameObject("Move_HardenedBodyPassive"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move6, catt);
            
            var move7 = UTICreate.InitObject("Move_SoulsAttackCommand", MUTI.LoadBundleGameObject("Move_SoulsAttackCommand"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move7, catt);
            
            var move8 = UTICreate.InitObject("Move_HardRockPassive", MUTI.LoadBundleGameObject("Move_HardRockPassive"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move8, catt);
            
            var move9 = UTICreate.InitObject("Move_StrugglerPassive", MUTI.LoadBundleGameObject("Move_StrugglerPassive"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move9, catt);
            
            var move10 = UTICreate.InitObject("Move_BattlefieldExperience", MUTI.LoadBundleGameObject("Move_BattlefieldExperience"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move10, catt);
            
            var move11 = UTICreate.InitObject("Move_JumpSlam", MUTI.LoadBundleGameObject("Move_JumpSlam"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move11, catt);
            
            var move12 = UTICreate.InitObject("Move_StrongParry", MUTI.LoadBundleGameObject("Move_StrongParry"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move12, catt);
            
            var move13 = UTICreate.InitObject("Move_BigSlash", MUTI.LoadBundleGameObject("Move_BigSlash"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move13, catt);
            
            var move14 = UTICreate.InitObject("Move_RollBody", MUTI.LoadBundleGameObject("Move_RollBody"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move14, catt);
            
            var move15 = UTICreate.InitObject("Move_ForwardCharge", MUTI.LoadBundleGameObject("Move_ForwardCharge"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(move15, catt);
            
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Custom Unit Bases";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // SetBlueprint assigns these bases to units. SetUnits then recognises each built unit
            // by comparing its GameObject name with a base's name, so these names must stay unique
            // among the bases.
            var ubase1 = UTICreate.InitObject("Humanoid_Undead_Buff", MUTI.LoadBundleGameObject("Humanoid_Undead_Buff"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(ubase1, catt);
            
            var ubase2 = UTICreate.InitObject("HumanoidRottenBase", MUTI.LoadBundleGameObject("HumanoidRottenBase"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(ubase2, catt);
            
            var ubase3 = UTICreate.InitObject("StoneMan_UnitBase", MUTI.LoadBundleGameObject("StoneMan_UnitBase"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(ubase3, catt);
            
            var ubase4 = UTICreate.InitObject("AncientArcherBase", MUTI.LoadBundleGameObject("AncientArcherBase"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(ubase4, catt);

            var ubase5 = UTICreate.InitObject("Humanoid_Buff", MUTI.LoadBundleGameObject("Humanoid_Buff"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(ubase5, catt);
            
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Custom Clothing";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // Clothing is referenced only through the m_props arrays in SetBlueprint. SetClothes
            // leaves these objects unchanged, so their setup comes entirely from the loaded
            // assets.
            var cloth1 = UTICreate.InitObject("SpawnEyes_Ancient", MUTI.LoadBundleGameObject("SpawnEyes_Ancient"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth1, catt);
            
            var cloth2 = UTICreate.InitObject("AncientWarriorSuitChestplate", MUTI.LoadBundleGameObject("AncientWarriorSuitChestplate"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth2, catt);
            
            var cloth3 = UTICreate.InitObject("AncientWarriorSuitGauntlet", MUTI.LoadBundleGameObject("AncientWarriorSuitGauntlet"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth3, catt);
            
            var cloth4 = UTICreate.InitObject("AncientWarriorSuitShawl", MUTI.LoadBundleGameObject("AncientWarriorSuitShawl"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth4, catt);
            
            var cloth5 = UTICreate.InitObject("AncientWarriorSuitArmArmor", MUTI.LoadBundleGameObject("AncientWarriorSuitArmArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth5, catt);
            
            var cloth6 = UTICreate.InitObject("AncientWarriorSuitPants", MUTI.LoadBundleGameObject("AncientWarriorSuitPants"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth6, catt);
            
            var cloth7 = UTICreate.InitObject("AncientWarriorSuitMask", MUTI.LoadBundleGameObject("AncientWarriorSuitMask"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth7, catt);
            
            var cloth8 = UTICreate.InitObject("AncientWarriorSuitHemming", MUTI.LoadBundleGameObject("AncientWarriorSuitHemming"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth8, catt);
            
            var cloth9 = UTICreate.InitObject("AncientWarriorSuitShirt", MUTI.LoadBundleGameObject("AncientWarriorSuitShirt"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth9, catt);

            var cloth10 = UTICreate.InitObject("AncientWarriorSuitCalfArmor", MUTI.LoadBundleGameObject("AncientWarriorSuitCalfArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth10, catt);

            var cloth11 = UTICreate.InitObject("AncientWarriorSuitShoe", MUTI.LoadBundleGameObject("AncientWarriorSuitShoe"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth11, catt);
            
            var cloth12 = UTICreate.InitObject("AncientCalfArmor", MUTI.LoadBundleGameObject("AncientCalfArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth12, catt);
            
            var cloth13 = UTICreate.InitObject("AncientMetalHandguard", MUTI.LoadBundleGameObject("AncientMetalHandguard"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth13, catt);
            
            var cloth14 = UTICreate.InitObject("AncientArmletHandarmor", MUTI.LoadBundleGameObject("AncientArmletHandarmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth14, catt);
            
            var cloth15 = UTICreate.InitObject("BrokenAncientShoulderArmor", MUTI.LoadBundleGameObject("BrokenAncientShoulderArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth15, catt);
            
            var cloth16 = UTICreate.InitObject("AncientShoulderArmor", MUTI.LoadBundleGameObject("AncientShoulderArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth16, catt);
            
            var cloth17 = UTICreate.InitObject("AncientShoulderMetalArmor", MUTI.LoadBundleGameObject("AncientShoulderMetalArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth17, catt);
            
            var cloth18 = UTICreate.InitObject("AncientArcherQuiver", MUTI.LoadBundleGameObject("AncientArcherQuiver"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth18, catt);

            var cloth19 = UTICreate.InitObject("AncientArcherHelmet", MUTI.LoadBundleGameObject("AncientArcherHelmet"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth19, catt);
            
            var cloth20 = UTICreate.InitObject("AncientArcherHemming", MUTI.LoadBundleGameObject("AncientArcherHemming"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth20, catt);
            
            var cloth21 = UTICreate.InitObject("StoneManArmGuard", MUTI.LoadBundleGameObject("StoneManArmGuard"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth21, catt);
            
            var cloth22 = UTICreate.InitObject("StoneManCalfArmor", MUTI.LoadBundleGameObject("StoneManCalfArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth22, catt);
            
            var cloth23 = UTICreate.InitObject("StoneManHemming", MUTI.LoadBundleGameObject("StoneManHemming"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth23, catt);
            
            var cloth24 = UTICreate.InitObject("StoneManLeash", MUTI.LoadBundleGameObject("StoneManLeash"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth24, catt);

            var cloth25 = UTICreate.InitObject("StoneManPant", MUTI.LoadBundleGameObject("StoneManPant"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth25, catt);
            
            var cloth26 = UTICreate.InitObject("HalfUndeadBlacksmithApronsNBelt", MUTI.LoadBundleGameObject("HalfUndeadBlacksmithApronsNBelt"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth26, catt);
            
            var cloth27 = UTICreate.InitObject("HalfUndeadBlacksmithTrunks", MUTI.LoadBundleGameObject("HalfUndeadBlacksmithTrunks"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth27, catt);
            
            var cloth28 = UTICreate.InitObject("HalfUndeadBlacksmithMask", MUTI.LoadBundleGameObject("HalfUndeadBlacksmithMask"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth28, catt);
            
            var cloth29 = UTICreate.InitObject("HalfUndeadBlacksmithWristband", MUTI.LoadBundleGameObject("HalfUndeadBlacksmithWristband"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth29, catt);
            
            var cloth30 = UTICreate.InitObject("HalfUndeadBlacksmithThighArmor", MUTI.LoadBundleGameObject("HalfUndeadBlacksmithThighArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth30, catt);
            
            var cloth31 = UTICreate.InitObject("HalfUndeadBlacksmithCalf", MUTI.LoadBundleGameObject("HalfUndeadBlacksmithCalf"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth31, catt);

            var cloth31a = UTICreate.InitObject("HalfUndeadBlacksmithAnvil", MUTI.LoadBundleGameObject("HalfUndeadBlacksmithAnvil"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth31a, catt);
            
            var cloth32 = UTICreate.InitObject("SpawnEyes_HalfUndead", MUTI.LoadBundleGameObject("SpawnEyes_HalfUndead"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth32, catt);
            
            var cloth33 = UTICreate.InitObject("HalfUndeadWarriorElbowArmor", MUTI.LoadBundleGameObject("HalfUndeadWarriorElbowArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth33, catt);
            
            var cloth34 = UTICreate.InitObject("HalfUndeadWarriorHair", MUTI.LoadBundleGameObject("HalfUndeadWarriorHair"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth34, catt);
            
            var cloth35 = UTICreate.InitObject("HalfUndeadWarriorCalfArmor", MUTI.LoadBundleGameObject("HalfUndeadWarriorCalfArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth35, catt);
            
            var cloth36 = UTICreate.InitObject("HalfUndeadWarriorArmGuard", MUTI.LoadBundleGameObject("HalfUndeadWarriorArmGuard"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth36, catt);
            
            var cloth37 = UTICreate.InitObject("HalfUndeadWarriorPants", MUTI.LoadBundleGameObject("HalfUndeadWarriorPants"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth37, catt);
            
            var cloth38 = UTICreate.InitObject("HalfUndeadWarriorHelmet", MUTI.LoadBundleGameObject("HalfUndeadWarriorHelmet"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth38, catt);
            
            var cloth39 = UTICreate.InitObject("HalfUndeadWarriorWristBand", MUTI.LoadBundleGameObject("HalfUndeadWarriorWristBand"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth39, catt);
            
            var cloth40 = UTICreate.InitObject("HalfUndeadWarriorHemming", MUTI.LoadBundleGameObject("HalfUndeadWarriorHemming"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth40, catt);

            var cloth41 = UTICreate.InitObject("HalfUndeadWarriorArrowWounds", MUTI.LoadBundleGameObject("HalfUndeadWarriorArrowWounds"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth41, catt);
            
            var cloth42 = UTICreate.InitObject("WarlordNecromancerPants", MUTI.LoadBundleGameObject("WarlordNecromancerPants"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth42, catt);
            
            var cloth43 = UTICreate.InitObject("WarlordNecromancerPennant", MUTI.LoadBundleGameObject("WarlordNecromancerPennant"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth43, catt);
            
            var cloth44 = UTICreate.InitObject("WarlordNecromancerRing", MUTI.LoadBundleGameObject("WarlordNecromancerRing"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth44, catt);
            
            var cloth45 = UTICreate.InitObject("WarlordNecromancerOutwear", MUTI.LoadBundleGameObject("WarlordNecromancerOutwear"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth45, catt);

            var cloth46 = UTICreate.InitObject("WarlordNecromancerSpikes", MUTI.LoadBundleGameObject("WarlordNecromancerSpikes"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth46, catt);
            
            var cloth47 = UTICreate.InitObject("WarlordNecromancerShoulderArmor", MUTI.LoadBundleGameObject("WarlordNecromancerShoulderArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth47, catt);
            
            var cloth48 = UTICreate.InitObject("WarlordNecromancerHemming", MUTI.LoadBundleGameObject("WarlordNecromancerHemming"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth48, catt);
            
            var cloth49 = UTICreate.InitObject("WarlordCommanderThighArmor", MUTI.LoadBundleGameObject("WarlordCommanderThighArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth49, catt);
            
            var cloth50 = UTICreate.InitObject("WarlordCommanderElbowArmor", MUTI.LoadBundleGameObject("WarlordCommanderElbowArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth50, catt);
            
            var cloth51 = UTICreate.InitObject("WarlordCommanderKneeArmor", MUTI.LoadBundleGameObject("WarlordCommanderKneeArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth51, catt);
            
            var cloth52 = UTICreate.InitObject("WarlordCommanderPants", MUTI.LoadBundleGameObject("WarlordCommanderPants"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth52, catt);

            var cloth53 = UTICreate.InitObject("WarlordCommanderFingerhookGloves", MUTI.LoadBundleGameObject("WarlordCommanderFingerhookGloves"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth53, catt);
            
            var cloth54 = UTICreate.InitObject("WarlordCommanderBackFur", MUTI.LoadBundleGameObject("WarlordCommanderBackFur"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth54, catt);
            
            var cloth55 = UTICreate.InitObject("WarlordCommanderHemming", MUTI.LoadBundleGameObject("WarlordCommanderHemming"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth55, catt);
            
            var cloth56 = UTICreate.InitObject("WarlordCommanderHelmetArmor", MUTI.LoadBundleGameObject("WarlordCommanderHelmetArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth56, catt);
            
            var cloth57 = UTICreate.InitObject("WarlordCommanderChestArmor", MUTI.LoadBundleGameObject("WarlordCommanderChestArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth57, catt);

            var cloth58 = UTICreate.InitObject("WarlordCommanderCalfArmor", MUTI.LoadBundleGameObject("WarlordCommanderCalfArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth58, catt);
            
            var cloth59 = UTICreate.InitObject("WarlordCommanderWaistArmor", MUTI.LoadBundleGameObject("WarlordCommanderWaistArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth59, catt);
            
            var cloth60 = UTICreate.InitObject("WarlordCommanderShoulderArmor", MUTI.LoadBundleGameObject("WarlordCommanderShoulderArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth60, catt);
            
            var cloth61 = UTICreate.InitObject("WarlordCommanderArmArmor", MUTI.LoadBundleGameObject("WarlordCommanderArmArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth61, catt);

            var cloth62 = UTICreate.InitObject("WarlordCommanderShoesArmor", MUTI.LoadBundleGameObject("WarlordCommanderShoesArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth62, catt);
            
            var cloth63 = UTICreate.InitObject("BlackSwordsmanThighArmor", MUTI.LoadBundleGameObject("BlackSwordsmanThighArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth63, catt);
            
            var cloth64 = UTICreate.InitObject("BlackSwordsmanHair", MUTI.LoadBundleGameObject("BlackSwordsmanHair"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth64, catt);
            
            var cloth65 = UTICreate.InitObject("BlackSwordsmanCape", MUTI.LoadBundleGameObject("BlackSwordsmanCape"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth65, catt);
            
            var cloth66 = UTICreate.InitObject("BlackSwordsmanChestplate", MUTI.LoadBundleGameObject("BlackSwordsmanChestplate"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth66, catt);

            var cloth67 = UTICreate.InitObject("BlackSwordsmanShoulderArmor", MUTI.LoadBundleGameObject("BlackSwordsmanShoulderArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth67, catt);
            
            var cloth68 = UTICreate.InitObject("BlackSwordsmanLeftArmBandage", MUTI.LoadBundleGameObject("BlackSwordsmanLeftArmBandage"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth68, catt);
            
            var cloth69 = UTICreate.InitObject("BlackSwordsmanRightArmBandage", MUTI.LoadBundleGameObject("BlackSwordsmanRightArmBandage"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth69, catt);
            
            var cloth70 = UTICreate.InitObject("BlackSwordsmanPants", MUTI.LoadBundleGameObject("BlackSwordsmanPants"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth70, catt);
            
            var cloth71 = UTICreate.InitObject("BlackSwordsmanUpperArmArmor", MUTI.LoadBundleGameObject("BlackSwordsmanUpperArmArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth71, catt);

            var cloth72 = UTICreate.InitObject("BlackSwordsmanFeetArmor", MUTI.LoadBundleGameObject("BlackSwordsmanFeetArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth72, catt);
            
            var cloth73 = UTICreate.InitObject("BlackSwordsmanLeftGlove", MUTI.LoadBundleGameObject("BlackSwordsmanLeftGlove"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth73, catt);
            
            var cloth74 = UTICreate.InitObject("BlackSwordsmanKneeArmor", MUTI.LoadBundleGameObject("BlackSwordsmanKneeArmor"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth74, catt);

            var cloth75 = UTICreate.InitObject("SpawnEyes_Guts", MUTI.LoadBundleGameObject("SpawnEyes_Guts"), csob, id, cpos, colr);
            MUTI.ItemCat.SetTag(cloth75, catt);
            
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Custom Projectiles";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // Projectiles are registered but not tagged with catt. SetProjectile has an empty
            // body, so these prefabs are used exactly as loaded.
            var proj1 = UTICreate.InitObject("P_Soulfire", MUTI.LoadBundleGameObject("P_Soulfire"), csob, id, cpos, colr);
            var proj2 = UTICreate.InitObject("P_AncientBow", MUTI.LoadBundleGameObject("P_AncientBow"), csob, id, cpos, colr);
            
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Custom Effect";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // Eff_SoulsfireChange supplies the DamageOverTimeEffect that SetWeapon and
            // SetExplosion copy into the warhammer hit effect and explosion. SetEffects adds its
            // two behaviour components.
            var effe1 = UTICreate.InitObject("Eff_SoulsfireChange", MUTI.LoadBundleGameObject("Eff_SoulsfireChange"), csob, id, cpos, colr);
            var effe2 = UTICreate.InitObject("Eff_FieryEmbers", MUTI.LoadBundleGameObject("Eff_FieryEmbers"), csob, id, cpos, colr);
            
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            comment = "Custom Explosions";
            comment = "----------------------------------------------------------------------------------------------------------------------------";
            
            // Only Exp_UndeadWarhammer is adjusted later, once as the warhammers' SpawnObject
            // target and once in SetExplosion. The other five keep their asset setup.
            var expl1 = UTICreate.InitObject("Exp_ReinforcementPoof", MUTI.LoadBundleGameObject("Exp_ReinforcementPoof"), csob, id, cpos, colr);
            var expl2 = UTICreate.InitObject("Exp_HellfireAppraisal", MUTI.LoadBundleGameObject("Exp_HellfireAppraisal"), csob, id, cpos, colr);
            var expl3 = UTICreate.InitObject("Exp_SoulsfireChange", MUTI.LoadBundleGameObject("Exp_SoulsfireChange"), csob, id, cpos, colr);
            var expl4 = UTICreate.InitObject("Exp_StoneManCarve", MUTI.LoadBundleGameObject("Exp_StoneManCarve"), csob, id, cpos, colr);
            var expl5 = UTICreate.InitObject("Exp_NecromancerPoof", MUTI.LoadBundleGameObject("Exp_NecromancerPoof"), csob, id, cpos, colr);
            var expl6 = UTICreate.InitObject("Exp_UndeadWarhammer", MUTI.LoadBundleGameObject("Exp_UndeadWarhammer"), csob, id, cpos, colr);
            
        }
        
        
        /// <summary>
        /// Each if compares the blueprint's display name with one of the eight names from Init. The
        /// blocks are independent checks rather than else-if, but the names are distinct, so at
        /// most one block runs per call. A blueprint whose name matches none of them is left
        /// untouched.
        /// </summary>
        public static void SetBlueprint(UnitBlueprint unit, DM.LandfallContentDatabase db)
        {
            if (unit.Entity.Name == "Ancient Warrior")
            {
                // These four members are set through ForceSetField with the field name as a
                // string, so a misspelt name is not caught when the code compiles. The values are
                // path strings naming the attack voice, death voice and footstep sound sets.
                unit.ForceSetField("VocalRef", "Ancient Attack Vocals/Hoplite");
                unit.ForceSetField("DeathRef", "Ancient Death Vocals/Hoplite");
                unit.ForceSetField("footRef", "Footsteps/Medium");
                unit.ForceSetField("VoicePitch", 0.5f);
                
                unit.health = 200;
                // The random size range 0.999–1.001 spans only 0.002, so units of one type come
                // out at almost exactly sizeMultiplier. The same pair is used in all eight blocks.
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.1f;
                unit.massMultiplier = 5;
                unit.balanceMultiplier = 1.2f;
                unit.balanceForceMultiplier = 1.2f;
                unit.movementSpeedMuiltiplier = 0.5f;
                
                // The shield goes in the left hand and the sword in the right. Both are looked up
                // by the names registered in Init.
                unit.LeftWeapon = DENLib.GetObject("AncientWarriorShield");
                unit.RightWeapon = DENLib.GetObject("AncientWarriorSword");

                // Assigning a new array replaces any props the blueprint already had rather than
                // adding to them. Order in the array follows the listed clothing names.
                unit.m_props = new[]
                {
                    DENLib.GetObject("SpawnEyes_Ancient"),
                    DENLib.GetObject("AncientWarriorSuitChestplate"),
                    DENLib.GetObject("AncientWarriorSuitGauntlet"),
                    DENLib.GetObject("AncientWarriorSuitShawl"),
                    DENLib.GetObject("AncientWarriorSuitArmArmor"),
                    DENLib.GetObject("AncientWarriorSuitPants"),
                    DENLib.GetObject("AncientWarriorSuitMask"),
                    DENLib.GetObject("AncientWarriorSuitHemming"),
                    DENLib.GetObject("AncientWarriorSuitShirt"),
                    DENLib.GetObject("AncientWarriorSuitCalfArmor"),
                    DENLib.GetObject("AncientWarriorSuitShoe")
                };
            }
            
            if (unit.Entity.Name == "Ancient Archer")
            {
                // Switching to AncientArcherBase means SetUnits later adds the torso, rotation and
                // death-event behaviours to units built from it.
                unit.UnitBase = DENLib.GetObject("AncientArcherBase");
                unit.ForceSetField("VocalRef", "Halloween Attack Vocals/SkeletonArcher");
                unit.ForceSetField("DeathRef", "Halloween Death Vocals/SkeletonArcher");
                unit.ForceSetField("footRef", "Footsteps/Skeleton");
                unit.ForceSetField("VoicePitch", 0.75f);
                
                unit.health = 70;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.25f;
                unit.massMultiplier = 5;
                // The bow is the only weapon and sits in RightWeapon, with the two-handed flag set
                // so the unit holds it with both hands.
                unit.holdinigWithTwoHands = true;
                
                unit.RightWeapon = DENLib.GetObject("AncientArcherBow");

                unit.m_props = new[]
                {
                    DENLib.GetObject("AncientCalfArmor"),
                    DENLib.GetObject("AncientMetalHandguard"),
                    DENLib.GetObject("AncientArmletHandarmor"),
                    DENLib.GetObject("BrokenAncientShoulderArmor"),
                    DENLib.GetObject("AncientShoulderArmor"),
                    DENLib.GetObject("AncientShoulderMetalArmor"),
                    DENLib.GetObject("AncientArcherQuiver"),
                    DENLib.GetObject("AncientArcherHelmet"),
                    DENLib.GetObject("AncientArcherHemming"),
                };
                // Each PropItemData sets only m_equip, so its other fields keep their default
                // values. The six entries name Head three times and LeftHand three times.
                unit.m_propData = new []
                {
                    new PropItemData
                    {
                        m_equip = UnitRig.EquipType.Head,
                    },
                    new PropItemData
                    {
                        m_equip = UnitRig.EquipType.Head,
                    },
                    new PropItemData
                    {
                        m_equip = UnitRig.EquipType.LeftHand,
                    },
                    new PropItemData
                    {
                        m_equip = UnitRig.EquipType.Head,
                    },
                    new PropItemData
                    {
                        m_equip = UnitRig.EquipType.LeftHand,
                    },
                    new PropItemData
                    {
                        m_equip = UnitRig.EquipType.LeftHand,
                    }
                };
            }
            
            if (unit.Entity.Name == "Stone Man")
            {
                // StoneMan_UnitBase leads SetUnits to add StoneManBehaviour and to turn off
                // rigidbody size randomisation on units built from this base.
                unit.UnitBase = DENLib.GetObject("StoneMan_UnitBase");
                unit.ForceSetField("VocalRef", "Effects/TombStoneImpact");
                unit.ForceSetField("DeathRef", "Effects/TombStonePush");
                unit.ForceSetField("footRef", "Footsteps/Minotaur");
                unit.ForceSetField("VoicePitch", 0.8f);
                
                unit.health = 400;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.25f;
                unit.massMultiplier = 20;
                unit.movementSpeedMuiltiplier = 0.8f;
                unit.holdinigWithTwoHands = true;
                
                // SimpleHeavyAxe receives a WeaponUnstuckBehaviour in SetWeapon.
                unit.RightWeapon = DENLib.GetObject("SimpleHeavyAxe");

                unit.m_props = new[]
                {
                    DENLib.GetObject("StoneManArmGuard"),
                    DENLib.GetObject("StoneManCalfArmor"),
                    DENLib.GetObject("StoneManHemming"),
                    DENLib.GetObject("StoneManLeash"),
                    DENLib.GetObject("StoneManPant")
                };

                // The only child is Move_HardRockPassive, which SetCombatMove gives a
                // HardRockPassiveMovement with its indication object.
                unit.objectsToSpawnAsChildren = new[]
                {
                    DENLib.GetObject("Move_HardRockPassive")
                };
            }
            
            if (unit.Entity.Name == "Semi-Undead Blacksmith")
            {
                // Humanoid_Undead_Buff is shared with the Half-Undead Warrior. For both units
                // SetUnits fixes rigidbody sizes and turns off eye randomisation.
                unit.UnitBase = DENLib.GetObject("Humanoid_Undead_Buff");
                unit.ForceSetField("VocalRef", "Viking Attack Vocals/Brawler");
                unit.ForceSetField("DeathRef", "Viking Death Vocals/Brawler");
                unit.ForceSetField("footRef", "Footsteps/Big");
                unit.ForceSetField("VoicePitch", 0.6f);
                
                unit.health = 700;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.25f;
                unit.massMultiplier = 10;
                unit.balanceMultiplier = 1.2f;
                unit.balanceForceMultiplier = 1.2f;
                unit.holdinigWithTwoHands = false;
                
                // FirefistPunch and IronworkerHammer get no extra components in SetWeapon, so they
                // behave as their prefabs define.
                unit.LeftWeapon = DENLib.GetObject("FirefistPunch");
                unit.RightWeapon = DENLib.GetObject("IronworkerHammer");
                

                unit.m_props = new[]
                {
                    DENLib.GetObject("HalfUndeadBlacksmithWristband"),
                    DENLib.GetObject("HalfUndeadBlacksmithThighArmor"),
                    DENLib.GetObject("HalfUndeadBlacksmithTrunks"),
                    DENLib.GetObject("HalfUndeadBlacksmithAnvil"),
                    DENLib.GetObject("HalfUndeadBlacksmithApronsNBelt"),
                    DENLib.GetObject("HalfUndeadBlacksmithCalf"),
                    DENLib.GetObject("HalfUndeadBlacksmithMask")
                };

                // Two mod moves plus one combat move fetched from the game database by DatabaseID.
                // The same ID, 1984501607, also appears in the Half-Undead Warrior, Warlord
                // Commander and Black Swordsman lists, so all four carry that move.
                unit.objectsToSpawnAsChildren = new[]
                {
                    DENLib.GetObject("Move_GolemCarve"),
                    DENLib.GetObject("Move_HardenedBodyPassive"),
                    TABSLib.landfallContentDatabase.GetCombatMove(new DatabaseID(-1, 1984501607))
                };
            }
            
            if (unit.Entity.Name == "Half-Undead Warrior")
            {
                unit.UnitBase = DENLib.GetObject("Humanoid_Undead_Buff");
                unit.ForceSetField("VocalRef", "Viking Attack Vocals/Brawler");
                unit.ForceSetField("DeathRef", "Viking Death Vocals/Brawler");
                unit.ForceSetField("footRef", "Footsteps/Big");
                unit.ForceSetField("VoicePitch", 0.6f);
                
                unit.health = 800;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.3f;
                // Mass 40 and a movement multiplier of 0.15 make this the slowest-moving of the
                // units that set a multiplier; the others use 0.5 or 0.8. animationMultiplier and
                // stepMultiplier at 0.5 slow its animation to match.
                unit.massMultiplier = 40;
                unit.balanceMultiplier = 1.5f;
                unit.balanceForceMultiplier = 1.5f;
                unit.dragMultiplier = 1.25f;
                unit.animationMultiplier = 0.5f;
                unit.stepMultiplier = 0.5f;
                unit.movementSpeedMuiltiplier = 0.15f;
                unit.holdinigWithTwoHands = true;
                
                unit.RightWeapon = DENLib.GetObject("ChoppedSteelSlasherSword");

                unit.m_props = new[]
                {
                    DENLib.GetObject("SpawnEyes_HalfUndead"),
                    DENLib.GetObject("HalfUndeadWarriorCalfArmor"),
                    DENLib.GetObject("HalfUndeadWarriorHelmet"),
                    DENLib.GetObject("HalfUndeadWarriorArrowWounds"),
                    DENLib.GetObject("HalfUndeadWarriorElbowArmor"),
                    DENLib.GetObject("HalfUndeadWarriorHair"),
                    DENLib.GetObject("HalfUndeadWarriorArmGuard"),
                    DENLib.GetObject("HalfUndeadWarriorHemming"),
                    DENLib.GetObject("HalfUndeadWarriorWristBand"),
                    DENLib.GetObject("HalfUndeadWarriorPants")
                };

                // Combines the mod's Move_GrapplingCharge and Move_HardenedBodyPassive with three
                // database moves. Two of those IDs are shared with the Black Swordsman list.
                unit.objectsToSpawnAsChildren = new[]
                {
                    DENLib.GetObject("Move_GrapplingCharge"),
                    DENLib.GetObject("Move_HardenedBodyPassive"),
                    TABSLib.landfallContentDatabase.GetCombatMove(new DatabaseID(-1, 2087946668)),
                    TABSLib.landfallContentDatabase.GetCombatMove(new DatabaseID(-1, 2119110528)),
                    TABSLib.landfallContentDatabase.GetCombatMove(new DatabaseID(-1, 1984501607))
                };

                // Assigning a new list replaces whatever movement components the blueprint had,
                // leaving KeepPreferredDistance as the only one.
                unit.MovementComponents = new System.Collections.Generic.List
                    <Landfall.TABS.AI.Components.Modifiers.IMovementComponent>
                    {new Landfall.TABS.AI.Components.Modifiers.KeepPreferredDistance()};
            }
            
            if (unit.Entity.Name == "Warlord Necromancer")
            {
                // HumanoidRottenBase makes SetUnits add the same three behaviours as the archer
                // base, including AncientArcherDeathEventBehaviour.
                unit.UnitBase = DENLib.GetObject("HumanoidRottenBase");
                unit.ForceSetField("VocalRef", "Medieval Attack Vocals/Priest");
                unit.ForceSetField("DeathRef", "Medieval Death Vocals/Priest");
                unit.ForceSetField("footRef", "Footsteps/Medium");
                unit.ForceSetField("VoicePitch", 0.55f);
                
                unit.health = 400;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.2f;
                unit.massMultiplier = 3;
                unit.holdinigWithTwoHands = false;
                
                // UndeadBook gets an UndeadBookBehavior in SetWeapon, which spawns the blueprint
                // fetched by DatabaseID. UndeadStaff gets no extra component.
                unit.LeftWeapon = DENLib.GetObject("UndeadStaff");
                unit.RightWeapon = DENLib.GetObject("UndeadBook");

                unit.m_props = new[]
                {
                    DENLib.GetObject("WarlordNecromancerPants"),
                    DENLib.GetObject("WarlordNecromancerPennant"),
                    DENLib.GetObject("WarlordNecromancerRing"),
                    DENLib.GetObject("WarlordNecromancerOutwear"),
                    DENLib.GetObject("WarlordNecromancerSpikes"),
                    DENLib.GetObject("WarlordNecromancerShoulderArmor"),
                    DENLib.GetObject("WarlordNecromancerHemming")
                };

                // Move_SoulsAttackCommand gets no component in SetCombatMove, so it runs as its
                // prefab defines.
                unit.objectsToSpawnAsChildren = new[]
                {
                    DENLib.GetObject("Move_SoulsAttackCommand")
                };
            }
            
            if (unit.Entity.Name == "Warlord Commander")
            {
                unit.UnitBase = DENLib.GetObject("Humanoid_Buff");
                unit.ForceSetField("VocalRef", "Viking Attack Vocals/Brawler");
                unit.ForceSetField("DeathRef", "Viking Death Vocals/Brawler");
                unit.ForceSetField("footRef", "Footsteps/Big");
                unit.ForceSetField("VoicePitch", 0.6f);
                
                // With size 1.8 and mass 200 this unit has the largest size and mass values of the
                // eight; only the Black Swordsman has more health.
                unit.health = 1500;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.8f;
                unit.massMultiplier = 200;
                unit.holdinigWithTwoHands = true;
                
                // UndeadWarhammer is configured in SetWeapon to apply the soulsfire
                // damage-over-time effect and to spawn Exp_UndeadWarhammer.
                unit.RightWeapon = DENLib.GetObject("UndeadWarhammer");

                unit.m_props = new[]
                {
                    DENLib.GetObject("WarlordCommanderThighArmor"),
                    DENLib.GetObject("WarlordCommanderElbowArmor"),
                    DENLib.GetObject("WarlordCommanderKneeArmor"),
                    DENLib.GetObject("WarlordCommanderPants"),
                    DENLib.GetObject("WarlordCommanderFingerhookGloves"),
                    DENLib.GetObject("WarlordCommanderBackFur"),
                    DENLib.GetObject("WarlordCommanderHemming"),
                    DENLib.GetObject("WarlordCommanderHelmetArmor"),
                    DENLib.GetObject("WarlordCommanderChestArmor"),
                    DENLib.GetObject("WarlordCommanderCalfArmor"),
                    DENLib.GetObject("WarlordCommanderWaistArmor"),
                    DENLib.GetObject("WarlordCommanderShoulderArmor"),
                    DENLib.GetObject("WarlordCommanderArmArmor"),
                    DENLib.GetObject("WarlordCommanderShoesArmor")
                };

                // Move_SummonReinforcement spawns a random Blacksmith or Half-Undead Warrior
                // through the spawner added in SetCombatMove. Move_HellfireAppraisal and
                // Move_BackpoofDodge are used as their prefabs define.
                unit.objectsToSpawnAsChildren = new[]
                {
                    DENLib.GetObject("Move_HellfireAppraisal"),
                    DENLib.GetObject("Move_BackpoofDodge"),
                    DENLib.GetObject("Move_SummonReinforcement"),
                    DENLib.GetObject("Move_HardenedBodyPassive"),
                    TABSLib.landfallContentDatabase.GetCombatMove(new DatabaseID(-1, 1984501607))
                };
            }
            
            if (unit.Entity.Name == "Black Swordsman")
            {
                // Sets the unlock key on the entity itself, alongside the hidden faction chosen in
                // Init.
                unit.Entity.SetUnlockKey("SECRET_GUTSBERSERK");
                unit.UnitBase = DENLib.GetObject("Humanoid_Buff");
                unit.ForceSetField("VocalRef", "Viking Attack Vocals/Jarl");
                unit.ForceSetField("DeathRef", "Viking Death Vocals/Jarl");
                unit.ForceSetField("footRef", "Footsteps/Big");
                unit.ForceSetField("VoicePitch", 0.65f);
                
                // Health 3000 is the highest of the eight units. balanceMultiplier 10 and
                // animationMultiplier 2 are also the largest values used for those fields.
                unit.health = 3000;
                unit.minSizeRandom = 0.999f;
                unit.maxSizeRandom = 1.001f;
                unit.sizeMultiplier = 1.4f;
                unit.stepMultiplier = 2;
                unit.massMultiplier = 100;
                unit.balanceMultiplier = 10;
                unit.animationMultiplier = 2;
                unit.removeCloseRangeMiss = true;
                unit.movementSpeedMuiltiplier = 0.8f;
                unit.holdinigWithTwoHands = true;
                
                // GutsDragonslayer gets only a WeaponUnstuckBehaviour in SetWeapon.
                unit.RightWeapon = DENLib.GetObject("GutsDragonslayer");

                unit.m_props = new[]
                {
                    DENLib.GetObject("SpawnEyes_Guts"),
                    DENLib.GetObject("BlackSwordsmanThighArmor"),
                    DENLib.GetObject("BlackSwordsmanHair"),
                    DENLib.GetObject("BlackSwordsmanCape"),
                    DENLib.GetObject("BlackSwordsmanChestplate"),
                    DENLib.GetObject("BlackSwordsmanShoulderArmor"),
                    DENLib.GetObject("BlackSwordsmanLeftArmBandage"),
                    DENLib.GetObject("BlackSwordsmanRightArmBandage"),
                    DENLib.GetObject("BlackSwordsmanPants"),
                    DENLib.GetObject("BlackSwordsmanUpperArmArmor"),
                    DENLib.GetObject("BlackSwordsmanFeetArmor"),
                    DENLib.GetObject("BlackSwordsmanLeftGlove"),
                    DENLib.GetObject("BlackSwordsmanKneeArmor")
                };

                // Ten children in total: seven mod moves and three database moves. Only
                // Move_StrugglerPassive and Move_BattlefieldExperience get extra components in
                // SetCombatMove.
                unit.objectsToSpawnAsChildren = new[]
                {
                    DENLib.GetObject("Move_StrugglerPassive"),
                    DENLib.GetObject("Move_BattlefieldExperience"),
                    DENLib.GetObject("Move_JumpSlam"),
                    DENLib.GetObject("Move_StrongParry"),
                    DENLib.GetObject("Move_BigSlash"),
                    DENLib.GetObject("Move_ForwardCharge"),
                    DENLib.GetObject("Move_RollBody"),
                    TABSLib.landfallContentDatabase.GetCombatMove(new DatabaseID(-1, 2131605798)),
                    TABSLib.landfallContentDatabase.GetCombatMove(new DatabaseID(-1, 2119110528)),
                    TABSLib.landfallContentDatabase.GetCombatMove(new DatabaseID(-1, 1984501607))
                };

                // Replaces the movement list with NeverStopRunning alone, in the same way the
                // Half-Undead Warrior block installs KeepPreferredDistance.
                unit.MovementComponents =
                    new System.Collections.Generic.List<Landfall.TABS.AI.Components.Modifiers.IMovementComponent>
                        {new Landfall.TABS.AI.Components.Modifiers.NeverStopRunning()};
            }
        }
        
        /// <summary>
        /// The parameter is immediately overwritten by the registered Eff_SoulsfireChange prefab,
        /// so each call configures that prefab whatever effect was passed in. If the lookup returns
        /// null, nothing happens.
        /// </summary>
        public static void SetEffects(GameObject effect)
        {
            if ((effect = DENLib.GetObject("Eff_SoulsfireChange")) != null)
            {
                // The TryGetComponent checks keep repeated calls from adding a second copy of
                // either behaviour to the prefab.
                if (!effect.TryGetComponent(out MiddleEarthRingCustomScripts.DeathEventActiveCheckerBehaviour _)) effect.AddComponent<MiddleEarthRingCustomScripts.DeathEventActiveCheckerBehaviour>();
                // The new SetTeamInstantBehaviour gets the first UnitSpawner found on the effect
                // or its children. If the behaviour already exists, its unitSpawner is left as it
                // is.
                if (!effect.TryGetComponent(out MiddleEarthRingCustomScripts.SetTeamInstantBehaviour _)) effect.AddComponent<MiddleEarthRingCustomScripts.SetTeamInstantBehaviour>().unitSpawner = effect.GetComponentInChildren<UnitSpawner>();
            }
        }
        
        /// <summary>
        /// Runs only for the registered Exp_UndeadWarhammer, matched by reference. It requires an
        /// AddObjectEffect on the explosion itself and a DamageOverTimeEffect under
        /// Eff_SoulsfireChange. It copies that effect in, so the explosion applies the same damage
        /// over time as a direct warhammer hit.
        /// </summary>
        public static void SetExplosion(GameObject explosion)
        {
            if (explosion == DENLib.GetObject("Exp_UndeadWarhammer")) explosion.GetComponent<AddObjectEffect>().EffectPrefab = DENLib.GetObject("Eff_SoulsfireChange").GetComponentInChildren<DamageOverTimeEffect>();
        }

        /// <summary>
        /// Recognises a built unit by comparing its GameObject name with the names of the five
        /// registered bases. Each matching branch adds behaviours and tags meshes. The AddComponent
        /// calls are unguarded, so running this twice on the same unit adds duplicate components.
        /// </summary>
        public static void SetUnits(Unit unit, DM.LandfallContentDatabase db)
        {
            // Units on HumanoidRottenBase, used by the Warlord Necromancer, get the same
            // death-event behaviour type as the archer base. Its skull and bones fields are each
            // filled by a separate LoadBundleGameObject call.
            if (unit.gameObject.name == DENLib.GetObject("HumanoidRottenBase").name)
            {
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.StabilizeMainRigRotationBehaviour>();
                var behaviour_DeathEvent = unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.AncientArcherDeathEventBehaviour>();
                behaviour_DeathEvent.skull = MUTI.LoadBundleGameObject("AncientSkullVFX");
                behaviour_DeathEvent.bones = MUTI.LoadBundleGameObject("AncientBonesVFX");
                // Unity only accepts a tag that is defined in the project's tag list. Every object
                // holding a SkinnedMeshRenderer, including the root if it has one, is tagged.
                foreach (var child in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) child.gameObject.tag = "UnitMesh";
            }
            
            // Ancient Archer units get their skull and bones death effects from two different
            // assets, AncientSkullVFX and AncientBonesVFX.
            if (unit.gameObject.name == DENLib.GetObject("AncientArcherBase").name)
            {
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.StabilizeMainRigRotationBehaviour>();
                var behaviour_DeathEvent = unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.AncientArcherDeathEventBehaviour>();
                behaviour_DeathEvent.skull = MUTI.LoadBundleGameObject("AncientSkullVFX");
                behaviour_DeathEvent.bones = MUTI.LoadBundleGameObject("AncientBonesVFX");
                foreach (var child in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) child.gameObject.tag = "UnitMesh";
            }
            
            // The sound path given to StoneManBehaviour is the same one SetBlueprint uses as the
            // Stone Man's DeathRef.
            if (unit.gameObject.name == DENLib.GetObject("StoneMan_UnitBase").name)
            {
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.StabilizeMainRigRotationBehaviour>();
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.StoneManBehaviour>().soundEffect = "Effects/TombStonePush";
                // Requires a RigidbodyHolder somewhere under the unit. Turning off size
                // randomisation keeps body-part sizes fixed, in line with the narrow size range
                // set in SetBlueprint.
                unit.GetComponentInChildren<RigidbodyHolder>().randomizeRigidbodySizes = false;
                
                foreach (var child in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) child.gameObject.tag = "UnitMesh";
            }
            
            // Used by both the Semi-Undead Blacksmith and the Half-Undead Warrior. It requires
            // both a RigidbodyHolder and an EyeSpawner in the hierarchy.
            if (unit.gameObject.name == DENLib.GetObject("Humanoid_Undead_Buff").name)
            {
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.StabilizeMainRigRotationBehaviour>();
                unit.GetComponentInChildren<RigidbodyHolder>().randomizeRigidbodySizes = false;
                // With eye randomisation off, these units keep their eye setup fixed; the
                // SpawnEyes_ props are listed in some units' m_props.
                unit.GetComponentInChildren<EyeSpawner>().randomizeEyes = false;
                
                foreach (var child in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) child.gameObject.tag = "UnitMesh";
            }
            
            // Identical steps to the Humanoid_Undead_Buff branch, for the Warlord Commander and
            // the Black Swordsman.
            if (unit.gameObject.name == DENLib.GetObject("Humanoid_Buff").name)
            {
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.KeepTorsoOffGroundBehaviour>();
                unit.gameObject.AddComponent<MiddleEarthRingCustomScripts.StabilizeMainRigRotationBehaviour>();
                unit.GetComponentInChildren<RigidbodyHolder>().randomizeRigidbodySizes = false;
                unit.GetComponentInChildren<EyeSpawner>().randomizeEyes = false;
                
                foreach (var child in unit.GetComponentsInChildren<SkinnedMeshRenderer>()) child.gameObject.tag = "UnitMesh";
            }
        }

        /// <summary>
        /// Only the weapon parameter is read. Each line compares it by reference with one
        /// registered prefab, so a weapon can match several consecutive lines; both warhammers
        /// match three. A weapon matching none of them is left untouched.
        /// </summary>
        public static void SetWeapon(GameObject weapon, HoldingHandler.HandType hand, Team team, Unit unit, MeleeWeapon melee, RangeWeapon range, DM.LandfallContentDatabase db)
        {
            // The book's spawn target is a game blueprint fetched by DatabaseID, not one of the
            // mod's units.
            if (weapon == DENLib.GetObject("UndeadBook")) weapon.AddComponent<MiddleEarthRingCustomScripts.UndeadBookBehavior>().unitToSpawn = TABSLib.landfallContentDatabase.GetUnitBlueprint(new DatabaseID(-1, 952332855));
            // SimpleHeavyAxe, ChoppedSteelSlasherSword, both warhammers and GutsDragonslayer each
            // receive one WeaponUnstuckBehaviour here.
            if (weapon == DENLib.GetObject("SimpleHeavyAxe")) weapon.AddComponent<MiddleEarthRingCustomScripts.WeaponUnstuckBehaviour>();
            if (weapon == DENLib.GetObject("ChoppedSteelSlasherSword")) weapon.AddComponent<MiddleEarthRingCustomScripts.WeaponUnstuckBehaviour>();
            if (weapon == DENLib.GetObject("UndeadWarhammer")) weapon.AddComponent<MiddleEarthRingCustomScripts.WeaponUnstuckBehaviour>();
            // Requires a MeleeWeaponAddEffect under the warhammer and a DamageOverTimeEffect under
            // Eff_SoulsfireChange. A hit then applies the same effect that SetExplosion places on
            // the explosion.
            if (weapon == DENLib.GetObject("UndeadWarhammer")) weapon.GetComponentInChildren<MeleeWeaponAddEffect>().EffectPrefab = DENLib.GetObject("Eff_SoulsfireChange").GetComponentInChildren<DamageOverTimeEffect>();
            // Sets the warhammer's SpawnObject target to the registered Exp_UndeadWarhammer
            // prefab, which SetExplosion configures separately.
            if (weapon == DENLib.GetObject("UndeadWarhammer")) weapon.GetComponentInChildren<SpawnObject>().objectToSpawn = DENLib.GetObject("Exp_UndeadWarhammer");
            // These three lines repeat the UndeadWarhammer setup for the sideways variant, so both
            // weapons apply the same effect and spawn the same explosion.
            if (weapon == DENLib.GetObject("UndeadWarhammerSideway")) weapon.AddComponent<MiddleEarthRingCustomScripts.WeaponUnstuckBehaviour>();
            if (weapon == DENLib.GetObject("UndeadWarhammerSideway")) weapon.GetComponentInChildren<MeleeWeaponAddEffect>().EffectPrefab = DENLib.GetObject("Eff_SoulsfireChange").GetComponentInChildren<DamageOverTimeEffect>();
            if (weapon == DENLib.GetObject("UndeadWarhammerSideway")) weapon.GetComponentInChildren<SpawnObject>().objectToSpawn = DENLib.GetObject("Exp_UndeadWarhammer");
            // GutsDragonslayer, the Black Swordsman's weapon, gets only the unstuck behaviour.
            if (weapon == DENLib.GetObject("GutsDragonslayer")) weapon.AddComponent<MiddleEarthRingCustomScripts.WeaponUnstuckBehaviour>();
        }
        
        /// <summary>
        /// Empty body: every projectile, including P_Soulfire and P_AncientBow, passes through
        /// unchanged.
        /// </summary>
        public static void SetProjectile(GameObject proj, ProjectileHit projhit, DM.LandfallContentDatabase db)
        {
        }

        /// <summary>
        /// Only the move parameter is read, and it is compared by reference with the registered
        /// moves. Moves not named here keep their prefab setup.
        /// </summary>
        public static void SetCombatMove(GameObject move, DodgeMove dodge, BlockMove block, SpawnObject spawn, Cost cost, Wings wings, ReaperWings reaper, DM.LandfallContentDatabase db)
        {
            // Builds a two-entry array by blueprint name, so the spawner draws from the
            // Semi-Undead Blacksmith and the Half-Undead Warrior. Both names must match the
            // CreateUnit calls in Init.
            if (move == DENLib.GetObject("Move_SummonReinforcement")) move.AddComponent<MiddleEarthRingCustomScripts.RandomUnitBlueprintSpawner>().unitBlueprints = new UnitBlueprint[]{DENLib.GetBlueprint("Semi-Undead Blacksmith"), DENLib.GetBlueprint("Half-Undead Warrior")};
            // Requires a UnitSpawner under Move_GolemCarve. The Blacksmith that carries this move
            // then spawns Stone Man units.
            if (move == DENLib.GetObject("Move_GolemCarve")) move.GetComponentInChildren<UnitSpawner>().unitBlueprint = DENLib.GetBlueprint("Stone Man");
            // Used by the Blacksmith, the Half-Undead Warrior and the Commander. The indication
            // object is loaded from the asset named HardenedBodyIndicationObject.
            if (move == DENLib.GetObject("Move_HardenedBodyPassive")) move.AddComponent<MiddleEarthRingCustomScripts.HardenedBodyPassiveMovement>().indicationObject = MUTI.LoadBundleGameObject("HardenedBodyIndicationObject");
            // Only the Stone Man carries this move. Its indication asset is
            // HardBodyIndicationObject, a different asset from the one used by the hardened-body
            // move above.
            if (move == DENLib.GetObject("Move_HardRockPassive")) move.AddComponent<MiddleEarthRingCustomScripts.HardRockPassiveMovement>().indicationObject = MUTI.LoadBundleGameObject("HardBodyIndicationObject");
            // This line and the next configure the Black Swordsman's two passive moves, adding one
            // behaviour each with no fields set.
            if (move == DENLib.GetObject("Move_StrugglerPassive")) move.AddComponent<MiddleEarthRingCustomScripts.StrugglerPassiveMovementBehaviour>();
            if (move == DENLib.GetObject("Move_BattlefieldExperience")) move.AddComponent<MiddleEarthRingCustomScripts.BattlefieldAIBehaviour>();
        }
        
        /// <summary>
        /// Empty body: clothing registered in Init is used exactly as loaded.
        /// </summary>
        public static void SetClothes(GameObject cloth, CharacterItem ci, Renderer render, MeshRenderer mesh, SkinnedMeshRenderer skinnedMesh, DM.LandfallContentDatabase db)
        {
        }
        
        /// <summary>
        /// Empty body: objects passed to this hook are not changed.
        /// </summary>
        public static void SetAllGameObject(GameObject all, DM.LandfallContentDatabase db)
        {
        }
    }
}
