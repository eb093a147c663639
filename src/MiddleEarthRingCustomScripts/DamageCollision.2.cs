using Landfall.TABS;
using UnityEngine;

namespace MiddleEarthRingCustomScripts
{
	public class DamageCollision : MonoBehaviour
	{
		private void OnCollisionEnter(Collision collision)
		{
			// counter starts at 0 and resets on each hit. Damage therefore lands at most once per
			// timer (0.1 s), including the first 0.1 s after spawning.
			if (collision.gameObject != null && counter >= timer)
			{
				
				GameObject obj = collision.gameObject;
				// Searches from the hit collider's root, so any limb of a unit counts as a hit.
				Unit unit = obj.transform.root.gameObject.GetComponentInChildren<Unit>();
				if (unit)
				{
					// Allies and the owning unit are never damaged.
					if (unit.Team != this.unit.Team && unit != this.unit)
					{							
						this.counter = 0f;
						ServiceLocator.GetService<SoundPlayer>().PlaySoundEffect("Effects/DarkPeasantHandThrowImpact", 1f, collision.gameObject.transform.position, SoundEffectVariations.MaterialType.Default, null, 0.75f);
						// With the defaults, float Random.Range returns damage between 1000 and
						// 2000, both ends inclusive.
						unit.data.healthHandler.TakeDamage(UnityEngine.Random.Range(damage, damage + damageOffset), collision.gameObject.transform.position, this.unit, DamageType.Default);
						Rigidbody[] allRigs = unit.data.allRigs.AllRigs;
						for (int i = 0; i < allRigs.Length; i++)
						{
							ServiceLocator.GetService<ParticlePlayer>().PlayEffect(1, allRigs[i].position, Vector3.up, null);
						}
						bool flag = this.EffectPrefab != null;
						if (flag)
						{
							// The effect is matched by its concrete type. A copy is spawned only
							// when the target has none; otherwise the existing effect is pinged
							// again.
							System.Type type = this.EffectPrefab.GetType();
							UnitEffectBase unitEffectBase = (UnitEffectBase)unit.transform.GetComponentInChildren(type);
							bool flag2 = unitEffectBase == null;
							if (flag2)
							{
								GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.EffectPrefab.gameObject, unit.transform);
								gameObject.transform.position = unit.data.mainRig.position;
								if (gameObject.GetComponentInChildren<UnitEffectBase>())
								{
									gameObject.GetComponentInChildren<UnitEffectBase>().Ping();
									gameObject.GetComponentInChildren<UnitEffectBase>().DoEffect();
									return;
								}
							}
							else
							{
								unitEffectBase.Ping();
							}
						}
					}
				}
			}
		}

		private void Start()
		{
			unit = gameObject.transform.root.gameObject.GetComponentInChildren<Unit>();
		}
		public void Update()
		{
			counter += Time.deltaTime;
		}

		public Unit unit;
		public float damage = 1000f;
		public float damageOffset = 1000f;
		public UnitEffectBase EffectPrefab;
		private float timer = 0.1f;
		private float counter = 0f;
	}
}
