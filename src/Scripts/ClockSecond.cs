/*
 * Spins this object clockwise like a second hand, with a speed multiplier that callers can raise
 * to a cap of 15 and reset.
 */
using UnityEngine;

public class ClockSecond : MonoBehaviour
{
    public int secondSpeed;

    void Start()
    {
        secondSpeed = 1;
    }

    void Update()
    {
        // At multiplier 1 this turns 6 degrees per second, one full turn every 60 seconds.
        transform.Rotate(0,0, -Time.deltaTime * 6 * secondSpeed);
    }

    public bool IncreaseSecondSpeed()
    {
        if(secondSpeed < 15)
        {
            secondSpeed++;
            return true;
        }
        return false;
    }

    public void ResetSecondSpeed()
    {
        secondSpeed = 1;
    }

    public void ResetClock()
    {
        transform.rotation = Quaternion.identity;
    }
}
