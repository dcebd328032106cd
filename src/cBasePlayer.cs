/*
 * This script holds all the Vehicles's information about physics and speed.
 */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Abstract base for a two-wheeled 2D vehicle built on two WheelJoint2D motors. Subclasses supply
/// per-vehicle constants through the abstract members. FixedUpdate runs the pedal, rotation, speed,
/// ghost-mode and mission steps in a fixed order. Update starts coroutines that drive the smoke,
/// flip counting, distance display and the three dashboard needles. The public Gas, Brake, gear,
/// rocket and magnet methods are the input entry points.
/// </summary>
public abstract class cBasePlayer : MonoBehaviour
{
    /// <summary>
    /// Handed to CarSoundController in Start as the engine sound source.
    /// </summary>
    public AudioClip                    VehicleSound;
    /// <summary>
    /// Set by CalculateGasBrake once the vehicle has been airborne for more than 0.5 s. It stays
    /// set through wheel-only landings. CalculateMissions clears it only when the body touches the
    /// ground, and at that moment commits the jump's flip counts and air distance.
    /// </summary>
    public bool                         SetMissionValue;
    /// <summary>
    /// Flip counts for the current jump, split by whether ghost-driver mode was on when
    /// CalculateSpin detected each flip. CalculateMissions zeroes them on body landing, so several
    /// wheel-landed jumps accumulate into one record.
    /// </summary>
    private int                         CurrentFlipCount;
    private int                         CurrentBackFlipCount;
    private int                         GhostDriverCurrentFlipCount;
    private int                         GhostDriverCurrentBackFlipCount;

    /// <summary>
    /// Must be set by the subclass's InitCarID before LoadCarData uses it to look up the factory.
    /// </summary>
    public cTypeID                      CarID;
    /// <summary>
    /// Found by CarID in LoadCarData. Its CarData flags, such as UseFourmatic and
    /// GhostDriverMotorSpeed_Ratio, are read on many frames, so it must be set before the first
    /// Update.
    /// </summary>
    public cBasePlayerFactory           PlayerFactory;

    /// <summary>
    /// Reassigned in Start from this object's own Rigidbody2D, so any value set in the inspector is
    /// replaced.
    /// </summary>
    public Rigidbody2D                  BodyRigidbody2D;        // Main Rigid body component 
    public ConstantForce2D              BodyConstantForce2D;    // Main Rigid body's constant force

    /// <summary>
    /// Signed: the magnitude is path length per second divided by 10, negated when x decreased.
    /// Brake treats values above 5 as moving fast in the positive x direction.
    /// </summary>
    public float                        Speed;                  // Vehicles general Speed.
    public float                        HorizantalSpeed;        // Vehicles only horizantal Speed.
    private Vector3                     LastPosition;           // To calculate speed we use the past value.

    /// <summary>
    /// Base tuning values for the current mode, before any gear scaling. LoadDataForGear copies
    /// them into the private working set below. In manual gear it derives the motor speed and
    /// friction from CurrentGear instead.
    /// </summary>
    public float                        Pure_MaxMotorSpeed;
    public float                        Pure_MaxMotorTorque;
    public float                        Pure_WheelFriction;
    public float                        Pure_FourMaticFrictionRatio;
    public float                        Pure_SuspensionRatio;
    public float                        Pure_AirRotationSpeed;
    public float                        Pure_AirRotationResponsInc;
    public float                        Pure_GroundRotationSpeed;
    public float                        Pure_GroundRotationResponsInc;

    /// <summary>
    /// Working values that the motor and wheel code actually reads. Only LoadDataForGear writes
    /// them. After changing gear or mode, call LoadDataForGear and then InitWheels, or the joints
    /// keep the old torque, damping and friction.
    /// </summary>
    private float                       MaxMotorSpeed;
    private float                       MaxMotorTorque;
    private float                       WheelFriction;
    private float                       FourMaticFrictionRatio;
    private float                       SuspensionRatio;
    private float                       AirRotationSpeed;
    private float                       AirRotationResponsInc;
    private float                       GroundRotationSpeed;
    private float                       GroundRotationResponsInc;

    /// <summary>
    /// Reassigned in Start from this object's first two WheelJoint2D components. FirstWheel gets
    /// MaxMotorTorque times FourMaticFrictionRatio, and SecondWheel gets the full torque.
    /// SecondWheel is the wheel that Gas and Brake always drive.
    /// </summary>
    public WheelJoint2D                 FirstWheel;
    public WheelJoint2D                 SecondWheel;

    /// <summary>
    /// Reassigned in Start from the sibling objects named FirstWheel and SecondWheel under the
    /// parent transform.
    /// </summary>
    public Rigidbody2D                  FirstWheel_Rigidbody2D;          // Vehicle First Wheel Rigid body component
    public Rigidbody2D                  SecondWheel_Rigidbody2D;         // Vehicle Second Wheel Rigid body component
    public CircleCollider2D             FirstWheel_CircleCollider2D;     // Vehicle First Wheel Collider
    public CircleCollider2D             SecondWheel_CircleCollider2D;    // Vehicle Second Wheel Collider

    /// <summary>
    /// Gas, Brake and the pedal-free methods write the pedal flags. This class only reads the
    /// ground and smoke flags and never assigns them.
    /// </summary>
    public bool                         IsPushedGas;                // Checks if the Gas pushed.
    public bool                         IsPushedBrake;              // Checks if the Brake pushed.
    public bool                         IsFirstWheelOnGround;       // Checks if the First Wheel is on the ground.
    public bool                         IsSecondWheelOnGround;      // Checks if the Second Wheel is on the ground.
    public bool                         IsFirstWheelHasSmoke;       // Checks if the First Wheel has smoke, depends on the ground's material.
    public bool                         IsSecondWheelHasSmoke;      // Checks if the Second Wheel has smoke, depends on the ground's material.
    public bool                         IsBodyOnGround;             // Checks if the vehicle's body on the ground.
    public float                        TotalAngle;                 // Calculates the vehicle angle while its on the air.
    /// <summary>
    /// Stamped only while Brake locks the wheels at Speed above 5. Brake then waits one second from
    /// this stamp before driving the first wheel in reverse.
    /// </summary>
    public float                        LastBrakePushedTime;        // Holds the time when when  the brake pushed at last.
    public float                        SpeedAcceleration;          // Holds the last acceletion data.
    public float                        CurrentGassBoost;           // Nitro meter.
    /// <summary>
    /// Kept at the current time while any part touches the ground. Being 0.5 s behind Time.time
    /// means the vehicle counts as airborne for missions.
    /// </summary>
    public float                        OnLastGroundTime;           // Holds the time when when  the body touched the ground at last.

    public ParticleSystem               FirstWheel_ParticleSystem_Back; // The smoke particle that comes from the back of the First Wheel
    public ParticleSystem               SecondWheel_ParticleSystem_Back; // The smoke particle that comes from the back of the Second Wheel

    public ParticleSystem               FirstWheel_ParticleSystem_Front; // The smoke particle that comes from the front of the First Wheel
    public ParticleSystem               SecondWheel_ParticleSystem_Front; // The smoke particle that comes from the front of the Second Wheel

    /// <summary>
    /// Refreshed while the wheel is grounded. If the wheel lands after more than 0.3 s in the air,
    /// CalculateParticales forces a short burst of back smoke.
    /// </summary>
    public float                        FirstWheel_OnGroundLastTime;    // Holds the time when when  the First Wheel touched the ground at last.
    public float                        SecondWheel_OnGroundLastTime;   // Holds the time when when  the Second Wheel touched the ground at last.

    /// <summary>
    /// Found with FindObjectOfType in Start. UpdateRPMNeedle writes its Gas value from the RPM
    /// needle angle.
    /// </summary>
    private CarSoundController          mCarSoundController;

    //Ghost Driver Configrations
    private GameObject                  GhostDriver_FirstWheelFlame;
    /// <summary>
    /// Ghost-driver visuals, all located by child path in Start and reset there to their normal,
    /// non-flaming state.
    /// </summary>
    private GameObject                  GhostDriver_SecondWheelFlame;
    private SpriteRenderer              GhostDriver_NormalHead_SpriteRenderer;
    private SpriteRenderer              GhostDriver_SkeltonHead_SpriteRenderer;
    private GameObject                  GhostDriver_HeadFlame;
    public GameObject                   RocketImage;
    private GameObject                  RocketFlame;
    private EllipsoidParticleEmitter    RocketEmiter;
    /// <summary>
    /// Each physics step, CalculateGhostDriver re-stamps the timestamp of the mode that is
    /// currently active. The other timestamp therefore holds the last step before the mode switch,
    /// which times the flame transitions.
    /// </summary>
    private float                       LastNoGhostDriver;
    private float                       LastGhostDriver;
    private bool                        m_IsGhostDriver;
    /// <summary>
    /// Starts at 1 so that a zero Time.deltaTime on the very first speed calculation has a non-zero
    /// divisor.
    /// </summary>
    private float                       LastDeltaTime = 1;
    public bool                         IsGhostDriver
    {
        get { return m_IsGhostDriver;}
    }

