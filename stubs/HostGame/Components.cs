// Stand-in for the host game's item, move and effect components and its services. Most are the
// markers and fields that the plug-in looks up; AddObjectEffect.DoEffect, UnitSpawner.Spawn and
// the events do their small part, and SoundPlayer and ParticlePlayer record what they were asked
// to play. ServiceLocator hands out the services found on its object and children.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;

namespace Landfall.TABS
{
    /// <summary>
    /// Imitates the game's components only as far as the plug-in needs them, and the two players do
    /// less than the game's: SoundPlayer keeps only the sound reference and drops volume, position,
    /// material, parent and pitch, and ParticlePlayer keeps only the effect and position and drops
    /// direction and parent, so nothing is heard or shown where the game would play the sound or
    /// effect.
    /// </summary>
    public class Explosion : MonoBehaviour { }
    public class ProjectileHit : MonoBehaviour { }
    public class SpecialAbility : MonoBehaviour { }
    public class DodgeMove : MonoBehaviour { }
    public class BlockMove : MonoBehaviour { }
    public class Cost : MonoBehaviour { }
    public class Wings : MonoBehaviour { }
    public class ReaperWings : MonoBehaviour { }
    public class PropItem : MonoBehaviour { }
    public class ConditionalEvent : MonoBehaviour { }

    public class PlaySoundEffect : MonoBehaviour
    {
        public void Validate() { }
    }

    public class CharacterItem : MonoBehaviour
    {
        public enum TagType { Category, SubCategory }

        public class Tag
        {
            public TagType tagType;
            public string value;
        }

        public List<Tag> tags = new List<Tag>();
    }

    public class UnitEffectBase : MonoBehaviour
    {
        public virtual void DoEffect() { }
        public virtual void Ping() { }
    }

    public class DamageOverTimeEffect : UnitEffectBase { }

    public class MeleeWeaponAddEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;
    }

    public class SpawnObject : MonoBehaviour
    {
        public GameObject objectToSpawn;
    }

    public class AddObjectEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;

        /// <summary>Puts a copy of the effect on the unit that the target belongs to, on that unit's team.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoEffect(GameObject target)
        {
            var unit = target.GetComponentInParent<Unit>();
            if (!unit || !EffectPrefab) return;
            var effect = Instantiate(EffectPrefab.gameObject, unit.transform);
            TeamHolder.AddTeamHolder(effect, unit, GetComponentInParent<TeamHolder>());
            effect.GetComponent<UnitEffectBase>().DoEffect();
        }
    }

    public class UnitSpawner : MonoBehaviour
    {
        public UnitBlueprint unitBlueprint;
        public Team team;
        public System.Action<GameObject> spawnUnitAction;

        public GameObject Spawn()
        {
            var spawned = unitBlueprint.Spawn(transform.position, transform.rotation, team);
            spawnUnitAction?.Invoke(spawned);
            return spawned;
        }
    }

    public class DeathEvent : MonoBehaviour
    {
        public UnityEvent dieEvent = new UnityEvent();
        public void Die() => dieEvent.Invoke();
    }

    public class DelayEvent : MonoBehaviour
    {
        public UnityEvent delayedEvent = new UnityEvent();
        public void Go() => delayedEvent.Invoke();
    }

    public class SinkOnDeath : MonoBehaviour
    {
        public bool sinking;
        public void Sink() => sinking = true;
    }

    public class SoundEffectVariations
    {
        public enum MaterialType { Default, None }
    }

    public interface ISaveLoaderService { }

    public class SaveLoader : MonoBehaviour, ISaveLoaderService { }

    public class ServiceLocator : MonoBehaviour
    {
        public static T GetService<T>()
        {
            var locator = FindObjectOfType<ServiceLocator>();
            return locator ? locator.GetComponentInChildren<T>() : default;
        }
    }

    public class SoundPlayer : MonoBehaviour
    {
        public readonly List<string> played = new List<string>();

        public void PlaySoundEffect(string soundRef, float volume, Vector3 position, SoundEffectVariations.MaterialType material = SoundEffectVariations.MaterialType.Default, Transform parent = null, float pitch = 1f)
            => played.Add(soundRef);
    }

    public class ParticlePlayer : MonoBehaviour
    {
        public readonly List<(int effect, Vector3 position)> played = new List<(int, Vector3)>();

        public void PlayEffect(int effect, Vector3 position, Vector3 direction, Transform parent = null) => played.Add((effect, position));
    }
}
