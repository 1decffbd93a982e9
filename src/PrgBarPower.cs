using UnityEngine;

/// <summary>
/// The kick's power bar: once begun, the power runs from 0 up to 1 and back down at Speed per
/// second until stopped, shown on the UIProgressBar beside it.
/// </summary>
public class PrgBarPower : MonoBehaviour
{
    public float Speed = 1f;

    private UIProgressBar bar;
    private float power;
    private float direction = 1f;
    private bool running;

    private UIProgressBar Bar
    {
        get
        {
            if (bar == null)
                bar = GetComponent<UIProgressBar>();
            return bar;
        }
    }

    public void Reset()
    {
        running = false;
        power = 0f;
        direction = 1f;
        Bar.Value = power;
    }

    public void Begin()
    {
        running = true;
    }

    public void Stop()
    {
        running = false;
    }

    public float GetPower()
    {
        return power;
    }

    private void Update()
    {
        if (!running)
            return;

        power += direction * Speed * Time.deltaTime;
        // Past an end the bar turns back, e.g. 1.02 becomes 0.98 going down.
        if (power >= 1f)
        {
            power = 2f - power;
            direction = -1f;
        }
        else if (power <= 0f)
        {
            power = -power;
            direction = 1f;
        }
        Bar.Value = power;
    }
}
