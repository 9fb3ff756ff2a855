/*
 * Chases one of several targets with a lagging camera. EasyJoystick.animalNum picks the target
 * from the target array and also selects a preset of distance, height and damping. Each LateUpdate
 * the camera lerps toward a point height above and distance behind the target in its local space.
 * It then slerps to look at the target, using the target's up as its own up. animalNum must be a
 * valid index into target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{

  public Transform[] target;
  
  public float distance ;
  public float height ;
  public float damping;
    /// <summary>
    /// Starts at 0 because ints default to zero, which matches no preset, so the first matching
    /// band always applies.
    /// </summary>
    int appliedPreset;

  public bool smoothRotation = true;
  public bool followBehind = true;
  public float rotationDamping = 10.0f;
    public float speed = 0.1f;

    void LateUpdate()
    {

        // appliedPreset holds the preset last applied (1 to 6), so each preset applies once when its
        // band is entered. animalNum 3, 6, 10 and 13 or more keep whatever was last set.
        if (EasyJoystick.animalNum < 1 && appliedPreset != 1)
        {
            distance = 0.8f;
            height = 0.6f;
            damping = 25f;
            rotationDamping = 5;
            appliedPreset = 1;
        }

       else  if (EasyJoystick.animalNum >= 1 && EasyJoystick.animalNum < 3 && appliedPreset != 2)
        {
            // A distance of 0.01 puts the camera almost directly above the target's pivot.
            distance = 0.01f;
            height = 0.51f;
            damping = 150f;
            rotationDamping = 10;
            appliedPreset = 2;
        }

        else if (EasyJoystick.animalNum >= 4 && EasyJoystick.animalNum < 6 && appliedPreset != 3)
        {
            distance = 4.49f;
            height = 4.89f;
            damping = 50f;
            rotationDamping = 5;
            appliedPreset = 3;
        }

        else if (EasyJoystick.animalNum > 6 && EasyJoystick.animalNum < 8 && appliedPreset != 4)
        {
            distance = 0.6f;
            height = 0.34f;
            damping = 25f;
            rotationDamping = 5;
            appliedPreset = 4;
        }

        else if (EasyJoystick.animalNum >= 8 && EasyJoystick.animalNum < 10 && appliedPreset != 5)
        {
            distance = 0.25f;
            height = 0.5f;
            damping = 25f;
            rotationDamping = 5;
            appliedPreset = 5;
        }

        else if (EasyJoystick.animalNum >= 11 && EasyJoystick.animalNum < 13 && appliedPreset != 6)
        {
            distance = 0.45f;
            height = 0.35f;
            damping = 25f;
            rotationDamping = 5;
            appliedPreset = 6;
        }
        // TransformPoint applies the target's rotation and scale, so the offset follows the way
        // the target faces.
        Vector3 wantedPosition = target[EasyJoystick.animalNum].TransformPoint(0, height, -distance);
        // Time.deltaTime × damping is the fraction of the gap closed each frame. At 60 fps with
        // damping 150 that fraction is 2.5, and Lerp clamps it to 1, so the camera snaps to the
        // wanted point.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

        Quaternion rotation = Quaternion.LookRotation(target[EasyJoystick.animalNum].position - transform.position, target[EasyJoystick.animalNum].up);
        // At 60 fps, rotationDamping 5 turns the camera about 8% of the remaining angle each
        // frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
    }
}
