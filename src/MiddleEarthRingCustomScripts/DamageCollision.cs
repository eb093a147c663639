/*
 * Deals randomised damage to enemy units that collide with this object, with a cooldown between
 * hits. Start finds the owning unit through the transform root, and Update advances a counter that
 * OnCollisionEnter checks. A hit plays an impact sound, spawns a particle on every rig of the
 * struck unit and, if EffectPrefab is set, adds that effect or pings the existing one.
 */
using Landfall.TABS;
using UnityEngine;

namespace MiddleEarthRingCustomScripts
{
    public class DamageCollision : MonoBehaviour
    {
        public Unit unit;
        public UnitEffectBase EffectPrefab;
		private float counter;
		/// <summary>
		/// Cooldown in seconds; the counter must reach it before another hit counts, so at most one
		/// hit lands per 0.1 seconds.
		/// </summary>
		private float timer = 0.1f;
		public float damage = 1000.0f;
		public float damageOffset = 1000.0f;

		private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject != null)
            {
				if (counter >= timer) {
					// Searches from the collider's root, so hitting any limb or held item finds
					// the unit that owns it.
					Unit hitUnit = collision.gameObject.transform.root.gameObject.GetComponentInChildren<Unit>();
					if (hitUnit)
					{
						if (hitUnit.Team != unit.Team && hitUnit != unit)
						{
							// The counter resets only when an enemy is actually hit; collisions
							// with allies or scenery leave the cooldown running.
							counter = 0.0f;
							ServiceLocator.GetService<SoundPlayer>().PlaySoundEffect("Effects/DarkPeasantHandThrowImpact", 1f, collision.gameObject.transform.position, SoundEffectVariations.MaterialType.None, null, 0.75f);
							// Damage is drawn between damage and damage plus damageOffset, so with
							// the defaults each hit deals 1000 to 2000.
							hitUnit.data.healthHandler.TakeDamage(Random.Range(damage, damage + damageOffset), collision.gameObject.transform.position, unit);
							var rigs = hitUnit.data.allRigs.AllRigs;
							for (int i = 0; i < rigs.Length; i++)
							{
								ServiceLocator.GetService<ParticlePlayer>().PlayEffect(1, rigs[i].position, Vector3.up);
							}
							if (EffectPrefab)
							{
								// Matching on the prefab's runtime type means an existing effect
								// of the same class is pinged rather than stacked.
								System.Type type = EffectPrefab.GetType();
								UnitEffectBase existingEffect = (UnitEffectBase)hitUnit.transform.GetComponentInChildren(type);
								if (existingEffect == null)
								{
									GameObject effect = Instantiate(EffectPrefab.gameObject, hitUnit.transform);
									effect.transform.position = hitUnit.data.mainRig.position;
									if (effect.GetComponentInChildren<UnitEffectBase>())
									{
										effect.GetComponentInChildren<UnitEffectBase>().Ping();
										effect.GetComponentInChildren<UnitEffectBase>().DoEffect();
									}
								}
								else
								{
									existingEffect.Ping();
								}
							}
						}
					}
				}
            }
        }

		private void Start() {
            unit = gameObject.transform.root.gameObject.GetComponentInChildren<Unit>();
		}

        public void Update()
        {
			counter += Time.deltaTime;
        }
    }
}
