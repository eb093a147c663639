/*
 * Three unit helpers: one lifts the main rig when it sits too close to the ground, one fires the
 * unit's death events once it is dead, and one copies a child team holder's team onto a spawner at
 * start. The first two find their unit under the transform root in Start, and their per-frame
 * checks skip frames where that unit or its data is missing.
 */
using System.Collections.Generic;
using Landfall.TABS;
using Landfall.TABS.GameState;
using UnityEngine;

namespace MiddleEarthRingCustomScripts;

public class KeepTorsoOffGroundBehaviour : MonoBehaviour
{

    /// <summary>
    /// Smallest allowed height of the main rig above the ground position.
    /// </summary>
    public float minRange = 0.7f;
    /// <summary>
    /// Seconds between height checks; counter adds frame time until it reaches this.
    /// </summary>
    public float timer = 0.1f;
    public Transform torso;
    public Unit unit;
    public float counter = 0f;

    private void LateUpdate()
    {
        if (counter < timer) counter += Time.deltaTime;
        if (counter >= timer && unit && unit.data && !unit.data.Dead && unit.data.mainRig && unit.data.isGrounded)
        {
            counter = 0f;
            var diff = unit.data.mainRig.position.y - unit.data.groundPosition.y;
            if (torso && diff < minRange)
            {
                // Lifts exactly to the minimum, e.g. diff 0.5 with minRange 0.7 moves the torso up
                // by 0.2.
                float nudge = minRange - diff;
                torso.position += Vector3.up * nudge;
            }
        }
    }
    
    public void Start()
    {
        //prevent units from sinking and becoming stuck to the ground
        unit = transform.root.GetComponentInChildren<Unit>();
        // The torso is the main rig itself, so the nudge moves the same body whose height is
        // measured.
        torso = unit.data.mainRig.transform;
    }
}

public class DeathEventActiveCheckerBehaviour : MonoBehaviour
{

    public Unit unit;

    public void Start()
    {
        unit = transform.root.GetComponentInChildren<Unit>();
    }
    
    /// <summary>
    /// Records events already fired so none is triggered twice.
    /// </summary>
    private HashSet<DeathEvent> triggeredEvents = new();

    public void Update()
    {
        if (unit && unit.data && unit.data.Dead)
        {
            var deathEvents = unit.GetComponentsInChildren<DeathEvent>();
            foreach (var comp in deathEvents)
                if (!triggeredEvents.Contains(comp))
                {
                    triggeredEvents.Add(comp);
                    comp.Die();
                }
            // Removing itself after the first dead frame stops the events from firing again later.
            Object.Destroy(this);
        }
    }
}


public class SetTeamInstantBehaviour : MonoBehaviour
{

    public UnitSpawner unitSpawner;
    public TeamHolder teamHolder;

    public void Start()
    {
        TeamHolder teamHolderComponent = GetComponentInChildren<TeamHolder>();
        if (unitSpawner && teamHolderComponent)
        {
            teamHolder = teamHolderComponent;
            // The spawner's team changes only when both a spawner and a child team holder exist.
            unitSpawner.team = teamHolderComponent.team;
        }
    }
}
