/*
 * Counts elapsed seconds from 0 up to 100 and shows them as two digits, passing the ones and the
 * tens to the first and second child NumberDisplay.
 */
using UnityEngine;

public class DigitalClock : MonoBehaviour
{
    public float timer;
    public int second0;
    public int second1;

    public NumberDisplay secondNum0;
    public NumberDisplay secondNum1;



    void Awake()
    {
        secondNum0 = transform.GetChild(0).GetComponent<NumberDisplay>();
        secondNum1 = transform.GetChild(1).GetComponent<NumberDisplay>();
    }

    void Update()
    {
        if(timer < 100)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer = 0;
        }

        // For a timer of 37.4, second1 is 3 and second0 is 7.
        second1 = (int)(timer / 10);
        second0 = (int)(timer - second1 * 10);

        secondNum0.DisplayNewNum(second0);
        secondNum1.DisplayNewNum(second1);
    }

    public void ResetDigitalClock()
    {
        timer = 0;
        secondNum0.DisplayNewNum(0);
        // The tens digit is blanked and its currentNum is set to 0 without flagging a redraw, so
        // it stays blank until the count reaches 10.
        secondNum1.ClearNumParts();
        secondNum1.currentNum = 0;
    }
}
