/*
 * Drives an excavator's boom (lBow), forearm and bucket hand on every physics step from
 * ControlFreak2 axes. Each part rotates by the value vector per step while its local X angle stays
 * inside its min/max limits. When the boom reaches a limit, the same boom input moves the forearm
 * instead.
 */
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;



public class CompactExcavatorControl : MonoBehaviour
{

    
    [Header("Basic Excvator Controlls")]
    public Transform lBow;//Big Part
    public Transform arm;//Forearm
    public Transform hand;//HAnd

    
    public float minLBow;
    public float maxLBow;
    public float minArm;
    public float maxArm;
    public float minHand;
    public float maxHand;

    public int StateBody;
    public int StateLBow;
    public int StateArm;
    public int StateHand;

    [Header("Sounds Settings")]
    public AudioClip bodyClip;
    public AudioSource audBody;
    float angle;
   
    [Header("Vector Values")]
    public Vector3 value;

    [Header("Vector Values")]
    public Vector3 bodyvalue;




    void FixedUpdate() 
    {
        // Casting to int truncates toward zero, so only a full reading of 1 or -1 moves anything;
        // for example, 0.7 becomes 0 and does nothing.
        StateLBow = (int)CF2Input.GetAxis("ExcvatorArm");
        StateArm = (int)CF2Input.GetAxis("ExcvatorForeArm");
        StateHand = (int)CF2Input.GetAxis("ExcvatorHand");

        //Move Lbow
        switch (StateLBow)
        {
            case 1:
                    angle = lBow.transform.localEulerAngles.x;
                    // localEulerAngles.x lies between 0 and 360. Values above 180 are mapped to
                    // negative so limits can be negative: for example, 350 becomes -10, which is
                    // still above a minLBow of -20.
                    angle = (angle > 180) ? angle - 360 : angle;
                    if (angle < maxLBow)
                    {
                        // The limit is checked before the step, so the angle can pass it by up to
                        // one step. Any Y or Z in value is applied too, and the speed depends on
                        // the fixed timestep.
                        lBow.localEulerAngles += value;
                    }
                    else
                    {
                        // Once the boom is at maxLBow, further upward input raises the forearm up
                        // to maxArm.
                        angle = arm.transform.localEulerAngles.x;
                        angle = (angle > 180) ? angle - 360 : angle;
                        if (angle < maxArm)
                        {
                            arm.localEulerAngles += value;
                        }
                    }
                    
                    break;
            case -1:
                    angle = lBow.transform.localEulerAngles.x;
                    angle = (angle > 180) ? angle - 360 : angle;
                    if(angle > minLBow)
                    {
                        lBow.localEulerAngles -= value;
                    }
                    else
                    {
                        // Likewise, with the boom at minLBow, downward input lowers the forearm
                        // down to minArm.
                        angle = arm.transform.localEulerAngles.x;
                        angle = (angle > 180) ? angle - 360 : angle;
                        if(angle > minArm)
                        {
                            arm.localEulerAngles -= value;
                        }
                    }
            break;
            }

            // The hand has its own axis and limits and does not pass input on to other parts.
            switch (StateHand)
            {
                case 1:
                    angle = hand.transform.localEulerAngles.x;
                    angle = (angle > 180) ? angle - 360 : angle;
                    if (angle < maxHand)
                    {
                        hand.localEulerAngles += value;
                    }
                        break;

                case -1:
                    angle = hand.transform.localEulerAngles.x;
                    angle = (angle > 180) ? angle - 360 : angle;
                    if(angle > minHand)
                    {
                        hand.localEulerAngles -= value;
                    }
                        break;
            }
    }
}