    //Ghost Driver
    public bool IsPedalFree = true;
    /// <summary>
    /// Found with FindObjectOfType in Start and started on each entry into ghost-driver mode.
    /// </summary>
    private GhostEffect                 mGhostEffect;
    /// <summary>
    /// State of the flip detector in CalculateSpin. 1 means upright, z in (270,360) or [0,90]. The
    /// values ±2 and ±3 mark progress through the lower half of the circle, with the sign giving
    /// the direction of rotation.
    /// </summary>
    public int SpinPosition = 1;

    /// <summary>
    /// Scales the per-call ramp step in MotorControler. At this default the step is
    /// max(|motorSpeed|,200)*0.001, so 0.2 at rest and 1.5 at motorSpeed 1500. GasFreeResponseTime
    /// at 0.1 gives steps of 20 and 150.
    /// </summary>
    public float GasResponseTime = 0.001f;
    public float GasFreeResponseTime = 0.1f;
    /// <summary>
    /// Ranges from 1 to MaxGear, changed only by GearUp and GearDown.
    /// </summary>
    private int CurrentGear = 1;
    /// <summary>
    /// Set in Start from GetMaxGear before LoadCarData, because GetGearSpeed divides by it.
    /// </summary>
    public int MaxGear;
    /// <summary>
    /// Manual-gear direction: 0 until the first pedal press, +1 after Gas, -1 after Brake (shown as
    /// "R"). The manual clamps and limits in MotorControler and CalculateGasBrake read it.
    /// </summary>
    private int Direction;
    /// <summary>
    /// While ReLiveStarted is set, Update calls ReLiveUpdate every frame. ReliveStartTime marks the
    /// start of the two-second revive window.
    /// </summary>
    public bool ReLiveStarted;
    public float ReliveStartTime;
    /// <summary>
    /// Found in Start as the child named Magnet, and deactivated there.
    /// </summary>
    public GameObject Magnet;
    public cRigidDestroyer MagnetRigidDestroyer;

    /// <summary>
    /// Per-vehicle constants from the subclass. GetMaxGear is read once in Start, and InitCarID
    /// must run before LoadCarData. The center-of-mass pair is swapped by Rocket and RocketFree.
    /// The collider decrement is subtracted from both wheel radii once in Start.
    /// </summary>
    public abstract int GetMaxGear();
    public abstract void InitCarID();
    public abstract Vector2 GetCenterOffMass();
    public abstract Vector2 GetCenterOffMass_ForRocket();
    public abstract float WheelColliderDecramentForPenatration();
    public abstract Vector2 GetRocketVector();
    public abstract float MaxEngineSoundPitch();

    /// <summary>
    /// Resolves the factory from CarID and loads normal-mode data, which ends in LoadDataForGear.
    /// It does not push the values into the joints; InitWheels does that.
    /// </summary>
    public void LoadCarData()
    {
        PlayerFactory = CarFactoryGraph.GetFactoryByID(CarID);
        LoadNormalCarData();
    }

    // Calculates the general speed and horizantal speed.
    private void CalculateSpeed()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep. Example: moving 0.5 units
        // in 0.02 s gives (1/0.02*0.5)/10 = 2.5.
        float DeltaTimeValue = Time.deltaTime;

        // A zero deltaTime, as when time is paused, reuses the previous step's value instead of
        // dividing by zero.
        if (DeltaTimeValue == 0)
        {
            DeltaTimeValue = LastDeltaTime;
        }

        float m_Speed = (transform.position - LastPosition).magnitude;

        m_Speed = (1 / DeltaTimeValue * m_Speed) / 10;

        // The magnitude is never negative, so the sign is added here: any step with decreasing x
        // reports negative Speed, even if the motion is mostly vertical.
        if (transform.position.x < LastPosition.x)
        {
            m_Speed = m_Speed * -1;
        }

        // Positive when the vehicle speeds up in either direction, because absolute values are
        // compared.
        SpeedAcceleration = Mathf.Abs(m_Speed) - Mathf.Abs(Speed);

        Speed = m_Speed;

        // The x difference is already negative when x decreases, and the flip below makes it
        // positive again. HorizantalSpeed therefore ends up as the unsigned horizontal rate,
        // unlike Speed.
        HorizantalSpeed = transform.position.x - LastPosition.x;
        HorizantalSpeed = (1 / DeltaTimeValue * HorizantalSpeed) / 10;

        if (transform.position.x < LastPosition.x)
        {
            HorizantalSpeed = HorizantalSpeed * -1;
        }

        // Updated only after both speeds use the old position, and before the next step measures
        // from it.
        LastPosition = transform.position;

