/*
 * Loads the mod once the game's services exist by waiting in a coroutine, then walking every
 * loaded GameObject and UnitBlueprint. Harmony patches are applied first, in Awake, before any
 * content is touched. During the walk, each object is handed to the matching UManager setters
 * based on which components it carries, and the embedded asset bundle is stored on MUTI before any
 * of them runs. After the pass, a scene-load hook is registered that spawns a prop in one sandbox
 * map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BepInEx;
using DM;
using HarmonyLib;
using Landfall.TABS.AI.Components;
using Landfall.TABS.UnitEditor;
using MiddleEarthRing.Uti;
using SLMA;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MiddleEarthRing
{
	[BepInPlugin("CaltaRia.MiddleEarthRing", "MiddleEarthRing", "1.0.5")]
	[BepInDependency("org.bepinex.plugins.SLMAcore", BepInDependency.DependencyFlags.HardDependency)]

	internal class Loader
	: BaseUnityPlugin
	{
		/// <summary>
		/// Gates Log, LogWarning and LogError. While it is false, even the Harmony failure message
		/// is dropped, but the load banners in Call still print.
		/// </summary>
		public static bool enableDebug = false;
		private void Awake()
		{
			ApplyHarmony();
			// Call defers loading across frames because ServiceLocator and the content database
			// are not ready during Awake.
			StartCoroutine(Call());
		}

		public void SceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
		{
			// Only this exact scene name triggers the spawn. The handler is attached only at the
			// end of LoadMod, so scenes loaded earlier never reach it.
			if (scene.name == "05_Sandbox_Medieval_VC")
			  Instantiate(MUTI.LoBuGaOb("GutsSecretProp"));
		}

		public AssetBundle LoadBundle( string assetBundleName)
        {
            // The name must match the embedded resource's manifest name exactly, or the stream is
            // null.
            Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assetBundleName);
            bool flag = manifestResourceStream == null;
            AssetBundle result;
            // A missing or unreadable resource yields null rather than throwing, so MUTI.bundle
            // can end up null.
            if (flag)
            {
                result = null;
            }
            else
            {
				bool flag2 = !manifestResourceStream.CanRead;
                if (flag2)
                {
                    result = null;
                }
                else
                {
                    result = AssetBundle.LoadFromStream(manifestResourceStream);
                }
            }
            return result;
        }

		public static string modName = "MiddleEarthRing";

		private void ApplyHarmony()
		{
			try
				{
					// PatchAll applies every Harmony patch class in this assembly under the
					// modName id.
					new Harmony(modName).PatchAll(Assembly.GetExecutingAssembly());
					Log($"[{modName}] Harmony patched successfully!");
				}
			catch (Exception exc)
				{
					LogError($"[{modName}] Harmony patch failed: {exc}");
					Log("Please contact Robin Example or try reloading the game for proper installation...");
				}
		}

		public void LoadMod()
		{
			{
				SLMALoader sLMALoader = SLMALoader.GetInstance();
				LandfallContentDatabase landfallContentDatabase = ContentDatabase.Instance().LandfallContentDatabase;
				
				// The bundle is assigned before UManager.Init and the object pass, in case later
				// steps read from it.
				MUTI.bundle = LoadBundle("middleearthringbundle");
				
				UManager.Init(landfallContentDatabase);
				// FindObjectsOfTypeAll also returns inactive objects and prefabs, not just objects
				// in the open scene.
				GameObject[] array = Resources.FindObjectsOfTypeAll<GameObject>();
				for (int i = 0; i < array.Length; i++)
				{
					Log("Current Debugged Game Object : " + array[i].name);
					// Converting a Unity component to bool is a null check. The branches are
					// separate ifs, so one object carrying, say, both a WeaponItem and a Unit goes
					// through both setters.
					bool flag = array[i].GetComponent<Explosion>();
					if (flag)
					{
						Log("Currently editing Explosion : " + array[i].name);
						UManager.SetExplosion(array[i]);
					}
					bool flag2 = array[i].GetComponent<Landfall.TABS.WeaponItem>();
					if (flag2)
					{
						Log("Currently editing Weapon : " + array[i].name);
						UManager.SetWeapon(array[i], array[i].GetComponent<HoldingHandler.HandType>(), array[i].GetComponent<Landfall.TABS.Team>(), array[i].GetComponent<Landfall.TABS.Unit>(), array[i].GetComponent<MeleeWeapon>(), array[i].GetComponent<RangeWeapon>(), landfallContentDatabase);
						// GetComponentInChildren also searches the object itself, so a weapon on
						// the root gets validated.
						if (array[i].GetComponent<MeleeWeapon>()) array[i].GetComponentInChildren<MeleeWeapon>().Validate();
						if (array[i].GetComponent<RangeWeapon>()) array[i].GetComponentInChildren<RangeWeapon>().Validate();
					}
					bool flag3 = array[i].GetComponent<ProjectileHit>();
					if (flag3)
					{
						Log("Currently editing Projectile : " + array[i].name);
						UManager.SetProjectile(array[i], array[i].GetComponent<ProjectileHit>(), landfallContentDatabase);
					}
					bool flag4 = array[i].GetComponent<PlaySoundEffect>();
					if (flag4)
					{
						Log("Currently editing Effect : " + array[i].name);
						UManager.SetEffects(array[i]);
					}
					bool flag5 = array[i].GetComponent<Landfall.TABS.Unit>();
					if (flag5)
					{
						Log("Currently editing Unit : " + array[i].name);
						UManager.SetUnits(array[i].GetComponent<Landfall.TABS.Unit>(), landfallContentDatabase);
					}
					bool flag6 = array[i].GetComponent<SpecialAbility>();
					if (flag6)
					{
						Log("Currently editing Movement : " + array[i].name);
						UManager.SetCombatMove(array[i], array[i].GetComponent<DodgeMove>(), array[i].GetComponent<BlockMove>(), array[i].GetComponentInChildren<SpawnObject>(), array[i].GetComponent<Landfall.TABS.Cost>(), array[i].GetComponent<Wings>(), array[i].GetComponent<ReaperWings>() , landfallContentDatabase);
					}
					bool flag7 = array[i].GetComponent<Landfall.TABS.PropItem>();
					if (flag7)
					{
						Log("Currently editing Clothing : " + array[i].name);
						UManager.SetClothes(array[i], array[i].GetComponent<Landfall.TABS.CharacterItem>(), array[i].GetComponent<Renderer>(), array[i].GetComponent<MeshRenderer>(), array[i].GetComponent<SkinnedMeshRenderer>(), landfallContentDatabase);
					}
					// Unlike the earlier check, this one looks in children too, and it validates
					// every PlaySoundEffect found.
					bool flag8 = array[i].GetComponentInChildren<PlaySoundEffect>();
					if (flag8)
					{
						Log("Current Validated Sound Effect : " + array[i].name);
						PlaySoundEffect[] comps = array[i].GetComponentsInChildren<PlaySoundEffect>();
						foreach (PlaySoundEffect pse in comps) pse.Validate();
					}
					// Runs for every object, whether or not any branch above matched.
					UManager.SetAllGameObject(array[i], landfallContentDatabase);
				}
				// Blueprints are handled after all GameObjects, so UManager.SetBlueprint sees
				// objects already passed through the setters above.
				Landfall.TABS.UnitBlueprint[] array3 = Resources.FindObjectsOfTypeAll<Landfall.TABS.UnitBlueprint>();
				for (int i = 0; i < array3.Length; i++)
				{
					Log("Blueprint currently debugged : " + array3[i].Entity.Name);
					UManager.SetBlueprint(array3[i], landfallContentDatabase);
					
					array3[i].Validate();
				}
				
				// Triggers a quick refresh of custom workshop content once all edits are done.
				ServiceLocator.GetService<Landfall.TABS.Workshop.CustomContentLoaderModIO>().QuickRefresh(Landfall.TABS.Workshop.WorkshopContentType.Custom, null);

				// Subscribing here means each call to LoadMod would add another handler.
				SceneManager.sceneLoaded += this.SceneLoaded;
			}
		}

		public static void Log(string message)
		{
			{
				bool flag = enableDebug;
				if (flag)
				{
					Debug.Log(modName + " [Log] : " + message);
				}
			}
		}

		public static void LogWarning(string message)
		{
			{
				bool flag = enableDebug;
				if (flag)
				{
					Debug.LogWarning(modName + " [Warn] : " + message);
				}
			}
		}

		public static void LogError(string message)
		{
			bool flag = enableDebug;
			if (flag)
			{
				Debug.LogError(modName + " [Error] :" + message);
			}
		}

		private IEnumerator Call()
		{
			// The first wait ensures a ServiceLocator exists before the second wait calls
			// GetService on it.
			yield return new WaitUntil(() => FindObjectOfType<ServiceLocator>() != null);
			// Loading starts only once the save-loader service is registered.
			yield return new WaitUntil(() => ServiceLocator.GetService<ISaveLoaderService>() != null);
			Debug.Log(string.Format("Loading {0}!", modName));

			LoadMod();

			Debug.Log(string.Format("Successfully loaded {0}!", modName));
			yield break;
		}
	}
}
