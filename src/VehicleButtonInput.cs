/*
 * Turns on-screen button states from DriveControllerScript.instance into steering, throttle, brake
 * and handbrake values on a VehicleController on every physics step. Steering ramps toward full
 * lock over time instead of jumping. In continuous mode one pedal either brakes or reverses,
 * depending on the vehicle's speed. A reset requested by key or by RespawnMessage waits until the
 * next FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

using EVP;

public class VehicleButtonInput : MonoBehaviour, IEventSystemHandler {

    public VehicleController target;
    public bool continuousForwardAndReverse = true;
    public KeyCode resetVehicleKey = KeyCode.Return;

    /// <summary>
    /// Set in Update or by a message and cleared in FixedUpdate, so the reset runs on the physics
    /// step.
    /// </summary>
    bool m_doReset = false;

    /// <summary>
    /// Steering ramp rate per second. At 3.3, a held button reaches full lock in about 0.3 s
    /// (1/3.3).
    /// </summary>
    float posSens = 3.3f;
    float negSens = 3.3f;

    float inputLeftSteer = 0f;
    float inputRightSteer = 0f;

    void OnEnable(){
        if(target == null){
            target = GetComponent<VehicleController>();
        }
    }

    void Update(){
        if(target == null){
            return;
        }
        if(Input.GetKeyDown(resetVehicleKey)){
            m_doReset = true;
        }
    }

    void RespawnMessage()
    {
        m_doReset = true;
    }

    /// <summary>
    /// Freezes the vehicle while paused by making its Rigidbody kinematic.
    /// </summary>
    void PauseMessage(bool pause)
    {
        GetComponent<Rigidbody>().isKinematic = pause;
    }

    void RepairMessage()
    {
        GetComponent<VehicleDamage>().Repair();
    }

    void FixedUpdate(){
        if(target == null){
            return;
        }
        getSteerInput(DriveControllerScript.instance.RightSteer,DriveControllerScript.instance.LeftSteer);

        // Right steering wins when only one button is held; holding both cancels steering to zero.
        float steerInput = (DriveControllerScript.instance.RightSteer)?inputRightSteer:inputLeftSteer;
        if (DriveControllerScript.instance.RightSteer && DriveControllerScript.instance.LeftSteer) {
            steerInput = 0f;
        }
        float throttleInput = (DriveControllerScript.instance.Throttle)?1:0;
        float reverseInput = (DriveControllerScript.instance.Reverse)?1:0;
        float handBreak = (DriveControllerScript.instance.HandBreak)?1:0;

        float targetThrottleInput = 0;
        float targetBrakeInput = 0;

        if (continuousForwardAndReverse) {

            // Handle the throttle for continuous throttle/reverse control.
            float speedThreshold = 0.1f;
            float presetThreshold = 0.1f;
            // Moving forward faster than 0.1: throttle drives and reverse brakes. Otherwise
            // reverse gives negative throttle, and throttle acts as a brake only while rolling
            // backward faster than 0.1.
            if (target.speed > speedThreshold) {
                targetThrottleInput = throttleInput;
                targetBrakeInput = reverseInput;
            } else {
                if (reverseInput > presetThreshold) {
                    targetThrottleInput = -reverseInput;
                    targetBrakeInput = 0;
                } else if (throttleInput > presetThreshold) {
                    // only bypass reverse mode if we are really moving the opposit direction
                    if (target.speed < -speedThreshold) {
                        targetThrottleInput = 0;
                        targetBrakeInput = throttleInput;
                    } else {
                        targetThrottleInput = throttleInput;
                        targetBrakeInput = 0;
                    }

                }
            }

        }else{
            // Without continuous mode, holding either Control key makes reverse drive backward;
            // otherwise reverse acts as a brake.
            bool button = Input.GetKey(KeyCode.LeftControl)||Input.GetKey(KeyCode.RightControl);
            if(!button){
                targetThrottleInput = throttleInput;
                targetBrakeInput = reverseInput;
            }else{
                targetThrottleInput = -reverseInput;
                targetBrakeInput = 0;
            }
        }

        target.steerInput = steerInput;
        target.throttleInput = targetThrottleInput;
        target.brakeInput = targetBrakeInput;
        target.handbrakeInput = handBreak;

        // Vehicle respawn
        if(m_doReset){
            target.ResetVehicle();
            m_doReset = false;
        }

    }

    /// <summary>
    /// The right value ramps within 0..1 and the left within -1..0, each easing back to 0 when
    /// released. Example: with a 0.02 s step, holding right adds 0.066 per step and reaches 0.5
    /// after about 8 steps.
    /// </summary>
    void getSteerInput(bool positive, bool negative){
        if(positive){
            inputRightSteer += Time.deltaTime*posSens;
        }else{
           inputRightSteer -= Time.deltaTime*posSens;
        }
        inputRightSteer = Mathf.Clamp01(inputRightSteer);

        if(negative){
           inputLeftSteer -= Time.deltaTime*negSens;
        }else{
           inputLeftSteer += Time.deltaTime*negSens;
        }
        inputLeftSteer = Mathf.Clamp(inputLeftSteer, -1f, 0f);
    }

}
