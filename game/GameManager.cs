using UnityEngine;

/// <summary>
/// Drives a level's animals one at a time: animals is indexed as SmoothFollow.target, and only the
/// animal at EasyJoystick.animalNum has its controller enabled, so only it takes the stick.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager ins;

    public AnimalsController[] animals;

    void Awake()
    {
        ins = this;
        // The current map's level: levels 1 to 3 start at animal 0 and levels 4 to 6 at animal 7,
        // where SmoothFollow's presets line up.
        EasyJoystick.animalNum = Utilz.ins.CurrLvl >= 4 ? 7 : 0;
        for (int n = 0; n < animals.Length; n++)
        {
            animals[n].enabled = n == EasyJoystick.animalNum;
        }
    }

    public void ChangingAnimal()
    {
        // The last animal keeps the stick.
        if (EasyJoystick.animalNum + 1 < animals.Length)
        {
            animals[EasyJoystick.animalNum].enabled = false;
            EasyJoystick.animalNum++;
            animals[EasyJoystick.animalNum].enabled = true;
        }
    }

    public void ChangingAnimalUnloading()
    {
        ChangingAnimal();
    }
}
