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
			GameObject[] gameObjects = Resources.FindObjectsOfTypeAll<GameObject>();
			// The checks below are independent, so one object with several matching components,
			// such as a weapon that also has a Unit, goes through each matching UManager call.
			for (int i = 0; i < gameObjects.Length; i++)
			{
				Log("Current Debugged Game Object : " + gameObjects[i].name);
				if (gameObjects[i].GetComponent<Explosion>())
				{
					Log("Currently editing Explosion : " + gameObjects[i].name);
					UManager.SetExplosion(gameObjects[i]);
				}
				if (gameObjects[i].GetComponent<WeaponItem>())
				{
					Log("Currently editing Weapon : " + gameObjects[i].name);
					// Each GetComponent here may return null when the weapon lacks that component;
					// they are passed as found.
					UManager.SetWeapon(gameObjects[i], gameObjects[i].GetComponent<HoldingHandler.HandType>(), gameObjects[i].GetComponent<Team>(), gameObjects[i].GetComponent<Unit>(), gameObjects[i].GetComponent<MeleeWeapon>(), gameObjects[i].GetComponent<RangeWeapon>(), db);
					if (gameObjects[i].GetComponent<MeleeWeapon>())
					{
						// The root is known to have a MeleeWeapon, so GetComponentInChildren finds
						// the root's own one first, as it searches the object itself before its
						// children.
						gameObjects[i].GetComponentInChildren<MeleeWeapon>().Validate();
					}
					if (gameObjects[i].GetComponent<RangeWeapon>())
					{
						gameObjects[i].GetComponentInChildren<RangeWeapon>().Validate();
					}
				}
				if (gameObjects[i].GetComponent<ProjectileHit>())
				{
					Log("Currently editing Projectile : " + gameObjects[i].name);
					UManager.SetProjectile(gameObjects[i], gameObjects[i].GetComponent<ProjectileHit>(), db);
				}

				if (gameObjects[i].GetComponent<PlaySoundEffect>())
				{
					Log("Currently editing Effect : " + gameObjects[i].name);
					UManager.SetEffects(gameObjects[i]);
				}
				if (gameObjects[i].GetComponent<Unit>())
				{
					Log("Currently editing Unit : " + gameObjects[i].name);
					UManager.SetUnits(gameObjects[i].GetComponent<Unit>(), db);
				}
				if (gameObjects[i].GetComponent<SpecialAbility>())
				{
					Log("Currently editing Movement : " + gameObjects[i].name);
					UManager.SetCombatMove(gameObjects[i], gameObjects[i].GetComponent<DodgeMove>(), gameObjects[i].GetComponent<BlockMove>(), gameObjects[i].GetComponentInChildren<SpawnObject>(), gameObjects[i].GetComponent<Cost>(), gameObjects[i].GetComponent<Wings>(), gameObjects[i].GetComponent<ReaperWings>(), db);
				}
				if (gameObjects[i].GetComponent<PropItem>())
				{
					Log("Currently editing Clothing : " + gameObjects[i].name);
					UManager.SetClothes(gameObjects[i], gameObjects[i].GetComponent<CharacterItem>(), gameObjects[i].GetComponent<Renderer>(), gameObjects[i].GetComponent<MeshRenderer>(), gameObjects[i].GetComponent<SkinnedMeshRenderer>(), db);
				}
				// GetComponentInChildren includes the object itself, so an object handled by
				// SetEffects above also has its own sound effects validated here.
				if (gameObjects[i].GetComponentInChildren<PlaySoundEffect>())
				{
					Log("Current Validated Sound Effect : " + gameObjects[i].name);
					PlaySoundEffect[] soundEffects = gameObjects[i].GetComponentsInChildren<PlaySoundEffect>();
					for (int j = 0; j < soundEffects.Length; j++)
					{
						soundEffects[j].Validate();
					}
				}
				// Runs for every object in the sweep, whatever components it has.
				UManager.SetAllGameObject(gameObjects[i],db);
			}
			// Blueprints are processed after all GameObjects, so their SetBlueprint call sees
			// weapons, units and clothing already edited.
			UnitBlueprint[] blueprints = Resources.FindObjectsOfTypeAll<UnitBlueprint>();
			for (int k = 0; k < blueprints.Length; k++)
			{
				Log("Blueprint currently debugged : " + blueprints[k].Entity.Name);
				UManager.SetBlueprint(blueprints[k],db);
				blueprints[k].Validate();
			}
			Debug.Log($"Successfully loaded {modName}!");
        }
    }
}
