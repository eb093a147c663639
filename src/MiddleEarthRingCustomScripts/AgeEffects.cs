/*
 * Unity behaviours placed on parts of a unit, most of which find their Unit in Start by searching
 * the root's children. They push the main rig upright with torque, move a weapon back in front of
 * the torso, lift a grounded torso that sits too low, fire every DeathEvent once when the unit
 * dies, and copy a TeamHolder's team onto a UnitSpawner. WeaponUnstuckBehaviour and
 * KeepTorsoOffGroundBehaviour read unit.data.mainRig in Start, so they need a Unit whose data and
 * main rig already exist at that point.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FhpSLib;
using Landfall.TABS;
using Landfall.TABS.AI.Components;
using UnityEngine;
using UnityEngine.Events;

namespace MiddleEarthRingCustomScripts;

public class StabilizeMainRigRotationBehaviour : MonoBehaviour
{
    public Unit unit;

    public void Start()
    {
        unit = transform.root.GetComponentInChildren<Unit>();
    }

    public float stabilizerTorque = 1500f;

    void FixedUpdate()
    {
        if (unit && unit.data && unit.data.mainRig && !unit.data.Dead)
        {
            var leanDir = unit.data.mainRig.transform.up;
            var uprightDir = Vector3.up;
            // The cross product of the rig's up and world up is the axis that turns it toward
            // upright, and its length is the sine of the tilt: zero when upright and 1 at 90
            // degrees, giving 1500 acceleration, which ignores mass.
            var stabilizerRotation = Vector3.Cross(leanDir, uprightDir);
            unit.data.mainRig.AddTorque(stabilizerRotation * stabilizerTorque, ForceMode.Acceleration);
        }
    }
}

public class WeaponUnstuckBehaviour : MonoBehaviour
{
    public Transform torso;
    public float timer = 0.1f;
    public float forwardDistance = 0.5f;
    public float verticalOffset;
    public float positionSmoothness = 0f;
    public Unit unit;
    public float counter;


    /// <summary>
    /// The counter accumulates up to timer, and checks run at most once per interval; it resets
    /// only when a check actually runs.
    /// </summary>
    private void LateUpdate()
    {
        if (counter < timer)
        {
            counter += Time.deltaTime;
        }

        if (torso && counter >= timer && unit && unit.data && !unit.data.Dead)
        {
            counter = 0;
            var normal = torso.forward;
            // A negative dot product means the weapon lies behind the plane through the torso
            // facing its forward direction.
            if (Vector3.Dot(transform.position - torso.position, normal) < 0f)
            {
                var position = torso.position + normal * forwardDistance + torso.up * verticalOffset;
                if (positionSmoothness <= 0f)
                {
                    transform.position = position;
                }
                else
                {
                    // The lerp runs once per timer interval, not once per frame; with smoothness
                    // 10 and a frame time of 0.02, each check covers 20% of the remaining gap.
                    transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * positionSmoothness);
                }
            }
        }
    }

    public void Start()
    {
        unit = transform.root.GetComponentInChildren<Unit>();
        torso = unit.data.mainRig.transform;
    }
}

public class KeepTorsoOffGroundBehaviour : MonoBehaviour
{
    public Transform torso;
    public float minRange = 0.7f;
    public float timer = 0.1f;
    public Unit unit;
    public float counter;

    private void LateUpdate()
    {
        if (counter < timer)
        {
            counter += Time.deltaTime;
        }

        if (counter >= timer && unit && unit.data && !unit.data.Dead)
        {
            if (unit.data.mainRig && unit.data.isGrounded)
            {
                counter = 0;
                var heightAboveGround = unit.data.mainRig.position.y - unit.data.groundPosition.y;
                if (torso && heightAboveGround < minRange)
                {
                    // For example, minRange 0.7 and height 0.5 lift the torso by 0.2, but only
                    // while the unit is grounded.
                    var lift = minRange - heightAboveGround;
                    torso.position += Vector3.up * lift;
                }
            }
        }
    }

    public void Start()
    {
        unit = transform.root.GetComponentInChildren<Unit>();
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
    /// Guards against firing any DeathEvent twice within the pass.
    /// </summary>
    private HashSet<DeathEvent> triggeredEvents = new HashSet<DeathEvent>();

    public void Update()
    {
        if (unit && unit.data && unit.data.Dead)
        {
            var events = unit.GetComponentsInChildren<DeathEvent>();
            foreach (var evt in events)
            {
                if (!triggeredEvents.Contains(evt))
                {
                    triggeredEvents.Add(evt);
                    evt.Die();
                }
            }

            // Removing itself makes the pass happen only in the first Update after death, so
            // DeathEvents added later are not fired.
            Destroy(this);
        }
    }
}

public class SetTeamInstantBehaviour : MonoBehaviour
{
    public UnitSpawner unitSpawner;
    public TeamHolder teamHolder;

    public void Start()
    {
        // The local shadows the field, which is assigned only when both the spawner and a holder
        // are present; the team is copied once, at Start.
        var teamHolder = GetComponentInChildren<TeamHolder>();
        if (unitSpawner && teamHolder)
        {
            this.teamHolder = teamHolder;
            unitSpawner.team = teamHolder.team;
        }
    }
}
