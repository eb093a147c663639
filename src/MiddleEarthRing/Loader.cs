/*
 * Loads the mod's embedded asset bundle when the game starts, then sweeps every loaded GameObject
 * and unit blueprint and hands each to UManager routines chosen by the components it carries.
 * Awake applies Harmony patches first and then starts the Call coroutine. Call loads the bundle
 * into Uti.bundle, initialises UManager with the Landfall content database and hooks scene
 * loading. It then waits for the game's services before the sweep, so content is only edited once
 * the save loader exists. The three logging helpers share one static enableDebug switch.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BepInEx;
using UnityEngine.SceneManagement;
using Landfall.TABS;
using HarmonyLib;
using static MiddleEarthRing.Uti;
using DM;
using MiddleEarthRingCustomScripts;

namespace MiddleEarthRing
{
    [BepInDependency("CaltaRia.DirectEmbedNest", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin("CaltaRia.MiddleEarthRing", "MiddleEarthRing", "1.0.6")]

    class Loader : BaseUnityPlugin
    {
        /// <summary>
        /// Gates Log, LogWarning and LogError; it starts false, so all three stay silent unless
        /// something sets it.
        /// </summary>
        public static bool enableDebug;
        public static string modName = "MiddleEarthRing";

        public Loader() { }

        public void SceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            // sceneLoaded fires on every scene load, so the prop is spawned again each time this
            // sandbox map is entered, and in no other map.
            if (scene.name == "05_Sandbox_Medieval_VC")
            {
                Instantiate(Uti.MUTI.LoadBundleGameObject("GutsSecretProp"));
            }
        }

        /// <summary>
        /// Returns null when no resource has exactly this name or the stream cannot be read, so
        /// callers must handle a null bundle.
        /// </summary>
        public AssetBundle LoadBundle(string assetBundleName) //* Load the AssetBundle from the manifest resource streams.
        {
            Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assetBundleName);

            if (manifestResourceStream == null)
                return null;
            if (!manifestResourceStream.CanRead)
                return null;

            return AssetBundle.LoadFromStream(manifestResourceStream);
        }

        private void ApplyHarmony() //* Patch all Harmony methods in the game, call this in Awake()
		{
			// Try to apply Harmony patches and trigger logs showing whether it succeeded or not.
			try
			{
				// The Harmony instance id is the mod name, so patches applied here are grouped
				// under that id.
				Harmony harmony = new Harmony(Loader.modName);
				harmony.PatchAll(Assembly.GetExecutingAssembly());

				// Log success.
				Log($"[{Loader.modName}] Harmony patched successfully!");
			}
			catch (Exception e)
			{
				// Log failure.
				LogError($"[{Loader.modName}] Harmony patch failed: {e}");
				// Like the other log calls, this prints only when enableDebug is true.
				Log("Please contact CaltaRia or try reloading the game for proper installation...");
			}
		}

        public static void Log(string message)
        {
            if (enableDebug)
            {
                Debug.Log($"{modName} [Log] : {message}");
            }
        }

        public static void LogWarning(string message)
        {
            if (enableDebug)
            {
                Debug.LogWarning($"{modName} [Warn] : {message}");
            }
        }

        public static void LogError(string message)
        {
            if (enableDebug)
            {
                Debug.LogError($"{modName} [Error] :{message}");
            }
        }

        private void Awake() //* When first loaded into TABS
        {
            // Patches go in before the coroutine starts so they already apply while content is
            // being edited.
            ApplyHarmony(); //* Apply the harmony methods first.
            StartCoroutine(Call()); //* Start the coroutine.
        }

        private IEnumerator Call()
        {
            Debug.Log($"Loading {modName}!");
            // This database is passed on to UManager, so every registration below targets the same
            // content database.
            var db = ContentDatabase.Instance().LandfallContentDatabase;
            //* Start by loading the AssetBundle embedded in this assembly.
            Uti.bundle = LoadBundle("middleearthringbundle");

            //* Register the initializing actions you need to load
            UManager.Init(db);
            // Subscribed after the bundle is assigned, because SceneLoaded fetches the prop
            // through it.
            SceneManager.sceneLoaded += SceneLoaded;

            //* Wait until ServiceLocator has spawned, then load in the GameObject's dependencies
            //* such as Units, Projectiles, etc.
            yield return new WaitUntil(() => FindObjectOfType<ServiceLocator>() != null);
            // Waiting for both the ServiceLocator object and the save loader service keeps the
            // sweep from running before the game has built its content.
            yield return new WaitUntil(() => (ServiceLocator.GetService<ISaveLoaderService>() != null)); //*This is the service that loads in all your progress.
			// FindObjectsOfTypeAll also returns inactive objects and prefab assets, not only
			// objects in open scenes.
			GameObject[] array = Resources.FindObjectsOfTypeAll<GameObject>();
			// The checks below are independent, so one object with several matching components,
			// such as a weapon that also has a Unit, goes through each matching UManager call.
			for (int i = 0; i < array.Length; i++)
			{
				Log("Current Debugged Game Object : " + array[i].name);
				if (array[i].GetComponent<Explosion>())
				{
					Log("Currently editing Explosion : " + array[i].name);
					UManager.SetExplosion(array[i]);
				}
				if (array[i].GetComponent<WeaponItem>())
				{
					Log("Currently editing Weapon : " + array[i].name);
					// Each GetComponent here may return null when the weapon lacks that component;
					// they are passed as found.
					UManager.SetWeapon(array[i], array[i].GetComponent<HoldingHandler.HandType>(), array[i].GetComponent<Team>(), array[i].GetComponent<Unit>(), array[i].GetComponent<MeleeWeapon>(), array[i].GetComponent<RangeWeapon>(), db);
					if (array[i].GetComponent<MeleeWeapon>())
					{
						// The root is known to have a MeleeWeapon, so GetComponentInChildren finds
						// the root's own one first, as it searches the object itself before its
						// children.
						array[i].GetComponentInChildren<MeleeWeapon>().Validate();
					}
					if (array[i].GetComponent<RangeWeapon>())
					{
						array[i].GetComponentInChildren<RangeWeapon>().Validate();
					}
				}
				if (array[i].GetComponent<ProjectileHit>())
				{
					Log("Currently editing Projectile : " + array[i].name);
					UManager.SetProjectile(array[i], array[i].GetComponent<ProjectileHit>(), db);
				}

				if (array[i].GetComponent<PlaySoundEffect>())
				{
					Log("Currently editing Effect : " + array[i].name);
					UManager.SetEffects(array[i]);
				}
				if (array[i].GetComponent<Unit>())
				{
					Log("Currently editing Unit : " + array[i].name);
					UManager.SetUnits(array[i].GetComponent<Unit>(), db);
				}
				if (array[i].GetComponent<SpecialAbility>())
				{
					Log("Currently editing Movement : " + array[i].name);
					UManager.SetCombatMove(array[i], array[i].GetComponent<DodgeMove>(), array[i].GetComponent<BlockMove>(), array[i].GetComponentInChildren<SpawnObject>(), array[i].GetComponent<Cost>(), array[i].GetComponent<Wings>(), array[i].GetComponent<ReaperWings>(), db);
				}
				if (array[i].GetComponent<PropItem>())
				{
					Log("Currently editing Clothing : " + array[i].name);
					UManager.SetClothes(array[i], array[i].GetComponent<CharacterItem>(), array[i].GetComponent<Renderer>(), array[i].GetComponent<MeshRenderer>(), array[i].GetComponent<SkinnedMeshRenderer>(), db);
				}
				// GetComponentInChildren includes the object itself, so an object handled by
				// SetEffects above also has its own sound effects validated here.
				if (array[i].GetComponentInChildren<PlaySoundEffect>())
				{
					Log("Current Validated Sound Effect : " + array[i].name);
					PlaySoundEffect[] componentsInChildren = array[i].GetComponentsInChildren<PlaySoundEffect>();
					for (int j = 0; j < componentsInChildren.Length; j++)
					{
						componentsInChildren[j].Validate();
					}
				}
				// Runs for every object in the sweep, whatever components it has.
				UManager.SetAllGameObject(array[i],db);
			}
			// Blueprints are processed after all GameObjects, so their SetBlueprint call sees
			// weapons, units and clothing already edited.
			UnitBlueprint[] array2 = Resources.FindObjectsOfTypeAll<UnitBlueprint>();
			for (int k = 0; k < array2.Length; k++)
			{
				Log("Blueprint currently debugged : " + array2[k].Entity.Name);
				UManager.SetBlueprint(array2[k],db);
				array2[k].Validate();
			}
			Debug.Log($"Successfully loaded {modName}!");
        }
    }
}
