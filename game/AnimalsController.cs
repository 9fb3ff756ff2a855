/*
 * Drives an animal's trot animation from joystick input and reacts to the triggers it enters.
 * Start reads the joystick's speed and, on level 3 or 6 of the current map, detaches the animal
 * from its parent after 0.1 s. Entering a "boogy1" trigger parents the animal to that trigger's
 * parent, then either loads scene 5 as a cleared level or swaps the animal through GameManager
 * after a delay. "boogy2" does the same with the unloading swap. The loading flag links each
 * boogy1 entry to the changeAnimal coroutine that clears it.
 */
using UnityEngine;
using System.Collections;

public class AnimalsController : MonoBehaviour
{

    public GameObject JoyStick;
    GameObject joyCntrl;
    Rigidbody rigidbody;
    Animator anim;
    Vector2 JoyValue, speedCol, spedometr;

    bool canJump;

    public float speed = 1f;
    public float pushPower = 2.0f;

    int jockeyTex;

    bool loading;

    int animalCounter;
    void Start()
    {
        animalCounter = 0;
        joyCntrl = GameObject.Find("JOyStickControl");

        rigidbody = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        speedCol = JoyStick.GetComponent<EasyJoystick>().speed;

        if (Utilz.ins.Map_No == 1)
        {
            if (Utilz.ins.Jun_CurrLvl == 3 || Utilz.ins.Jun_CurrLvl == 6)
            {
                StartCoroutine(leaveParent());
            }
        }
        else if (Utilz.ins.Map_No == 2)
        {
            if (Utilz.ins.Snow_CurrLvl == 3 || Utilz.ins.Snow_CurrLvl == 6)
            {
                StartCoroutine(leaveParent());
            }
        }
        else if (Utilz.ins.Map_No == 3)
        {
            if (Utilz.ins.Desert_CurrLvl == 3 || Utilz.ins.Desert_CurrLvl == 6)
            {
                StartCoroutine(leaveParent());
            }
        }

    }

    /// <summary>
    /// Waits 0.1 s, then clears the parent; Unity keeps the world position, so the animal stays put
    /// but stops following its former parent.
    /// </summary>
    IEnumerator leaveParent()
    {
        yield return new WaitForSeconds(0.1f);
        gameObject.transform.parent = null;
    }

    void FixedUpdate()
    {
        JoyValue = JoyStick.GetComponent<EasyJoystick>().JoystickAxis;

        // The axis length sets the trot value, e.g. axis (0.6, 0.8) gives 1.0, and a centred stick
        // gives 0.
        anim.SetFloat("trot", Mathf.Abs(JoyValue.magnitude));

    }


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "boogy1" && !loading)
        {
            // Only animal numbers 0, 3, 6, 7, 10 and 13 close the door on the trigger parent's
            // Animator; the rest skip it.
            if (EasyJoystick.animalNum == 0 || EasyJoystick.animalNum == 6 || EasyJoystick.animalNum == 3 || EasyJoystick.animalNum == 7|| EasyJoystick.animalNum == 10 || EasyJoystick.animalNum == 13)
            {
                col.gameObject.transform.parent.gameObject.GetComponent<Animator>().SetBool("closeDoor", true);
            }
            col.gameObject.SetActive(false);

            // Makes the animal a child of the trigger's parent, so it moves with that object from
            // now on.
            gameObject.transform.parent = col.gameObject.transform.parent.gameObject.transform;

            // Each level test reads the counter of the current map (Map_No), as Start does.
            if ((EasyJoystick.animalNum == 6 && Utilz.ins.CurrLvl == 1)
                || (EasyJoystick.animalNum == 13 && Utilz.ins.CurrLvl == 4))
            {
                Utilz.ins.isCurrLevelCleared = true;
                Application.LoadLevel(5);
            }
            else
                StartCoroutine(changeAnimal());

            // Set after either branch. changeAnimal clears it 0.29 s later, so further boogy1
            // entries in that window are ignored. After a level load it is never cleared.
            loading = true;
        }
        // No loading guard here, so every boogy2 entry hides the trigger and acts.
        if (col.gameObject.tag == "boogy2")
        {
            col.gameObject.SetActive(false);

            if (EasyJoystick.animalNum == 6 || EasyJoystick.animalNum == 13)
            {
                Utilz.ins.isCurrLevelCleared = true;
                Application.LoadLevel(5);
            }
            else
                StartCoroutine(changeAnimalUnloading());
        }
    }

    IEnumerator changeAnimalUnloading()
    {
        yield return new WaitForSeconds(0.19f);
        anim.SetFloat("trot", 0);
        GameManager.ins.ChangingAnimalUnloading();
    }

    IEnumerator changeAnimal()
    {
        // Trot is reset to 0 after the delay, before GameManager swaps the animal, and loading is
        // cleared last.
        yield return new WaitForSeconds(0.29f);
        anim.SetFloat("trot", 0);
        GameManager.ins.ChangingAnimal();
        loading = false;

    }
}
