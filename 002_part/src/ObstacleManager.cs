using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out one road segment by switching on 5 of its first 9 children, picked at random with no
/// repeats.
/// </summary>
public class ObstacleManager : MonoBehaviour
{
    private int thisNumber;
    private int randNo; //Random yes or no Type3 gen
    private List<int> numbers = new List<int>();
    private int[] randomNumbers = new int[5];

    /// <summary>
    /// Segments at z of 70 or less never get the side zombie spawns.
    /// </summary>
    private float minDistance = 70; //Checking that the gameobject isnt too close type3 gen

    void Start()
    {
        RandomObsSetup();
    }

    public void RandomObsSetup()
    {
        //Set all of the gameobject in the array of Obstacle Manager to false.
        for (int i = 0; i <= 8; i++)
        {
            // Assumes at least 9 children; GetChild throws for a missing index.
            this.gameObject.transform.GetChild(i).transform.gameObject.SetActive(false);
        }
        //Puts all the number of the gameobject in the array list
        numbers.Clear();
        for (int i = 0; i <= 8; i++)
        {
            numbers.Add(i);
        }
        //Randomize the number of the gameobject in the array list
        for (int i = 0; i < randomNumbers.Length; i++)
        {
            // Removing the drawn index means the same child cannot be picked twice in this draw.
            thisNumber = Random.Range(0, numbers.Count);
            randomNumbers[i] = numbers[thisNumber];
            numbers.RemoveAt(thisNumber);
        }
        //set 5 random gameobject in the array to active
        for (int i = 0; i <= 4; i++)
        {
            this.gameObject.transform.GetChild(randomNumbers[i]).transform.gameObject.SetActive(true);
            //Randomly set the ZombieGenType3 in random gameobject in the array if its L or R.
            if (gameObject.transform.GetChild(randomNumbers[i]).transform.gameObject.name == "LGameObject")
            {
                // Range(0, 3) yields 0, 1 or 2, so a side spawn happens about one time in three.
                randNo = Random.Range(0, 3);
                if (transform.position.z > minDistance && randNo == 0)
                {
                    gameObject.transform.GetChild(randomNumbers[i]).transform.gameObject.transform.GetComponent<ZombieType3Generator>().GenAtLeftSide();
                }
            }
            if (gameObject.transform.GetChild(randomNumbers[i]).transform.gameObject.name == "RGameObject")
            {
                randNo = Random.Range(0, 3);
                if (transform.position.z > minDistance && randNo == 0)
                {
                    gameObject.transform.GetChild(randomNumbers[i]).transform.gameObject.transform.GetComponent<ZombieType3Generator>().GenAtRightSide();
                }
            }
        }
    }
}
