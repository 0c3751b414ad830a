/*
 * Drives a physics car built from a Rigidbody and four WheelColliders, taking its stats from
 * GameMainCtrl's current CarData and sharing state with GameRunCtrl. Start copies the stats,
 * pushes top speed, NOS time and fuel rate to GameRunCtrl, sets suspension damping and wheel grip
 * for the scene, and starts the engine sound. Each FixedUpdate adds the body's spin to
 * GameRunCtrl, applies throttle, brake or reverse from gameRunCtrl.ctrlDir, clamps velocity to
 * maxSpeed, and pushes the car while NOS runs. runtimeMotoSpeed is a virtual engine speed that
 * ramps toward motoSpeed and drives the engine pitch and GameRunCtrl's gauge.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	public string carName = "Alien Jeep";

	public string str1 = "";
	public float motoSpeed = 50;
    public string str2 = "";
    public float maxSpeed;
    public float maxSpeedLimit;
    /// <summary>
    /// Base top speed captured after SetupCarData; NOS raises maxSpeed above it, and FixedUpdate
    /// eases it back down.
    /// </summary>
    float oldMaxSpeed = 0;
    public string str3 = "";
    public float motoSpeedLimit;

    public float carTorque = 600;
    public string str4 = "";
    public float carTorqueLimit;
    public float carWheelFriction = 1;
    public string str5 = "";
    public float carWheelFrictionLimite;
    public float wheelDamper = 1;
    public string str6 = "";
    public float wheelDamperLimite;
    /// <summary>
    /// Ramp rate of runtimeMotoSpeed per second: at 10, holding throttle takes 5 seconds to go from
    /// 0 to a motoSpeed of 50.
    /// </summary>
    public float addMotoSpeed = 10;
    public string str7 = "";

    public float nostime = 5;
    public float nostimeLimite;
    public string str8 = "";
    public float oilSpeed = 10;
    public string str9 = "";
	public float downForce = 200;
    public string str10 = "";
    public float downForceLimite;

    public float wheel4;

    /// <summary>
    /// Signed virtual engine speed: positive going forward, negative in reverse, and capped near
    /// ±motoSpeed by the ramp code.
    /// </summary>
    float runtimeMotoSpeed = 0;

    /// <summary>
    /// Set once braking has stopped the grounded car; after that, holding back switches to reverse.
    /// Forward input clears it.
    /// </summary>
    bool breakOver = false;

    /// <summary>
    /// Seconds that back has been held since the stop; reverse drive waits until this exceeds 0.2.
    /// </summary>
    float backDelay = 0;

    public WheelCollider lwheel;
    public WheelCollider rwheel;

    public WheelCollider lwheelb;
    public WheelCollider rwheelb;

    /// <summary>
    /// Top engine pitch, raised by 0.02 per engine level: level 3 gives 1.06.
    /// </summary>
    float maxMotoPitch = 1.0f;
    public AudioObject motoAudio;

    GameRunCtrl gameRunCtrl;
    void Start()
    {
        SetupCarData();
        // Captured after SetupCarData so it holds the upgraded top speed that the NOS decay
        // returns to.
        oldMaxSpeed = maxSpeed;

        gameRunCtrl = GameMainCtrl.GetSingleton().gameRunCtrl;
        gameRunCtrl.maxSpeed = this.maxSpeed;
        gameRunCtrl.nosTime = nostime;
        gameRunCtrl.oilSpeed = oilSpeed;
        // JointSpring is a struct, so it is copied, edited and assigned back. Only lwheel and
        // rwheel receive the damper.
        JointSpring j = lwheel.suspensionSpring;
        j.damper = wheelDamper;
        lwheel.suspensionSpring = j;
        JointSpring j2 = rwheel.suspensionSpring;
        j2.damper = wheelDamper;
        rwheel.suspensionSpring = j2;

        motoAudio = AudioController.Play("moto");
        if (motoAudio)
        {
            motoAudio.pitch = 0;
        }

        //四轮都有
        WheelFrictionCurve wfc = lwheel.forwardFriction;
        // Grip is the scene friction plus the car's tire friction. Outside the two Arctic scenes
        // the slip points are set to 1 and 2; in those scenes the wheel keeps its own slip curve.
        wfc.stiffness = gameRunCtrl.scene.friction + carWheelFriction;
        if (GameMainCtrl.GetSingleton().nowScene != "Arctic" &&
            GameMainCtrl.GetSingleton().nowScene != "Arctic Cave")
        {
            wfc.asymptoteSlip = 2;
            wfc.extremumSlip = 1;
        }
        lwheel.forwardFriction = wfc;

        WheelFrictionCurve wfc0 = rwheel.forwardFriction;
        wfc0.stiffness = gameRunCtrl.scene.friction + carWheelFriction;
        if (GameMainCtrl.GetSingleton().nowScene != "Arctic" &&
            GameMainCtrl.GetSingleton().nowScene != "Arctic Cave")
        {
            wfc0.asymptoteSlip = 2;
            wfc0.extremumSlip = 1;
        }
        rwheel.forwardFriction = wfc0;

        //四驱
        WheelFrictionCurve wfc1 = lwheelb.forwardFriction;
        wfc1.stiffness = gameRunCtrl.scene.friction + carWheelFriction;
        lwheelb.forwardFriction = wfc1;

        WheelFrictionCurve wfc2 = rwheelb.forwardFriction;
        wfc2.stiffness = gameRunCtrl.scene.friction + carWheelFriction;
        rwheelb.forwardFriction = wfc2;
    }

    void SetupCarData()
    {
        maxSpeed = GameMainCtrl.GetSingleton().nowCarData.maxSpeed;
        motoSpeed = GameMainCtrl.GetSingleton().nowCarData.motoSpeed;
        carTorque = GameMainCtrl.GetSingleton().nowCarData.carTorque;
        nostime = GameMainCtrl.GetSingleton().nowCarData.nosTime;
        oilSpeed = GameMainCtrl.GetSingleton().nowCarData.oilSpeed;
        downForce = GameMainCtrl.GetSingleton().nowCarData.downForce;
        carWheelFriction = GameMainCtrl.GetSingleton().nowCarData.carWheelFriction;
        wheelDamper = GameMainCtrl.GetSingleton().nowCarData.wheelDamper;
        wheel4 = GameMainCtrl.GetSingleton().nowCarData.wheel4;
        maxMotoPitch = 1.0f + 0.02f * GameMainCtrl.GetSingleton().nowCarData.engineLevel;
    }
    void Update()
    {
        
    }

    public NosCtrl nos;
    void FixedUpdate() {
        // Accumulates the body's Z angular velocity into gameRunCtrl.carRotation on every physics
        // step.
        gameRunCtrl.carRotation += rigidbody.angularVelocity.z;

        CtrlCar();
        SpeedLimitor();

        //nos
        if (nos.isRuning)
        {
            // While NOS runs, a forward push of 700 per step and a fixed cap of 70 replace the
            // normal top speed, and the camera zoom limit drops to 0.5.
            rigidbody.AddForce(transform.right * 700);
            maxSpeed = 70.0f;
            gameRunCtrl.maxSpeed = maxSpeed;
            gameRunCtrl.zoomMax = 0.5f;
        }
        else
        {
            // Extra top speed left over from NOS bleeds off at 20 per second, but only while
            // lwheel or rwheel is grounded: going from 70 back to a base of 50 takes one second. A
            // maxSpeed below the base snaps straight back to it.
            if (rwheel.isGrounded || lwheel.isGrounded)
            {
                if (oldMaxSpeed != maxSpeed)
                {
                    if (maxSpeed > oldMaxSpeed)
                    {
                        maxSpeed -= 20.0f * Time.deltaTime;
                        if (maxSpeed <= oldMaxSpeed)
                        {
                            maxSpeed = oldMaxSpeed;
                        }
                    }
                    else
                    {
                        maxSpeed = oldMaxSpeed;
                    }
                }
            }

            gameRunCtrl.maxSpeed = maxSpeed;
            // Eases the zoom limit back toward 0.6 by a lerp factor of 10 * deltaTime per step.
            if (gameRunCtrl.zoomMax != 0.6)
            {
                gameRunCtrl.zoomMax = Mathf.Lerp(gameRunCtrl.zoomMax, 0.6f, 10 * Time.deltaTime);
            }
        }
    }

    //速度限制
    Vector3 oldSpeed;
    /// <summary>
    /// Below 20 units per second, a Continuous collision mode is set back to Discrete. Above
    /// maxSpeed, velocity is rescaled while keeping its direction: 80 with a cap of 50 is
    /// multiplied by 50/80.
    /// </summary>
    void SpeedLimitor()
    {
        Vector3 sp = rigidbody.velocity;

        if (sp.magnitude < 20.0f)
        {
            if (rigidbody.collisionDetectionMode == CollisionDetectionMode.Continuous)
            {
                rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;
            }
        }

        if (sp == Vector3.zero)
        {
            return;
        }

        if (sp.magnitude > maxSpeed)
        {
            sp *= maxSpeed / sp.magnitude;
            rigidbody.velocity = sp;
        }
    }

    bool deadOver = false;
    public GameObject diver;

    void CtrlCar()
    {
        // After game over, every motor stops, all four wheels brake at 50 and the engine pitch
        // goes to zero; the rest of the method is skipped.
        if (gameRunCtrl.gameover)
        {
            lwheelb.motorTorque = 0;
            lwheel.motorTorque = 0;
            rwheel.motorTorque = 0;
            rwheelb.motorTorque = 0;

            lwheel.brakeTorque = 50.0f;
            rwheel.brakeTorque = 50.0f;

            lwheelb.brakeTorque = 50.0f;
            rwheelb.brakeTorque = 50.0f;

            if (motoAudio) motoAudio.audio.pitch = 0.0f;

            if (!deadOver)
            {
                deadOver = true;
                rigidbody.mass = rigidbody.mass;
            }
            return;
        }

        //声音控制
        if (motoAudio && AudioController.isSoundEffectOn)
        {
            // The pitch target is maxMotoPitch times |runtimeMotoSpeed / motoSpeed|. Pitch steps
            // toward it by half of maxMotoPitch per second, so it hovers around the target, and
            // this only happens while sound effects are on.
            if(motoAudio.audio.pitch < maxMotoPitch * Mathf.Abs(runtimeMotoSpeed / motoSpeed))
            {
                motoAudio.audio.pitch += maxMotoPitch * Time.deltaTime * 0.5f;
            }else
            {
                motoAudio.audio.pitch -= maxMotoPitch * Time.deltaTime * 0.5f;
            }
        }

        // ctrlDir 0 means no input: engine speed decays toward zero by addMotoSpeed per second and
        // snaps to 0 within 0.1. A light brake of 2 holds the car, except while NOS runs.
        if (gameRunCtrl.ctrlDir == 0)
        {
            backDelay = 0;
            if (runtimeMotoSpeed > 0)
            {
                runtimeMotoSpeed -= Time.deltaTime * addMotoSpeed;
            }
            if (runtimeMotoSpeed < 0)
            {
                runtimeMotoSpeed += Time.deltaTime * addMotoSpeed;
            }

            if (Mathf.Abs(runtimeMotoSpeed) <= 0.1f)
            {
                runtimeMotoSpeed = 0;
            }

            lwheelb.motorTorque = 0;
            lwheel.motorTorque = 0;
            rwheel.motorTorque = 0;
            rwheelb.motorTorque = 0;
            if (gameRunCtrl.nosRuning == false)
            {
                lwheel.brakeTorque = 2.0f;
                rwheel.brakeTorque = 2.0f;

                lwheelb.brakeTorque = 2.0f;
                rwheelb.brakeTorque = 2.0f;
            }
            else
            {
                lwheel.brakeTorque = 0.0f;
                rwheel.brakeTorque = 0.0f;

                lwheelb.brakeTorque = 0.0f;
                rwheelb.brakeTorque = 0.0f;
            }
        }

        if (gameRunCtrl.ctrlDir == 1)
        {
            backDelay = 0;
            breakOver = false;

            // Forward throttle ramps runtimeMotoSpeed up and clamps it once it passes motoSpeed.
            if (runtimeMotoSpeed > motoSpeed)
            {
                runtimeMotoSpeed = motoSpeed;
            }
            else
            {
                runtimeMotoSpeed += Time.deltaTime * addMotoSpeed;
            }

            // rwheel and rwheelb get the full motoSpeed torque, while lwheel and lwheelb get
            // motoSpeed times wheel4; wheel4 0 drives only one pair, and 1 drives all four.
            rwheelb.motorTorque = motoSpeed;
            rwheel.motorTorque = motoSpeed;
            lwheel.motorTorque = motoSpeed * wheel4;
            lwheelb.motorTorque = motoSpeed * wheel4;
            lwheel.brakeTorque = 0.0f;
            rwheel.brakeTorque = 0.0f;

            lwheelb.brakeTorque = 0.0f;
            rwheelb.brakeTorque = 0.0f;
            if (rwheel.isGrounded || lwheel.isGrounded)
            {
                // Extra downforce along the car's down axis, applied only while lwheel or rwheel
                // is grounded.
                rigidbody.AddForce(-transform.up * downForce);
            }
        }
        // Back input is ignored while NOS runs. In the first phase it brakes at 10 and drains
        // engine speed ten times faster than coasting does, until the car is grounded and lwheel's
        // rpm reads exactly 0.
        if (gameRunCtrl.ctrlDir == -1 && gameRunCtrl.nosRuning == false)
        {
            if (!breakOver)
            {
                if (runtimeMotoSpeed > 0)
                {
                    runtimeMotoSpeed -= 10.0f * Time.deltaTime * addMotoSpeed;
                }
                if (runtimeMotoSpeed < 0)
                {
                    runtimeMotoSpeed += 10.0f * Time.deltaTime * addMotoSpeed;
                }

                if (Mathf.Abs(runtimeMotoSpeed) <= 0.1f)
                {
                    runtimeMotoSpeed = 0;
                }

                lwheelb.motorTorque = 0;
                lwheel.motorTorque = 0;
                rwheel.motorTorque = 0;
                rwheelb.motorTorque = 0;

                lwheel.brakeTorque = 10.0f;
                rwheel.brakeTorque = 10.0f;

                lwheelb.brakeTorque = 10.0f;
                rwheelb.brakeTorque = 10.0f;
                if (gameRunCtrl.carIsGround && lwheel.rpm == 0)
                {
                    breakOver = true;
                }
            }
            else
            {
                // Once in the stopped state and after 0.2 seconds of holding back, applies reverse
                // torque, with the wheel4 factor now on the rwheel pair, and ramps
                // runtimeMotoSpeed down toward -motoSpeed.
                backDelay += Time.deltaTime;
                if (backDelay > 0.2f)
                {
                    if (runtimeMotoSpeed < -motoSpeed)
                    {
                        runtimeMotoSpeed = -motoSpeed;
                    }
                    else
                    {
                        runtimeMotoSpeed -= Time.deltaTime * addMotoSpeed;
                    }

                    rwheel.motorTorque = -motoSpeed * wheel4;
                    rwheelb.motorTorque = -motoSpeed * wheel4;
                    lwheelb.motorTorque = -motoSpeed;
                    lwheel.motorTorque = -motoSpeed;
                    lwheel.brakeTorque = 0.0f;
                    rwheel.brakeTorque = 0.0f;

                    lwheelb.brakeTorque = 0.0f;
                    rwheelb.brakeTorque = 0.0f;
                    if (rwheel.isGrounded || lwheel.isGrounded)
                    {
                        rigidbody.AddForce(-transform.up * downForce);
                    }
                   
                }
            }
        }

        // When neither lwheel nor rwheel is grounded, forward or back input turns the body by
        // ±carTorque about its local Z axis.
        if (!rwheel.isGrounded && !lwheel.isGrounded)
        {
            if (gameRunCtrl.ctrlDir == 1)
            {
                rigidbody.AddRelativeTorque(0, 0, carTorque);
            }
            if (gameRunCtrl.ctrlDir == -1)
            {
                rigidbody.AddRelativeTorque(0, 0, -carTorque);
            }
            gameRunCtrl.carIsGround = false;
        }
        else
        {
            // carIsGround still holds the previous step's state here, so the landing sound plays
            // only on touchdown and only when falling faster than 10 units per second.
            if (gameRunCtrl.carIsGround == false)
            {
                if(rigidbody.velocity.y < -10){
                    AudioController.PlaySoundEffect("hitroad");
                }
            }
            gameRunCtrl.carIsGround = true;
        }
        // The gauge receives the engine fraction and 70 / maxSpeed: maxSpeed 50 gives 1.4, and the
        // NOS cap of 70 gives 1.
        gameRunCtrl.MotoArrowCtrl(Mathf.Abs(runtimeMotoSpeed / motoSpeed), 70.0f / maxSpeed);
    }
}
