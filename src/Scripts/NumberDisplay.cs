/*
 * Drives one seven-part digit: the first seven children are the parts, and the stored number
 * decides which of them are switched on. The number changes when another script calls
 * DisplayNewNum or when the left mouse button is clicked, which raises it by one. Either way a
 * flag is set, and the next Update redraws the parts once and clears the flag. Numbers outside 0
 * to 9 leave the parts as they were.
 */
using UnityEngine;

public class NumberDisplay : MonoBehaviour
{
    /// <summary>
    /// Index order follows child order, so reordering the children changes which part each pattern
    /// lights.
    /// </summary>
    public GameObject[] numParts = new GameObject[7];
    public int currentNum;
    /// <summary>
    /// Set when currentNum changes and cleared after one redraw, so the parts are not rewritten
    /// every frame.
    /// </summary>
    public bool updateThisFrame;

    private void Awake()
    {
        // Needs at least seven children, because GetChild throws for an index it does not have.
        for (int i = 0; i < 7; i++)
        {
            numParts[i] = transform.GetChild(i).gameObject;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            currentNum++;
            updateThisFrame = true;
        }

        //Call the wonderful function
        if(updateThisFrame)
        {
            // Every pattern method sets all seven parts, so nothing from the previous digit stays
            // lit.
            switch (currentNum)
            {
                case 0:
                    DisplayNum0();
                    break;

                case 1:
                    DisplayNum1();
                    break;

                case 2:
                    DisplayNum2();
                    break;

                case 3:
                    DisplayNum3();
                    break;

                case 4:
                    DisplayNum4();
                    break;

                case 5:
                    DisplayNum5();
                    break;

                case 6:
                    DisplayNum6();
                    break;

                case 7:
                    DisplayNum7();
                    break;

                case 8:
                    DisplayNum8();
                    break;

                case 9:
                    DisplayNum9();
                    break;

                // Values outside 0 to 9 keep the parts that are already showing.
                default:
                    break;
            }
            updateThisFrame = false;
        }
    }

    public void DisplayNewNum(int num)
    {
        // Passing the same value causes no redraw. A caller that set currentNum directly must pass
        // a different number to force one.
        if(currentNum != num)
        {
            currentNum = num;
            updateThisFrame = true;
        }
    }

    public void ClearNumParts()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(false);
        }
    }

    /// <summary>
    /// Each pattern either lights all seven parts and switches some off, or clears all of them and
    /// switches some on. Here 0 lights every part except index 3.
    /// </summary>
    void DisplayNum0()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(true);
        }
        numParts[3].SetActive(false);
    }

    void DisplayNum1()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(false);
        }
        numParts[2].SetActive(true);
        numParts[5].SetActive(true);
    }

    void DisplayNum2()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(true);
        }
        numParts[1].SetActive(false);
        numParts[5].SetActive(false);
    }

    void DisplayNum3()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(true);
        }
        numParts[1].SetActive(false);
        numParts[4].SetActive(false);
    }

    void DisplayNum4()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(true);
        }
        numParts[0].SetActive(false);
        numParts[4].SetActive(false);
        numParts[6].SetActive(false);
    }

    void DisplayNum5()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(true);
        }
        numParts[2].SetActive(false);
        numParts[4].SetActive(false);
    }

    void DisplayNum6()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(true);
        }
        numParts[2].SetActive(false);
    }

    void DisplayNum7()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(false);
        }
        numParts[0].SetActive(true);
        numParts[2].SetActive(true);
        numParts[5].SetActive(true);
    }

    /// <summary>
    /// 8 is the only pattern with all seven parts on.
    /// </summary>
    void DisplayNum8()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(true);
        }
    }

    void DisplayNum9()
    {
        for (int i = 0; i < 7; i++)
        {
            numParts[i].SetActive(true);
        }
        numParts[4].SetActive(false);
    }


}