        LastDeltaTime = DeltaTimeValue;
    }

    /// <summary>
    /// Runs first in FixedUpdate. It applies air rotation from the pedals, tracks air time for
    /// missions, forwards the held pedal to Gas or Brake, and in manual gear caps wheel spin at the
    /// current gear's speed.
    /// </summary>
    public void CalculateGasBrake()
    {
        //if the vehicle is in air, rotation operation while the Gas button pushed.
        if (IsPushedGas && !IsWheelOnGround)
        {
            // Gas in the air pulls body spin toward +AirRotationSpeed, and only while it is below
            // that. The Lerp moves a fraction AirRotationResponsInc of the gap each physics step.
            // Example: spin 0, target 300, fraction 0.1 gives 30.
            if (AirRotationSpeed > BodyRigidbody2D.angularVelocity) // Limit The Angular Acceleration with AirRotationSpeed
            {
                BodyRigidbody2D.angularVelocity = Mathf.Lerp(BodyRigidbody2D.angularVelocity, AirRotationSpeed, AirRotationResponsInc);
            }
        }

        //if the vehicle is in air, rotation operation while the Brake button pushed.
        if (IsPushedBrake && !IsWheelOnGround)
        {
            // Brake mirrors the gas case, pulling spin toward -AirRotationSpeed and only while it
            // is above it.
            if (-AirRotationSpeed < BodyRigidbody2D.angularVelocity) // Limit The Angular Acceleration with AirRotationSpeed
            {
                BodyRigidbody2D.angularVelocity = Mathf.Lerp(BodyRigidbody2D.angularVelocity, -AirRotationSpeed, AirRotationResponsInc);
            }
        }

        // Shows the air time text and marks the missions to be updated.
        if (IsBodyOnGround || IsWheelOnGround)
        {
            // Any ground contact, by body or wheel, resets the air timer.
            OnLastGroundTime = Time.time;
        }
        else
        {
            // While this holds, the air-time text coroutine is started again on every physics
            // step, and the mission flag is re-armed.
            if (OnLastGroundTime + 0.5 < Time.time)
            {
                StartCoroutine(GameTextPooling.Manager.AirTimeText.OnAir());
                SetMissionValue = true;
            }
        }

        // Applies the pushed pedal, otherwise frees both motors.
        if (IsPushedGas || IsPushedBrake)
        {
            // Gas takes priority when both pedals are held, so Brake is skipped.
            if (IsPushedGas)
            {
                Gas();
            }
            else if (IsPushedBrake)
            {
                Brake();
            }
        }
        else
        {
            // With no pedal held, both joint motors are switched off so the wheels roll freely
            // until the code below or the next pedal press re-engages them.
            IsPedalFree = true;
            IsPushedGas = false;
            IsPushedBrake = false;

            SecondWheel.useMotor = false;
            FirstWheel.useMotor = false;
        }

        // In automatic gear a released pedal ramps each motor target toward zero with the motor
        // off, so the wheels coast.
        if (IsPedalFree)
        {
            if (GameGraph.AutomaticGear)
            {
                MotorControler(FirstWheel, FirstWheel_Rigidbody2D, 0, false, false, this.GasFreeResponseTime);
                MotorControler(SecondWheel, SecondWheel_Rigidbody2D, 0, false, false, this.GasFreeResponseTime);
            }
        }

        // Manual-gear overspeed limiter, applied whether or not a pedal is held. Example:
        // Pure_MaxMotorSpeed 1500, MaxGear 5, gear 2 gives a cap of 600. A wheel spinning at 800
        // gets its motor engaged toward the cap.
        if (!GameGraph.AutomaticGear)
        {
            if (Direction > 0)
            {

                if (this.MaxMotorSpeed < Mathf.Abs(FirstWheel_Rigidbody2D.angularVelocity) || this.MaxMotorSpeed < Mathf.Abs(SecondWheel_Rigidbody2D.angularVelocity))
                {
                    MotorControler(FirstWheel, FirstWheel_Rigidbody2D, -this.MaxMotorSpeed, true, false, this.GasFreeResponseTime);
                    MotorControler(SecondWheel, SecondWheel_Rigidbody2D, -this.MaxMotorSpeed, true, false, this.GasFreeResponseTime);
                }
            }
            else if (Direction < 0)
            {
                // In reverse the cap is the ungeared Pure_MaxMotorSpeed, which matches the reverse
                // clamp in MotorControler.
                if (Mathf.Abs(this.Pure_MaxMotorSpeed) < Mathf.Abs(FirstWheel_Rigidbody2D.angularVelocity) || Mathf.Abs(this.Pure_MaxMotorSpeed) < Mathf.Abs(SecondWheel_Rigidbody2D.angularVelocity))
                {
                    MotorControler(FirstWheel, FirstWheel_Rigidbody2D, this.Pure_MaxMotorSpeed, true, false, this.GasFreeResponseTime);
                    MotorControler(SecondWheel, SecondWheel_Rigidbody2D, this.Pure_MaxMotorSpeed, true, false, this.GasFreeResponseTime);
                }
            }
        }

    }

    public void CalculateAngularVelocity()
    {
        // Calculates the wheels angular acceleration if the First wheel touched the ground and second not.
        if (IsFirstWheelOnGround && !IsSecondWheelOnGround)
        {
            // Only the first wheel grounded: body spin is pulled toward at least
            // +GroundRotationSpeed. Max keeps a faster existing spin from being slowed.
            BodyRigidbody2D.angularVelocity = Mathf.Lerp(BodyRigidbody2D.angularVelocity, Mathf.Max(BodyRigidbody2D.angularVelocity, GroundRotationSpeed), GroundRotationResponsInc);
        }
        // Calculates the wheels angular acceleration if the Second wheel touched the ground and First not.
        if (!IsFirstWheelOnGround && IsSecondWheelOnGround)
        {
            // Only the second wheel grounded: the mirror case, pulling toward at most
            // -GroundRotationSpeed. With both or neither wheel grounded, nothing is applied.
            BodyRigidbody2D.angularVelocity = Mathf.Lerp(BodyRigidbody2D.angularVelocity, Mathf.Min(BodyRigidbody2D.angularVelocity, -GroundRotationSpeed), GroundRotationResponsInc);
        }

        if (!GameGraph.AutomaticGear)
        {
            if (!IsWheelOnGround)
            {
                if (!IsPushedGas)
                {
                    // Manual gear, airborne, no gas: each wheel loses 2% of its spin per physics
                    // step, so free wheels wind down in the air.
                    FirstWheel_Rigidbody2D.angularVelocity = Mathf.Lerp(FirstWheel_Rigidbody2D.angularVelocity, 0, 0.02f);
                    SecondWheel_Rigidbody2D.angularVelocity = Mathf.Lerp(SecondWheel_Rigidbody2D.angularVelocity, 0, 0.02f);
                }
            }
        }
    }

    // FixedUpdate is called once per physics step. Calculates the physics of the vehicle.
    void FixedUpdate()
    {
        // Order matters. Pedals and motors are set before speed is measured, so Gas and Brake see
        // the previous step's Speed. CalculateMissions runs last so it sees this step's flags.
        CalculateGasBrake();

        CalculateAngularVelocity();

        CalculateSpeed();

        CalculateGhostDriver();

        CalculateMissions();
    }

    /// <summary>
    /// On a body landing after a flagged air time, it raises the GameGraph records for combined,
    /// normal-only and ghost-only flips and for air distance, then resets the per-jump counts.
    /// While the body stays grounded it keeps refreshing the takeoff meter.
    /// </summary>
    public void CalculateMissions()
    {
        if (IsBodyOnGround)
        {
            if (SetMissionValue)
            {
                SetMissionValue = false;

                if (GameGraph.MaxFlipSameTime < CurrentFlipCount + GhostDriverCurrentFlipCount)
                {
                    GameGraph.MaxFlipSameTime = CurrentFlipCount + GhostDriverCurrentFlipCount;
                }

                if (GameGraph.MaxBackFlipSameTime < CurrentBackFlipCount + GhostDriverCurrentBackFlipCount)
                {
                    GameGraph.MaxBackFlipSameTime = CurrentBackFlipCount + GhostDriverCurrentBackFlipCount;
                }

                if (GameGraph.NoGhostDriverMaxFlipCountSameTime < CurrentFlipCount)
                {
                    GameGraph.NoGhostDriverMaxFlipCountSameTime = CurrentFlipCount;
                }

                if (GameGraph.NoGhostDriverMaxBackFlipCountSameTime < CurrentBackFlipCount)
                {
                    GameGraph.NoGhostDriverMaxBackFlipCountSameTime = CurrentBackFlipCount;
                }

                if (GameGraph.InGhostDriverMaxFlipCountSameTime < GhostDriverCurrentFlipCount)
                {
                    GameGraph.InGhostDriverMaxFlipCountSameTime = GhostDriverCurrentFlipCount;
                }

                if (GameGraph.InGhostDriverMaxBackFlipCountSameTime < GhostDriverCurrentBackFlipCount)
                {
                    GameGraph.InGhostDriverMaxBackFlipCountSameTime = GhostDriverCurrentBackFlipCount;
                }

                CurrentFlipCount = 0;
                CurrentBackFlipCount = 0;

                GhostDriverCurrentFlipCount = 0;
                GhostDriverCurrentBackFlipCount = 0;

                float CurrentMeter = this.CurrentMeter;
                // LastMeterOnTheGround still holds the value from the last step the body touched
                // ground, because the refresh below runs after this. Example: 120 then, 185 now
                // gives 65. MaxAirMeter stores the truncated int.
                float MeterDifference = CurrentMeter - GameGraph.LastMeterOnTheGround;
                if (GameGraph.MaxAirMeter < MeterDifference)
                {
                    GameGraph.MaxAirMeter = (int)MeterDifference;
                }                
            }
        }

        if (IsBodyOnGround)
        {
            GameGraph.LastMeterOnTheGround = CurrentMeter;
        }
    }

    // Counts the flips and back flips from the vehicle's rotation.
    IEnumerator CalculateSpin()
    {
        // Started from Update every frame, so many copies run at once. Each samples the rotation
        // about 0.1 s later, after rendering. Unity reports z in [0,360).
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForEndOfFrame();

        // Upright band. Reaching it from 3 counts a back flip, and from -3 a flip. Trace with z
        // decreasing: 0 to 250 (state 2), 150 (state 3), then 10 counts a back flip. With z
        // increasing: 100 (-2), 200 (-3), 300 counts a flip.
        if (transform.eulerAngles.z <= 90 || transform.eulerAngles.z > 270)
        {
            if (SpinPosition == 3)
            {
                // The flip is credited to ghost or normal mode by the mode at detection time, not
                // at takeoff.
                if (IsGhostDriver)
                {
                    GhostDriverCurrentBackFlipCount += 1;
                    GameGraph.InGhostDriverTotalBackFlip += 1;
                }
                else
                {
                    CurrentBackFlipCount += 1;
                    GameGraph.NoGhostDriverTotalBackFlip += 1;
                }
                GameGraph.TotalBackFlipCount += 1;
                GameTextPooling.Manager.FlipText.ShowBackFlip();
            }

            if (SpinPosition == -3)
            {
                if (IsGhostDriver)
                {
                    GhostDriverCurrentFlipCount += 1;
                    GameGraph.InGhostDriverTotalFlip += 1;
                }
                else
                {
                    CurrentFlipCount += 1;
                    GameGraph.NoGhostDriverTotalFlip += 1;
                }
                GameGraph.TotalFlipCount += 1;   
                GameTextPooling.Manager.FlipText.ShowFlip();                
            }

            // Any visit to the upright band resets the detector, so a partial rotation that
            // returns upright counts nothing.
            SpinPosition = 1;
        }
        else
        {
            if (transform.eulerAngles.z > 90 && transform.eulerAngles.z <= 180)
            {
                // Entering (90,180]: from upright or -3 the state becomes -2. The -3 case covers
                // rocking back. From 2 it becomes 3, the last stage of a back flip.
                if (SpinPosition == 1)
                {
                    SpinPosition = -2;
                }
                else if (SpinPosition == -3)
                {
                    SpinPosition = -2;
                }

                else if (SpinPosition == 2)
                {
                    SpinPosition = 3;
                }
            }
            else
            {
                if (transform.eulerAngles.z > 180 && transform.eulerAngles.z <= 270)
                {
                    // Entering (180,270]: from upright or 3 the state becomes 2, and from -2 it
                    // becomes -3, the last stage of a flip.
                    if (SpinPosition == 1)
                    {
                        SpinPosition = 2;
                    }
                    else if (SpinPosition == 3)
                    {
                        SpinPosition = 2;
                    }
                    else if (SpinPosition == -2)
                    {
                        SpinPosition = -3;
                    }
                }
            }
        }
    }

    // Update is called once per frame.
    void Update()
    {
        // Each coroutine delays its work by up to about 0.1 s, so displays lag the physics
        // slightly. ReLiveUpdate runs here once per rendered frame rather than per physics step.
        StartCoroutine(UpdateCurrentMeter());

        StartCoroutine(CalculateParticales());

        StartCoroutine(CalculateSpin());

        StartCoroutine(UpdateRPMNeedle());

        StartCoroutine(UpdateBoostNeedle());

        StartCoroutine(UpdateSpeedNeedle());

        if (ReLiveStarted)
        {
            ReLiveUpdate();
        }

    }

    IEnumerator UpdateCurrentMeter()
    {
        // Pushes the truncated distance to GameGraph after a short delay. Example: 25.9 is shown
        // as 25.
        yield return new WaitForSeconds(0.05f);
        yield return new WaitForEndOfFrame();
        GameGraph.SetCurrentMeter((int)this.CurrentMeter);
    }

    private void CalculateGhostDriver()
    {
        // For 0.2 s after entering ghost mode, the wheel flame objects are activated. Between 0.2
        // and 0.3 s their emitters are switched on. For 0.2 s after leaving, the emitters are
        // switched off.
        if (m_IsGhostDriver && LastNoGhostDriver + 0.2 > Time.time) // Starting to Ghost Driver mod
        {
            GhostDriver_FirstWheelFlame.SetActive(true);
            GhostDriver_SecondWheelFlame.SetActive(true);
        }
        else if (m_IsGhostDriver && LastNoGhostDriver + 0.3 > Time.time)
        {
            Fire(GhostDriver_FirstWheelFlame, true);
            Fire(GhostDriver_SecondWheelFlame, true);
        }
        else if (!m_IsGhostDriver && LastGhostDriver + 0.2 > Time.time) // Ending to Ghost Driver mod
        {
            Fire(GhostDriver_FirstWheelFlame, false);
            Fire(GhostDriver_SecondWheelFlame, false);
        }

        // Stamping the active mode every step keeps the other mode's stamp frozen at the switch,
        // which drives the windows above.
        if (m_IsGhostDriver)
        {
            LastGhostDriver = Time.time;
        }
        else
        {
            LastNoGhostDriver = Time.time;
        }

    }

    /// <summary>
    /// Automatic gear copies every base value. Manual gear copies the same values except motor
    /// speed and wheel friction, which come from CurrentGear. Torque, suspension and air/ground
    /// rotation never depend on gear.
    /// </summary>
    public void LoadDataForGear()
    {
        if (GameGraph.AutomaticGear)
        {
            this.MaxMotorSpeed = this.Pure_MaxMotorSpeed;
            this.MaxMotorTorque = this.Pure_MaxMotorTorque;
            this.WheelFriction = this.Pure_WheelFriction;
            this.FourMaticFrictionRatio = this.Pure_FourMaticFrictionRatio;
            this.SuspensionRatio = this.Pure_SuspensionRatio;
            this.AirRotationSpeed = this.Pure_AirRotationSpeed;
            this.AirRotationResponsInc = this.Pure_AirRotationResponsInc;
            this.GroundRotationSpeed = this.Pure_GroundRotationSpeed;
            this.GroundRotationResponsInc = this.Pure_GroundRotationResponsInc;
        }
        else
        {
            this.MaxMotorSpeed = GetGearSpeed();
            this.MaxMotorTorque = this.Pure_MaxMotorTorque;
            this.WheelFriction = GetGearFriction();
            this.FourMaticFrictionRatio = this.Pure_FourMaticFrictionRatio;
            this.SuspensionRatio = this.Pure_SuspensionRatio;
            this.AirRotationSpeed = this.Pure_AirRotationSpeed;
            this.AirRotationResponsInc = this.Pure_AirRotationResponsInc;
            this.GroundRotationSpeed = this.Pure_GroundRotationSpeed;
            this.GroundRotationResponsInc = this.Pure_GroundRotationResponsInc;
        }
    }

    /// <summary>
    /// Linear share of the top speed, truncated to int. Example: 1500 / 5 gears * gear 2 gives 600,
    /// and top gear gives the full 1500. It requires MaxGear to be set, which Start does before
    /// LoadCarData.
    /// </summary>
    public int GetGearSpeed()
    {
        return (int)((this.Pure_MaxMotorSpeed / this.MaxGear) * this.CurrentGear);
    }

    public float GetGearFriction()
    {
        // Adds 0.2 friction for every gear below the top. Example: base 1.0, MaxGear 5, gear 2
        // gives 1.6. Top gear gives the base value.
        return this.Pure_WheelFriction + ((this.MaxGear - this.CurrentGear) * 0.2f);
    }

    /// <summary>
    /// The factory fills the base values for ghost mode, and LoadDataForGear then refreshes the
    /// working set. The caller still has to call InitWheels.
    /// </summary>
    public void LoadGhostCarData()
    {
        PlayerFactory.LoadGhostCarData(this);
        LoadDataForGear();
    }

    public void LoadNormalCarData()
    {
        PlayerFactory.LoadNormalCarData(this);
        LoadDataForGear();
    }

    /// <summary>
    /// Acts only on the transition into ghost mode: effect, music swap, ghost data and
    /// re-initialised wheels. Repeated calls only refresh LastGhostDriver.
    /// </summary>
    public void ChangeTo_GhostDriverMode()
    {
        if (m_IsGhostDriver == false) // New Ghost Driver Mod is letting on
        {
            mGhostEffect.StartEffect();

            GameMusicController.Instance.Stop_VolumeDown();
            GhostDriverMusicController.Instance.Play_VolumeUp();
            GhostEffectSoundController.Instance.Play();

            m_IsGhostDriver = true;
            LoadGhostCarData();

            InitWheels(FirstWheel, FirstWheel_CircleCollider2D, this.FourMaticFrictionRatio, this.SuspensionRatio, this.WheelFriction);
            InitWheels(SecondWheel, SecondWheel_CircleCollider2D, 1f, this.SuspensionRatio, this.WheelFriction);
        }

        LastGhostDriver = Time.time;
    }

    /// <summary>
    /// Acts only when leaving ghost mode. Unlike the ghost entry, it starts no visual or effect
    /// sound. Every call stamps LastNoGhostDriver.
    /// </summary>
    public void ChangeTo_NormalMode()
    {
        if (m_IsGhostDriver == true) // New Ghost Driver Mod is closing on
        {
            GameMusicController.Instance.Play_VolumeUp();
            GhostDriverMusicController.Instance.Stop_VolumeDown();

            m_IsGhostDriver = false;
            LoadNormalCarData();

            InitWheels(FirstWheel, FirstWheel_CircleCollider2D, this.FourMaticFrictionRatio, this.SuspensionRatio, this.WheelFriction);
            InitWheels(SecondWheel, SecondWheel_CircleCollider2D, 1f, this.SuspensionRatio, this.WheelFriction);
        }

        LastNoGhostDriver = Time.time;
    }

    public void SetOpacity(SpriteRenderer _SpriteRenderer, float _Alpha)
    {
        // The color is a struct, so it is copied, changed and assigned back for the new alpha to
        // take effect.
        Color _Color = _SpriteRenderer.color;
        _Color.a = _Alpha;

        _SpriteRenderer.color = _Color;
    }

    public float CurrentMeter
    {
        get
        {
            // Distance along x from the start point, in tenths of world units, times the setting's
            // multiplier. Example: 250 units right with multiplier 1 gives 25. It is negative
            // behind the start.
            return (float)(((transform.position.x - GameGraph.PlayerStartCoordinate.x) / 10) * GameGraph.Setting.MeterMultiply);
        }
    }    

    public bool IsWheelOnGround
    {
        get
        {
            return (IsFirstWheelOnGround || IsSecondWheelOnGround);
        }
    }

    public bool HasMagnet
    {
        get
        {
            // True only while the magnet is active and still parented. SetMagnetActive(false)
            // detaches rather than deactivates it, which is what makes this false.
            return (Magnet.activeSelf == true && Magnet.transform.parent != null);
        }
    }

    public void SetMagnetActive(bool _Active)
    {
        // Enabling reloads the destroyer before activating. Disabling only unparents the magnet,
        // and this method does not reparent it.
        if (_Active == true)
        {
            MagnetRigidDestroyer.Reload();
            Magnet.SetActive(_Active);
        }
        else
        {
            Magnet.transform.SetParent(null);
        }
    }

    private IEnumerator CalculateParticales()
    {
        // Second-wheel smoke defaults to the surface flag. The first wheel's default depends on
        // gas and four-matic below. The slip checks and the landing burst can then override both.
        SecondWheel_ParticleSystem_Back.enableEmission = IsSecondWheelHasSmoke;
        SecondWheel_ParticleSystem_Front.enableEmission = IsSecondWheelHasSmoke;
        
        if (IsPushedGas) //Smoke from front Tyres
        {
            if (this.Pure_FourMaticFrictionRatio > 0 && PlayerFactory.CarData.UseFourmatic)
            {
                FirstWheel_ParticleSystem_Back.enableEmission = IsFirstWheelHasSmoke;
                FirstWheel_ParticleSystem_Front.enableEmission = IsFirstWheelHasSmoke;
            }
            else
            {
                FirstWheel_ParticleSystem_Back.enableEmission = false;
                FirstWheel_ParticleSystem_Front.enableEmission = false;
            }
        }
        else if (PlayerFactory.CarData.UseFourmatic == true || (FirstWheel.useMotor == true && FirstWheel.motor.motorSpeed == 0))
        {
            FirstWheel_ParticleSystem_Back.enableEmission = IsFirstWheelHasSmoke;
            FirstWheel_ParticleSystem_Front.enableEmission = IsFirstWheelHasSmoke;
        }
        else
        {
            FirstWheel_ParticleSystem_Back.enableEmission = false;
            FirstWheel_ParticleSystem_Front.enableEmission = false;
        }

        if (IsPushedBrake || IsPushedGas)
        {
            if (IsSecondWheelOnGround && IsSecondWheelHasSmoke)
            {
                // Back smoke needs three things: speed below MaxMotorSpeed/150, a motor target
                // below -MaxMotorSpeed/3, and wheel spin below -800. Example with MaxMotorSpeed
                // 1500: Speed < 10, target < -500, spin < -800.
                if (Speed < (MaxMotorSpeed / 150) && SecondWheel.motor.motorSpeed < -(MaxMotorSpeed / 3) && SecondWheel_Rigidbody2D.angularVelocity < -800)
                {
                    SecondWheel_ParticleSystem_Back.enableEmission = IsSecondWheelHasSmoke;
                }
                else
                {
                    SecondWheel_ParticleSystem_Back.enableEmission = false;
                }


                // Front smoke needs the mirror of the back-smoke test, or a locked wheel while
                // moving in +x faster than 0.5.
                if ((Speed > -(MaxMotorSpeed / 150) && SecondWheel.motor.motorSpeed > (MaxMotorSpeed / 3) && SecondWheel_Rigidbody2D.angularVelocity > 800) || (Speed > 0.5 && SecondWheel.motor.motorSpeed == 0))
                {
                    SecondWheel_ParticleSystem_Front.enableEmission = IsSecondWheelHasSmoke;
                }
                else
                {
                    SecondWheel_ParticleSystem_Front.enableEmission = false;
                }

            }

            if (IsFirstWheelOnGround && IsFirstWheelHasSmoke)
            {
                if (Speed < (MaxMotorSpeed / 150) && FirstWheel.motor.motorSpeed < -(MaxMotorSpeed / 3) && FirstWheel_Rigidbody2D.angularVelocity < -800)
                {
                    // Under gas, the first wheel only smokes when it is actually driven, that is
                    // four-matic with a positive ratio.
                    if (IsPushedGas)
                    {
                        if (this.Pure_FourMaticFrictionRatio > 0 && PlayerFactory.CarData.UseFourmatic)
                        {
                            FirstWheel_ParticleSystem_Back.enableEmission = IsFirstWheelHasSmoke;
                        }
                    }
                    else
                    {
                        FirstWheel_ParticleSystem_Back.enableEmission = IsFirstWheelHasSmoke;
                    }
                }
                else
                {
                    FirstWheel_ParticleSystem_Back.enableEmission = false;
                }


                if ((Speed > -(MaxMotorSpeed / 150) && FirstWheel.motor.motorSpeed > (MaxMotorSpeed / 3) && FirstWheel_Rigidbody2D.angularVelocity > 800) || (Speed > 0.5 && FirstWheel.motor.motorSpeed == 0))
                {
                    if (IsPushedGas)
                    {
                        if (this.Pure_FourMaticFrictionRatio > 0 && PlayerFactory.CarData.UseFourmatic)
                        {
                            FirstWheel_ParticleSystem_Front.enableEmission = IsFirstWheelHasSmoke;
                        }
                    }
                    else if (PlayerFactory.CarData.UseFourmatic)
                    {
                        FirstWheel_ParticleSystem_Front.enableEmission = IsFirstWheelHasSmoke;
                    }
                }
                else
                {
                    FirstWheel_ParticleSystem_Front.enableEmission = false;
                }

            }


        }
        else
        {
            // With no pedal, all four emitters are switched off here, though the landing burst
            // below can switch back emitters on again.
            FirstWheel_ParticleSystem_Front.enableEmission = false;
            SecondWheel_ParticleSystem_Front.enableEmission = false;
            FirstWheel_ParticleSystem_Back.enableEmission = false;
            SecondWheel_ParticleSystem_Back.enableEmission = false;
        }

        if (IsWheelOnGround)
        {
            // A wheel landing after more than 0.3 s off the ground forces back smoke on. The stamp
            // is written only after the 0.1 s wait, so coroutines started in the frames within
            // that wait pass the check too.
            float DecTime = (0.3f);
            if (IsFirstWheelOnGround && FirstWheel_OnGroundLastTime + DecTime < Time.time && IsFirstWheelHasSmoke)
            {
                FirstWheel_ParticleSystem_Back.enableEmission = true;
                yield return new WaitForSeconds(0.1f);
                FirstWheel_OnGroundLastTime = Time.time;
            }
            else if (IsFirstWheelOnGround)
            {
                FirstWheel_OnGroundLastTime = Time.time;
            }

            if (IsSecondWheelOnGround && SecondWheel_OnGroundLastTime + DecTime < Time.time && IsSecondWheelHasSmoke)
            {
                SecondWheel_ParticleSystem_Back.enableEmission = true;                    
                // The first wheel's wait also delays this second-wheel check by 0.1 s in the same
                // coroutine.
                yield return new WaitForSeconds(0.1f);
                SecondWheel_OnGroundLastTime = Time.time;
            }
            else if (IsSecondWheelOnGround)
            {
                SecondWheel_OnGroundLastTime = Time.time;
            }

        }
    }

    /// <summary>
    /// Maps the second wheel's spin onto the RPM needle and sets engine sound from the needle
    /// angle.
    /// </summary>
    private IEnumerator UpdateRPMNeedle()
    {
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForEndOfFrame();
        

        if (GameGraph.SingleInstance != null)
        {
            float _MaxSpeed = 0;

            if (GameGraph.AutomaticGear)
            {                
                // Outside ghost mode, full scale is MaxMotorSpeed times the car's ghost ratio; in
                // ghost mode it is MaxMotorSpeed itself. Manual reverse uses the ungeared
                // Pure_MaxMotorSpeed instead.
                _MaxSpeed = (float)(this.MaxMotorSpeed * PlayerFactory.CarData.GhostDriverMotorSpeed_Ratio);

                if (this.m_IsGhostDriver)
                {
                    _MaxSpeed = this.MaxMotorSpeed;
                }
            }
            else
            {
                if (Direction > 0)
                {
                    _MaxSpeed = (float)(this.MaxMotorSpeed * PlayerFactory.CarData.GhostDriverMotorSpeed_Ratio);

                    if (this.m_IsGhostDriver)
                    {
                        _MaxSpeed = this.MaxMotorSpeed;
                    }
                }
                else
                {
                    _MaxSpeed = (float)(this.Pure_MaxMotorSpeed * PlayerFactory.CarData.GhostDriverMotorSpeed_Ratio);
                

                    if (this.m_IsGhostDriver)
                    {
                        _MaxSpeed = this.Pure_MaxMotorSpeed;
                    }
                }
            }

            float _CurrentSpeed = 0;



            // Automatic gear reads spin only while a pedal is held, so the needle falls to rest
            // when released. Manual gear always reads it. A zero full scale only logs a banner.
            if (!IsPedalFree && GameGraph.AutomaticGear || !GameGraph.AutomaticGear)
            {
                if (_MaxSpeed == 0)
                {
                    Debug.Log("#######################################################################################");
                    Debug.Log("####################                    HATA               ############################");
                    Debug.Log("#######################################################################################");
                }
                _CurrentSpeed = Mathf.Abs(SecondWheel_Rigidbody2D.angularVelocity) / _MaxSpeed;
            }

            // 252 is distance between max speed and 0
            // 296 is Needle speed's Z rotation to 0
            float _NeedleRotation = 296 - (Mathf.Abs(_CurrentSpeed) * 252);

            // Example: spin 900 against full scale 1800 gives 0.5, so 296 - 126 = 170. The target
            // is clamped to [44,316] and approached by 10% per run.
            float Z = Mathf.Lerp(GameGraph.SingleInstance.RmpNeedle.transform.eulerAngles.z, Mathf.Clamp(_NeedleRotation, 44, 316), 0.1f);

            GameGraph.SingleInstance.RmpNeedle.transform.eulerAngles = new Vector3(0, 0, Z);

            if (GameGraph.AutomaticGear)
            {
                // Maps the angle back to a 0 to 200 gas value: 296 gives 0 and 44 gives 200.
                mCarSoundController.Gas = 200 * ((296 - Z) / 252);
            }
            else
            {
                mCarSoundController.Gas = 200 * ((296 - Z) / 252);
            }

        }
    }

    private IEnumerator UpdateBoostNeedle()
    {
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForEndOfFrame();
        

        if (GameGraph.SingleInstance != null)
        {
            // Full scale uses the factory's car data rather than the gear-scaled working value.
            // The reading is the second wheel's motor target, and only while gas is held.
            float _MaxSpeed = (float)(PlayerFactory.CarData.MaxMotorSpeed * PlayerFactory.CarData.GhostDriverMotorSpeed_Ratio);
            float _MotorSpeed = Mathf.Abs(SecondWheel.motor.motorSpeed);
            
            if (!IsPushedGas)
            {
                _MotorSpeed = 0;
            }

            float _CurrentSpeed = 0;

            if (_MaxSpeed == 0)
            {
                Debug.Log("#######################################################################################");
                Debug.Log("####################                    HATA               ############################");
                Debug.Log("#######################################################################################");
            }

            if (GameGraph.AutomaticGear)
            {
                _CurrentSpeed = _MotorSpeed / _MaxSpeed;
            }
            else if (IsPushedGas && !GameGraph.AutomaticGear)
            {
                _CurrentSpeed = _MotorSpeed / _MaxSpeed;
            }

            // 272 is distance between max speed and 0
            // 316 is Needle speed's Z rotation to 0
            float _NeedleRotation = 316 - (Mathf.Abs(_CurrentSpeed) * 272);

            // Unlike the RPM and speed needles, this target is not clamped. A reading above full
            // scale aims below 44.
            float _CurrentAngle = Mathf.Lerp(GameGraph.SingleInstance.BoostNeedle.transform.eulerAngles.z, _NeedleRotation, 0.1f);

            GameGraph.SingleInstance.BoostNeedle.transform.eulerAngles = new Vector3(0, 0, _CurrentAngle);
        }       
    }

    private IEnumerator UpdateSpeedNeedle()
    {
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForEndOfFrame();
        

        if (GameGraph.SingleInstance != null)
        {            
            // Full scale is a Speed of 60. Example: Speed 30 gives 0.5, so 316 - 136 = 180,
            // clamped to [44,316].
            float _CurrentSpeed = (Mathf.Abs(Speed) / 60);
            // 272 is distance between max speed and 0
            // 316 is Needle speed's Z rotation to 0
            float _SpeedRotation = 316 - (Mathf.Abs(_CurrentSpeed) * 272);
            float Z = Mathf.Lerp(GameGraph.SingleInstance.SpeedNeedle.transform.eulerAngles.z, Mathf.Clamp(_SpeedRotation, 44, 316), 0.1f);

            GameGraph.SingleInstance.SpeedNeedle.transform.eulerAngles = new Vector3(0, 0, Z);
        }
    }

    /// <summary>
    /// Calls it to get game started.
    /// </summary>
    public void Start()
    {
        // Order matters here. MaxGear must be set before LoadCarData, because GetGearSpeed divides
        // by it. InitCarID must run before LoadCarData. The pitch comes from
        // GameGraph.PlayerController rather than from this instance.
        CarSoundController.Instance.MaxPitch = GameGraph.PlayerController.MaxEngineSoundPitch();       
        CarSoundController.Instance.SetSoundSource(this.VehicleSound);        
        CarSoundController.Instance.Play();

        CurrentFlipCount = 0;
        CurrentBackFlipCount = 0;
        GhostDriverCurrentFlipCount = 0;
        GhostDriverCurrentBackFlipCount = 0;
        ReLiveStarted = false;
        ReliveStartTime = Time.time;
        MaxGear = GetMaxGear();
        mCarSoundController = FindObjectOfType<CarSoundController>();
        OnLastGroundTime = Time.time;
        FirstWheel_OnGroundLastTime = Time.time;
        SecondWheel_OnGroundLastTime = Time.time;

        InitCarID();

        LoadCarData();

        BodyRigidbody2D = GetComponent<Rigidbody2D>();
        BodyRigidbody2D.centerOfMass = this.GetCenterOffMass();
        BodyConstantForce2D = GetComponent<ConstantForce2D>();

        mGhostEffect = FindObjectOfType<GhostEffect>();

        Magnet = transform.FindChild("Magnet").gameObject;
        MagnetRigidDestroyer = Magnet.GetComponent<cRigidDestroyer>();        
        Magnet.gameObject.SetActive(false);

        GameObject LWheel = transform.parent.FindChild("FirstWheel").gameObject;
        GameObject RWheel = transform.parent.FindChild("SecondWheel").gameObject;


        FirstWheel_Rigidbody2D = LWheel.GetComponent<Rigidbody2D>();
        SecondWheel_Rigidbody2D = RWheel.GetComponent<Rigidbody2D>();


        FirstWheel_CircleCollider2D = FirstWheel_Rigidbody2D.GetComponent<CircleCollider2D>();
        SecondWheel_CircleCollider2D = SecondWheel_Rigidbody2D.GetComponent<CircleCollider2D>();
        // Shrinks each wheel collider once per Start by the subclass's amount.
        FirstWheel_CircleCollider2D.radius -= this.WheelColliderDecramentForPenatration();
        SecondWheel_CircleCollider2D.radius -= this.WheelColliderDecramentForPenatration();

        GameObject _FBack = GameGraph.GroundFactory.CreateGroundParticalEffect_Back();
        GameObject _SBack = GameGraph.GroundFactory.CreateGroundParticalEffect_Back();
        _FBack.transform.SetParent(LWheel.transform);
        _SBack.transform.SetParent(RWheel.transform);
        // Each smoke effect is parented to its wheel at local z -100, and its ParticleSystem is
        // taken from the child named Particles.
        _FBack.transform.localPosition = new Vector3(0, 0, -100);
        _SBack.transform.localPosition = new Vector3(0, 0, -100);
        _FBack.SetActive(true);
        _SBack.SetActive(true);
        FirstWheel_ParticleSystem_Back = _FBack.transform.Find("Particles").gameObject.GetComponent<ParticleSystem>();
        SecondWheel_ParticleSystem_Back = _SBack.transform.Find("Particles").gameObject.GetComponent<ParticleSystem>();

        _FBack = GameGraph.GroundFactory.CreateGroundParticalEffect_Front();
        _SBack = GameGraph.GroundFactory.CreateGroundParticalEffect_Front();
        _FBack.transform.SetParent(LWheel.transform);
        _SBack.transform.SetParent(RWheel.transform);
        _FBack.transform.localPosition = new Vector3(0, 0, -100);
        _SBack.transform.localPosition = new Vector3(0, 0, -100);
        _FBack.SetActive(true);
        _SBack.SetActive(true);
        FirstWheel_ParticleSystem_Front = _FBack.transform.Find("Particles").gameObject.GetComponent<ParticleSystem>();
        SecondWheel_ParticleSystem_Front = _SBack.transform.Find("Particles").gameObject.GetComponent<ParticleSystem>();


        RocketImage = transform.Find("Rocket").gameObject;
        RocketFlame = RocketImage.transform.Find("fx_flame").gameObject;
        RocketEmiter = RocketFlame.GetComponent<EllipsoidParticleEmitter>();
        RocketEmiter.emit = false;

        // The rocket is visible only if it has been bought; its flame starts off.
        RocketImage.SetActive(GameGraph.IsBought_Rocket);

        GhostDriver_FirstWheelFlame = transform.parent.FindChild("FirstWheel").FindChild("WheelFlame").gameObject;
        Fire(GhostDriver_FirstWheelFlame, false);
        GhostDriver_FirstWheelFlame.SetActive(false);
        GhostDriver_SecondWheelFlame = transform.parent.FindChild("SecondWheel").FindChild("WheelFlame").gameObject;
        Fire(GhostDriver_SecondWheelFlame, false);
        GhostDriver_SecondWheelFlame.SetActive(false);
        GhostDriver_NormalHead_SpriteRenderer = transform.parent.FindChild("Human").FindChild("Head").FindChild("HeadNormal").FindChild("Head").gameObject.GetComponent<SpriteRenderer>();
        SetOpacity(GhostDriver_NormalHead_SpriteRenderer, 1);
        GhostDriver_SkeltonHead_SpriteRenderer = transform.parent.FindChild("Human").FindChild("Head").FindChild("HeadFlame").FindChild("Head").gameObject.GetComponent<SpriteRenderer>();
        GhostDriver_HeadFlame = transform.parent.FindChild("Human").FindChild("Head").FindChild("HeadFlame").FindChild("Flame").gameObject;

        Fire(GhostDriver_HeadFlame, false);
        SetOpacity(GhostDriver_SkeltonHead_SpriteRenderer, 0);
        transform.parent.FindChild("Human").FindChild("Head").FindChild("HeadFlame").gameObject.SetActive(false);

        // Seeds the speed calculation so the first step measures from the spawn point rather than
        // the origin.
        LastPosition = transform.position;

        // Wheel_joints will be hold after all the scripts attached.
        WheelJoint2D[] WheelJoints = GetComponents<WheelJoint2D>();
        // Takes the first two WheelJoint2D components in their order on this object, so at least
        // two must exist and their order decides which is FirstWheel.
        FirstWheel = WheelJoints[0];
        SecondWheel = WheelJoints[1];
               
        // Pushes the loaded working values into both joints. SecondWheel always gets the full
        // torque share of 1.
        InitWheels(FirstWheel, FirstWheel_CircleCollider2D, this.FourMaticFrictionRatio, this.SuspensionRatio, this.WheelFriction);
        InitWheels(SecondWheel, SecondWheel_CircleCollider2D, 1, this.SuspensionRatio, this.WheelFriction);



        // The ghost flag is still false here, so this only stamps LastNoGhostDriver and does not
        // reload data.
        ChangeTo_NormalMode();
    }

    public void Fire(GameObject _FireObjectContainer, bool _Value)
    {
        // Switches the three named emitters under the container. Each child must exist, or Find
        // returns null and the call throws.
        _FireObjectContainer.transform.FindChild("fx_flame").gameObject.GetComponent<EllipsoidParticleEmitter>().emit = _Value;
        _FireObjectContainer.transform.FindChild("fx_flameFireball").gameObject.GetComponent<EllipsoidParticleEmitter>().emit = _Value;
        _FireObjectContainer.transform.FindChild("fx_puffFireball").gameObject.GetComponent<EllipsoidParticleEmitter>().emit = _Value;

    }

    public void ReInitWheel()
    {
        // Uses the base friction, damping and four-matic ratio, bypassing the gear-derived values.
        // Torque still comes from the working MaxMotorTorque.
        InitWheels(FirstWheel, FirstWheel_CircleCollider2D, this.Pure_FourMaticFrictionRatio, this.Pure_SuspensionRatio, this.Pure_WheelFriction);
        InitWheels(SecondWheel, SecondWheel_CircleCollider2D, 1, this.Pure_SuspensionRatio, this.Pure_WheelFriction);
    }

    public void InitWheels(WheelJoint2D _Wheels, CircleCollider2D _CircleCollider2D, float _Ratio, float _SuspensionRatio, float _WheelFriction)
    {

        // Setting for the Max Distribution of the engine's torque to the vehicle's wheels
        JointMotor2D _motor = _Wheels.motor;
        // The torque cap for this wheel is the working torque times its ratio. The motor is left
        // off until a motor call engages it.
        _motor.maxMotorTorque = this.MaxMotorTorque * _Ratio;
        _Wheels.motor = _motor;
        _Wheels.useMotor = false;

        JointSuspension2D _JointSuspension2D = _Wheels.suspension;
        _JointSuspension2D.dampingRatio = _SuspensionRatio;
        _Wheels.suspension = _JointSuspension2D;
        
        // Friction goes onto the collider's shared PhysicsMaterial2D, so every collider using that
        // material changes too. Active thorny wheels add their increment.
        if (_Wheels.connectedBody != null && _CircleCollider2D.sharedMaterial != null)
        {
            if (cThornyWheelButton.Instance.Active)
            {
                _CircleCollider2D.sharedMaterial.friction = _WheelFriction + cThornyWheelButton.Instance.IncramentFriction;
            }
            else
            {
                _CircleCollider2D.sharedMaterial.friction = _WheelFriction;
            }
            // Toggling the collider makes the physics engine pick up the changed friction.
            _CircleCollider2D.enabled = false;
            _CircleCollider2D.enabled = true;
        }
    }

    /// <summary>
    /// Calls it to get Rocket working.
    /// </summary>
    public void Rocket()
    {
        // Moves the center of mass to the rocket position and applies the rocket force in the
        // body's local frame every physics step until RocketFree.
        RocketEmiter.emit = true;
        BodyRigidbody2D.centerOfMass = this.GetCenterOffMass_ForRocket();
        BodyConstantForce2D.relativeForce = this.GetRocketVector();
    }

    /// <summary>
    /// Calls it to get Rocket not working.
    /// </summary>
    public void RocketFree()
    {
        // Restores the normal center of mass and removes the constant force.
        RocketEmiter.emit = false;
        BodyRigidbody2D.centerOfMass = this.GetCenterOffMass();
        BodyConstantForce2D.relativeForce = new Vector2(0, 0);
    }

    /// <summary>
    /// Calls it to make vehicle brake.
    /// </summary>
    public void Brake()
    {
        // When dead, the pedals are cleared instead. Speed is the previous physics step's value.
        if (!GameGraph.IsDead)
        {
            IsPedalFree = false;
            IsPushedBrake = true;

            if (GameGraph.AutomaticGear)
            {
                // Moving fast in +x: both wheels are locked by DirectSetMotorSpeed's huge brake
                // torque, and the lock time is stamped.
                if (Speed > 5)
                {
                    DirectSetMotorSpeed(FirstWheel, 0, true, true);
                    DirectSetMotorSpeed(SecondWheel, 0, true, true);
                    LastBrakePushedTime = Time.time;
                }
                else
                {
                    // Slow or moving in -x: SecondWheel is driven toward positive motor speed,
                    // that is reverse. A four-matic FirstWheel joins only once a second has passed
                    // since the last lock, and before that it coasts toward 0.
                    if (Time.time - LastBrakePushedTime > 1)
                    {
                        if (PlayerFactory.CarData.UseFourmatic)
                        {
                            MotorControler(FirstWheel, FirstWheel_Rigidbody2D, MaxMotorSpeed, true, false, this.GasResponseTime);
                        }
                    }
                    else
                    {
                        MotorControler(FirstWheel, FirstWheel_Rigidbody2D, 0, false, false, this.GasResponseTime);
                    }
                    MotorControler(SecondWheel, SecondWheel_Rigidbody2D, MaxMotorSpeed, true, false, this.GasResponseTime);
                }
            }
            else
            {
                // The first brake from forward or neutral in manual gear switches to reverse. It
                // re-inits the wheels with base values, since reverse ignores gear scaling, and
                // shows "R".
                if ((Direction > 0) || Direction == 0)
                {
                    Direction = -1;

                    InitWheels(FirstWheel, FirstWheel_CircleCollider2D, this.Pure_FourMaticFrictionRatio, this.Pure_SuspensionRatio, this.Pure_WheelFriction);
                    InitWheels(SecondWheel, SecondWheel_CircleCollider2D, 1, this.Pure_SuspensionRatio, this.Pure_WheelFriction);

                    GameGraph.SingleInstance.GearText.text = "R";
                }


                if (Speed > 5)
                {
                    DirectSetMotorSpeed(FirstWheel, 0, true, true);
                    DirectSetMotorSpeed(SecondWheel, 0, true, true);
                    LastBrakePushedTime = Time.time;
                }
                else
                {
                    if (PlayerFactory.CarData.UseFourmatic)
                    {
                        if (Time.time - LastBrakePushedTime > 1)
                        {
                            MotorControler(FirstWheel, FirstWheel_Rigidbody2D, this.Pure_MaxMotorSpeed, true, false, this.GasResponseTime);
                        }
                        else
                        {
                            MotorControler(FirstWheel, FirstWheel_Rigidbody2D, 0, false, false, this.GasResponseTime);
                        }
                    }
                    MotorControler(SecondWheel, SecondWheel_Rigidbody2D, this.Pure_MaxMotorSpeed, true, false, this.GasResponseTime);                    
                }
            }
        }
        else
        {
            IsPushedGas = false;
            IsPushedBrake = false;
            IsPedalFree = true;
        }

    }

    /// <summary>
    /// Calls it to make vehicle go on or go stopped.
    /// </summary>
    public void Gas()
    {
        // Requires being alive and having fuel; otherwise both pedals are cleared. Gas drives
        // toward negative motor speed, the opposite sign to reverse.
        if (!GameGraph.IsDead && GameGraph.HasFuel())
        {
            IsPedalFree = false;
            IsPushedGas = true;
            // The first wheel is driven only if four-matic with a positive ratio. Without
            // four-matic it is eased toward 0 with the motor off, unless Brake is also held.
            if (PlayerFactory.CarData.UseFourmatic)
            {
                if (this.Pure_FourMaticFrictionRatio > 0)
                {
                    MotorControler(FirstWheel, FirstWheel_Rigidbody2D, -MaxMotorSpeed, true, false, this.GasResponseTime);
                }
            }
            else
            {
                if (!IsPushedBrake)
                {
                    MotorControler(FirstWheel, FirstWheel_Rigidbody2D, 0, false, false, this.GasFreeResponseTime);
                }
            }
            
            MotorControler(SecondWheel, SecondWheel_Rigidbody2D, -MaxMotorSpeed, true, false, this.GasResponseTime);
        }
        else
        {
            IsPushedGas = false;
            IsPushedBrake = false;
            IsPedalFree = true;
        }

        if (!GameGraph.AutomaticGear)
        {
            // Runs even when the pedal was refused. Leaving reverse or neutral reloads the gear
            // values and re-inits the wheels, then shows the current gear.
            if ((Direction < 0) || Direction == 0)
            {

                Direction = 1;
                LoadDataForGear();
                InitWheels(FirstWheel, FirstWheel_CircleCollider2D, this.FourMaticFrictionRatio, this.SuspensionRatio, this.WheelFriction);
                InitWheels(SecondWheel, SecondWheel_CircleCollider2D, 1, this.SuspensionRatio, this.WheelFriction);


                GameGraph.SingleInstance.GearText.text = CurrentGear.ToString();
            }
        }

    }

    public void ReLive()
    {
        // Disables the head collider and opens a two-second window that Update serves through
        // ReLiveUpdate.
        Transform HumanTransform = transform.parent.FindChild("Human");
        HumanTransform.FindChild("Head").gameObject.GetComponent<CircleCollider2D>().enabled = false;

        ReliveStartTime = Time.time;
        ReLiveStarted = true;
    }

    public void ReLiveUpdate()
    {
        // After two seconds the head collider is re-enabled and the revive ends, though this
        // frame's pull below still applies.
        if ((Time.time - ReliveStartTime) > 2)
        {
            ReLiveStarted = false;
            Transform HumanTransform = transform.parent.FindChild("Human");
            HumanTransform.FindChild("Head").gameObject.GetComponent<CircleCollider2D>().enabled = true;
        }

        // Velocity is eased 20% per frame toward straight up at 100 * (gravity.y / -13). Example:
        // gravity -13 gives 100 up, and -26 gives 200.
        BodyRigidbody2D.velocity = Vector3.Lerp(BodyRigidbody2D.velocity, new Vector2(0, 100 * (GameGraph.GroundFactory.GetGravity().y / -13)), 0.2f);


        if (BodyRigidbody2D.transform.rotation.eulerAngles.z > 180)
        {
            // Angles above 180 become z - 360. Example: 300 gives -60, and 40 stays 40. Spin is
            // eased 10% per frame toward that value.
            float _NeedValue = -(180 - (BodyRigidbody2D.transform.rotation.eulerAngles.z - 180));

            BodyRigidbody2D.angularVelocity = Mathf.Lerp(BodyRigidbody2D.angularVelocity, _NeedValue, 0.1f);
        }
        else
        {
            float _NeedValue = BodyRigidbody2D.transform.rotation.eulerAngles.z;
            BodyRigidbody2D.angularVelocity = Mathf.Lerp(BodyRigidbody2D.angularVelocity, _NeedValue, 0.1f);
        }
    }

    /// <summary>
    /// Calls it to update( gas free ) vehicle when the Gas is not pushed.
    /// </summary>
    public void GasPedalFree()
    {
        // Only clears the flag. The next FixedUpdate finds no pedal held and switches the motors
        // off.
        IsPushedGas = false;
    }

    /// <summary>
    /// Calls it to update( brake free ) vehicle when the Brake is not pushed.
    /// </summary>
    public void BrakePedalFree()
    {
        // Like GasPedalFree, the motors are released on the next physics step, not here.
        IsPushedBrake = false;
    }

    public void GearUp()
    {
        // Stays within 1 to MaxGear. It does not check the gear mode, and in automatic gear
        // LoadDataForGear ignores CurrentGear, so only the display and sound change.
        if (CurrentGear < MaxGear)
        {
            CurrentGear += 1;
            LoadDataForGear();
            InitWheels(FirstWheel, FirstWheel_CircleCollider2D, this.FourMaticFrictionRatio, this.SuspensionRatio, this.WheelFriction);
            InitWheels(SecondWheel, SecondWheel_CircleCollider2D, 1, this.SuspensionRatio, this.WheelFriction);

            GearSoundController.Instance.Play();

            GameGraph.SingleInstance.GearText.text = CurrentGear.ToString();
        }

    }

    public void GearDown()
    {
        // The lower bound is gear 1, and the same reload and re-init sequence as GearUp follows.
        if (CurrentGear > 1)
        {
            CurrentGear -= 1;
            LoadDataForGear();
            InitWheels(FirstWheel, FirstWheel_CircleCollider2D, this.FourMaticFrictionRatio, this.SuspensionRatio, this.WheelFriction);
            InitWheels(SecondWheel, SecondWheel_CircleCollider2D, 1, this.SuspensionRatio, this.WheelFriction);

            GearSoundController.Instance.Play();

            GameGraph.SingleInstance.GearText.text = CurrentGear.ToString();
        }

    }

    /// <summary>
    /// Calls it to update( Control ) the wheels speed, angular's speed and create vehicle's decelaration and acceleration.
    /// </summary>
    /// <param name="_Wheel">Wheel to control</param>
    /// <param name="_Speed">Wheel's speed</param>
    /// <param name="_UseMotor">If it's true wheels turning or free for 0</param>
    public void MotorControler(WheelJoint2D _Wheel, Rigidbody2D _WheelRigidBody, float _Speed, bool _UseMotor, bool _Break, float _ResponseTime)
    {
        // Ramps from the joint's current target rather than jumping. The step is
        // max(|current|,200) times the response time, capped at 200. Example: current -1000 with
        // response 0.1 gives a step of 100. Only the sign of _Speed matters; the magnitude comes
        // from the clamps below.
        float _ControlValue = Mathf.Max(Mathf.Abs(_Wheel.motor.motorSpeed), 200) * _ResponseTime;

        if (_ControlValue > 200)
        {
            _ControlValue = 200;
        }

        float _wantedSpeed = _Wheel.motor.motorSpeed;

        // A negative request first forces the current target negative, then steps further down. A
        // positive request steps up without flipping sign. Zero steps toward zero.
        if (_Speed < 0)
        {
            if (_wantedSpeed > 0)
            {
                _wantedSpeed = -_wantedSpeed;
            }

            _wantedSpeed = _wantedSpeed - _ControlValue;

        }

        if (_Speed > 0)
        {
            _wantedSpeed = _wantedSpeed + _ControlValue;
        }
        if (_Speed == 0)
        {
            if (_wantedSpeed < 0)
            {
                _wantedSpeed = _wantedSpeed + _ControlValue;
            }

            if (_wantedSpeed > 0)
            {
                _wantedSpeed = _wantedSpeed - _ControlValue;
            }

        }

        if (GameGraph.AutomaticGear)
        {
            // Automatic gear clamps to ±MaxMotorSpeed. Min and Max keep the bounds ordered even if
            // the value is negative.
            _wantedSpeed = Mathf.Clamp(_wantedSpeed, Mathf.Min(-MaxMotorSpeed, MaxMotorSpeed), Mathf.Max(-MaxMotorSpeed, MaxMotorSpeed));
        }
        else
        {
            if (Direction > 0)
            {
                // Manual forward allows only [-MaxMotorSpeed, 0]. Example: gear cap 600 clamps
                // -700 to -600 and +50 to 0. Reverse allows only [0, Pure_MaxMotorSpeed].
                _wantedSpeed = Mathf.Clamp(_wantedSpeed, Mathf.Min(-MaxMotorSpeed, MaxMotorSpeed), Mathf.Min(Mathf.Max(-MaxMotorSpeed, MaxMotorSpeed), 0));
            }
            else
            {
                _wantedSpeed = Mathf.Clamp(_wantedSpeed, Mathf.Min(Mathf.Max(-Pure_MaxMotorSpeed, Pure_MaxMotorSpeed), 0), Mathf.Max(-Pure_MaxMotorSpeed, Pure_MaxMotorSpeed));
            }
        }

        if (GameGraph.AutomaticGear)
        {

            // If the wheel already spins beyond the target in the requested direction, the motor
            // is released so it does not act as a brake. Together the two branches cover every
            // speed except exactly MaxMotorSpeed.
            if (_Speed < 0 && _WheelRigidBody.angularVelocity < 0 && _WheelRigidBody.angularVelocity < _wantedSpeed && Mathf.Abs(_WheelRigidBody.angularVelocity) < MaxMotorSpeed)
            {
                _UseMotor = false;
            }
            else if (_Speed < 0 && _WheelRigidBody.angularVelocity < 0 && _WheelRigidBody.angularVelocity < _wantedSpeed && Mathf.Abs(_WheelRigidBody.angularVelocity) > MaxMotorSpeed)
            {
                _UseMotor = false;
            }

            if (_Speed > 0 && _WheelRigidBody.angularVelocity > 0 && _WheelRigidBody.angularVelocity > _wantedSpeed && Mathf.Abs(_WheelRigidBody.angularVelocity) < MaxMotorSpeed)
            {
                _UseMotor = false;
            }
            else if (_Speed > 0 && _WheelRigidBody.angularVelocity > 0 && _WheelRigidBody.angularVelocity > _wantedSpeed && Mathf.Abs(_WheelRigidBody.angularVelocity) > MaxMotorSpeed)
            {
                _UseMotor = false;
            }


            DirectSetMotorSpeed(_Wheel, _wantedSpeed, _UseMotor, _Break);
        }
        else
        {
            if (IsPushedGas || IsPushedBrake)
            {
                if (_Speed < 0 && _WheelRigidBody.angularVelocity < 0 && _WheelRigidBody.angularVelocity < _wantedSpeed && Mathf.Abs(_WheelRigidBody.angularVelocity) < MaxMotorSpeed)
                {
                    _UseMotor = false;
                }
                else if (_Speed < 0 && _WheelRigidBody.angularVelocity < 0 && _WheelRigidBody.angularVelocity < _wantedSpeed && Mathf.Abs(_WheelRigidBody.angularVelocity) > MaxMotorSpeed)
                {
                    _UseMotor = false;
                }

                if (_Speed > 0 && _WheelRigidBody.angularVelocity > 0 && _WheelRigidBody.angularVelocity > _wantedSpeed && Mathf.Abs(_WheelRigidBody.angularVelocity) < MaxMotorSpeed)
                {
                    _UseMotor = false;
                }
                else if (_Speed > 0 && _WheelRigidBody.angularVelocity > 0 && _WheelRigidBody.angularVelocity > _wantedSpeed && Mathf.Abs(_WheelRigidBody.angularVelocity) > MaxMotorSpeed)
                {
                    _UseMotor = false;
                }


            }
            else
            {
                // With no pedal held in manual gear, the motor is forced on. This lets the
                // overspeed limiter in CalculateGasBrake actually hold the wheel at the gear's
                // cap.
                _UseMotor = true;
            }

            DirectSetMotorSpeed(_Wheel, _wantedSpeed, _UseMotor, _Break);
        }

    }

    public void DirectSetMotorSpeed(WheelJoint2D _Wheel, float _Speed, bool _UseMotor, bool _Break)
    {
        // Without fuel the motor is always released, whatever was requested, so the wheels coast.
        if (GameGraph.HasFuel())
        {
            // Braking to zero uses an enormous torque to lock the wheel. Every other call restores
            // the wheel's own share of MaxMotorTorque (the front wheel's is the four-matic ratio),
            // so the lock never outlives one brake call.
            if (_Break && _Speed == 0)
            {
                JointMotor2D _Motor = _Wheel.motor;
                _Motor.motorSpeed = 0;
                _Motor.maxMotorTorque = 100000000;
                _Wheel.motor = _Motor;
                _Wheel.useMotor = true;
            }
            else
            {
                JointMotor2D _Motor = _Wheel.motor;
                _Motor.motorSpeed = _Speed;
                _Motor.maxMotorTorque = MaxMotorTorque * (_Wheel == FirstWheel ? FourMaticFrictionRatio : 1);
                _Wheel.motor = _Motor;
                _Wheel.useMotor = _UseMotor;
            }
        }
        else
        {
            _Wheel.useMotor = false;
        }


    }

}
