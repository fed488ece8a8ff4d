/*
 * Drives a drill rig's arm and drill head by stepping cached Euler rotations each physics tick
 * while canControll is set. Start copies both parts' local rotations into arm_rot and drill_rot,
 * and FixedUpdate changes only those copies and writes them back, so the transforms' own rotations
 * are never read again. The vertical arm input tilts the arm about x until it reaches a limit and
 * then goes on tilting the drill about x. The horizontal drill input turns the drill about y.
 */
using UnityEngine;

public class Driller : MonoBehaviour
{
	public Transform arm;
    public Transform drill;

    public float arm_min_limit;
    public float arm_max_limit;
    public float drill_min_limit;
    public float drill_max_limit;
    public float movement_speed = 2f;
    public bool canControll = true;

    public string drill_hor;
    public string drill_ver;
    public string arm_ver;


    public int drill_input_hor;
    public int arm_input;

    Vector3 arm_rot;
    Vector3 drill_rot;
    float arm_angle;
    float drill_angle;
	// Use this for initialization
	void Start ()
    {
        // Any rotation that something else sets on these transforms after this point is
        // overwritten on the next move.
        arm_rot = arm.localEulerAngles;
        drill_rot = drill.localEulerAngles;
	}
	void FixedUpdate ()
    {
        if(canControll)
        {
            //arm
            arm_input = (int)ControlFreak2.CF2Input.GetAxis(arm_ver);
            drill_input_hor = (int)ControlFreak2.CF2Input.GetAxis(drill_hor);

            switch (arm_input)
            {
                case -1:
                    arm_angle = arm_rot.x;
                    // The cached value is never wrapped, and anything above 180 compares as
                    // negative, so a cached 350 counts as -10 degrees.
                    arm_angle = (arm_angle > 180) ? arm_angle - 360 : arm_angle;
                    if (arm_angle < arm_max_limit)
                    {
                        arm_rot.x += movement_speed;
                        arm.localEulerAngles = arm_rot;
                    }
                    else
                    {
                        drill_angle = drill_rot.x;
                        drill_angle = (drill_angle > 180) ? drill_angle - 360 : drill_angle;
                        if(drill_angle < drill_max_limit)
                        {
                            drill_rot.x += movement_speed;
                            drill.localEulerAngles = drill_rot;
                        }
                    }
                    break;

                case 1:
                    arm_angle = arm_rot.x;
                    arm_angle = (arm_angle > 180) ? arm_angle - 360 : arm_angle;
                    if (arm_angle > arm_min_limit)
                    {
                        arm_rot.x -= movement_speed;
                        arm.localEulerAngles = arm_rot;
                    }
                    else
                    {
                        drill_angle = drill_rot.x;
                        drill_angle = (drill_angle > 180) ? drill_angle - 360 : drill_angle;
                        if (drill_angle > drill_min_limit)
                        {
                            drill_rot.x -= movement_speed;
                            drill.localEulerAngles = drill_rot;
                        }
                    }
                    break;
            }
            //drill
            switch (drill_input_hor)
            {
                case 1:
                    drill_angle = drill_rot.y;
                    drill_angle = (drill_angle > 180) ? drill_angle - 360 : drill_angle;
                    if (drill_angle < drill_max_limit)
                    {
                        drill_rot.y += movement_speed;
                        drill.localEulerAngles = drill_rot;
                    }
                    break;

                case -1:
                    drill_angle = drill_rot.y;
                    drill_angle = (drill_angle > 180) ? drill_angle - 360 : drill_angle;
                    if (drill_angle > drill_min_limit)
                    {
                        drill_rot.y -= movement_speed;
                        drill.localEulerAngles = drill_rot;
                    }
                    break;
            }

        }

       
	}
}
