/*
 * Loads sprites, prefabs, audio clips and materials by name from the shared static bundle, which
 * must be assigned before any load call. IDChecker finds a free database ID for an AssetType by
 * probing the matching registry dictionary kept on HelpLibrary. The nested helpers mark a faction
 * as secret, cache primitive meshes so collider-free primitives can be built, create empty
 * positioned objects, and replace a CharacterItem's tags with one category tag.
 */
using BepInEx;
using FhpSLib;
using HarmonyLib;
using Landfall.TABS;
using Landfall.TABS.AI;
using Landfall.TABS.AI.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Runtime;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;


namespace MiddleEarthRing;

public sealed class Uti
{
    public static UnityEngine.AssetBundle bundle;

    public class MUTI : MonoBehaviour
    {
        /// <summary>
        /// Point filtering keeps texel edges sharp, and the sprite spans the whole texture with a
        /// centred pivot, so a 64x32 texture gives Rect(0,0,64,32) and pivot (0.5,0.5).
        /// </summary>
        public static Sprite LoadBundleSprite(string name)
        {
            Loader.Log("Loading the texture named: " + name);
            var texture = (Texture2D)bundle.LoadAsset(name);
            texture.filterMode = FilterMode.Point;
            return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        public static GameObject LoadBundleGameObject(string name) => bundle.LoadAsset<GameObject>(name);

        public static AudioClip LoadBundleAudioClip(string name) => bundle.LoadAsset<AudioClip>(name);

        public static Material LoadBundleMaterial(string name) => bundle.LoadAsset<Material>(name);

        /// <summary>
        /// Each registry property creates an empty dictionary on its HelpLibrary field when that
        /// field is null, so IsOccupied never reads a null map; the stored instance is the one
        /// later reads see.
        /// </summary>
        private static Dictionary<DatabaseID, GameObject> CombatMoves => HelpLibrary.m_combatMoves ??= new Dictionary<DatabaseID, GameObject>();
        private static Dictionary<DatabaseID, GameObject> CharacterProps => HelpLibrary.m_characterProps ??= new Dictionary<DatabaseID, GameObject>();
        private static Dictionary<DatabaseID, GameObject> UnitBases => HelpLibrary.m_unitBases ??= new Dictionary<DatabaseID, GameObject>();

        /// <summary>
        /// Probes upward from at least 1 and does not reserve the result, so two calls made before
        /// anything is registered return the same ID; for example, startId 0 becomes 1, and if 1
        /// and 2 are taken, two warnings are logged and 3 is returned.
        /// </summary>
        public static int IDChecker(AssetType type, int startId = 1)
        {
            var id = Math.Max(1, startId);
            var dbId = new DatabaseID(id);
            while (IsOccupied(type, dbId))
            {
                Loader.LogWarning($"[IDChecker] ID {id} in use for {type}, trying {id + 1}…");
                id++;
                dbId = new DatabaseID(id);
            }

            Loader.Log($"[IDChecker] Found free ID for {type}: {id}");
            return id;
        }

        /// <summary>
        /// Any AssetType value outside the six handled cases throws ArgumentOutOfRangeException
        /// rather than being treated as free.
        /// </summary>
        private static bool IsOccupied(AssetType type, DatabaseID id) => type switch
        {
            AssetType.Prop => CharacterProps.ContainsKey(id),
            AssetType.UnitBase => UnitBases.ContainsKey(id),
            AssetType.Faction => Factions.ContainsKey(id),
            AssetType.Ability => CombatMoves.ContainsKey(id),
            AssetType.Weapon => Weapons.ContainsKey(id),
            AssetType.Projectile => Projectiles.ContainsKey(id),
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };

        private static Dictionary<DatabaseID, Faction> Factions => HelpLibrary.m_factions ??= new Dictionary<DatabaseID, Faction>();

        private static Dictionary<DatabaseID, GameObject> Weapons => HelpLibrary.m_weapons ??= new Dictionary<DatabaseID, GameObject>();
        private static Dictionary<DatabaseID, GameObject> Projectiles => HelpLibrary.m_projectiles ??= new Dictionary<DatabaseID, GameObject>();

        /// <summary>
        /// Both private fields are set by name through reflection, and the same faction is returned
        /// so the call can be chained.
        /// </summary>
        public static Faction SetFactionHidden(Faction faction)
        {
            OtherLibrary.SetField(faction, "m_isSecret", true);
            OtherLibrary.SetField(faction, "m_lockSecrets", true);
            return faction;
        }

        public static class PrimitiveHelper
        {
            /// <summary>
            /// Shared by all callers and filled lazily, at most one entry per PrimitiveType.
            /// </summary>
            private static Dictionary<PrimitiveType, Mesh> primitiveMeshes = new Dictionary<PrimitiveType, Mesh>();

            public static GameObject CreatePrimitive(PrimitiveType type, bool withCollider)
            {
                // Unity's built-in CreatePrimitive adds a collider, so it is used only when one is
                // wanted; the other path builds a filter and renderer with the cached mesh and
                // assigns no material.
                if (withCollider) return GameObject.CreatePrimitive(type);

                var gameObject = new GameObject(type.ToString());
                var meshFilter = gameObject.AddComponent<MeshFilter>();
                meshFilter.sharedMesh = GetPrimitiveMesh(type);
                gameObject.AddComponent<MeshRenderer>();
                return gameObject;
            }

            public static Mesh GetPrimitiveMesh(PrimitiveType type)
            {
                if (!primitiveMeshes.ContainsKey(type))
                {
                    CreatePrimitiveMesh(type);
                }

                return primitiveMeshes[type];
            }

            /// <summary>
            /// A throwaway primitive supplies Unity's built-in mesh through sharedMesh; the object
            /// is then destroyed and only the mesh reference is kept in the cache.
            /// </summary>
            private static Mesh CreatePrimitiveMesh(PrimitiveType type)
            {
                var gameObject = GameObject.CreatePrimitive(type);
                var mesh = gameObject.GetComponent<MeshFilter>().sharedMesh;
                Destroy(gameObject);
                primitiveMeshes[type] = mesh;
                return mesh;
            }
        }

        public static class GameObjectHelper
        {
            public static GameObject InstantiateEmpty(string name, Vector3 position, Quaternion rotation, Transform parent)
            {
                var gameObject = new GameObject(name);
                var gameObjectTransform = gameObject.transform;
                gameObjectTransform.position = position;
                gameObjectTransform.rotation = rotation;
                // Parent is set last, and the Transform.parent setter keeps world pose, so
                // position and rotation are treated as world-space values.
                gameObjectTransform.parent = parent;
                return gameObject;
            }
        }

        public static class ItemCat
        {
            /// <summary>
            /// The first CharacterItem on the object or its children has its whole tag list
            /// replaced by a single tag; any exception is logged and the item is still returned.
            /// </summary>
            public static GameObject SetTag(GameObject item, string categoryName, CharacterItem.TagType tagType = CharacterItem.TagType.Category)
            {
                try
                {
                    var itemComponent = item.GetComponentInChildren<CharacterItem>();
                    if (itemComponent)
                    {
                        itemComponent.tags = new List<CharacterItem.Tag>
                        {
                            new()
                            {
                                tagType = tagType,
                                value = categoryName
                            }
                        };
                    }
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }

                return item;
            }
        }
    }

    /// <summary>
    /// Selects which HelpLibrary registry IDChecker checks for an occupied ID.
    /// </summary>
    public enum AssetType
    {
        Prop,
        UnitBase,
        Faction,
        Ability,
        Weapon,
        Projectile
    }
}
