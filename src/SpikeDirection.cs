using UnityEngine;

public class SpikeDirection : MonoBehaviour {

    // Use this for initialization
    public float absVal;
    public float spikeLessSpeed;
    public float spikeGreaterSpeed;
    public float spikeSpeed;
    public static SpikeDirection instance;
    float push;
    float pull;
	void Start () {// setting theb assests according to t he screen on start thye start up screen
		// setting the particular screen from the start point
		if (instance == null)
		{
			instance = this;
		}

		absVal = Mathf.Abs(this.transform.position.x);
        // Each screen gives a symmetric speed range, and the spike starts at its negative end,
        // e.g. screen 0 gives -13.2 to 13.2.
        if (UnityEngine.UI.Extensions.HorizontalScrollSnap.instance._currentScreen == 0)
        {
            
            spikeSpeed = -13.2f;
            spikeLessSpeed = -13.2f;
            spikeGreaterSpeed = 13.2f;
        }
        else if (UnityEngine.UI.Extensions.HorizontalScrollSnap.instance._currentScreen == 1)
        {
            
            spikeSpeed = -17.2f;
            spikeLessSpeed = -17.2f;
            spikeGreaterSpeed = 17.2f;
        }
        else if (UnityEngine.UI.Extensions.HorizontalScrollSnap.instance._currentScreen == 2)
        {
            
            spikeSpeed = -20.2f;
            spikeLessSpeed = -20.2f;
            spikeGreaterSpeed = 20.2f;
        }
        else
        {
           
            spikeSpeed = -23.2f;
            spikeLessSpeed = -23.2f;
            spikeGreaterSpeed = 23.2f;
        }
    }
	
	// Update is called once per frame
	void Update () {
            // spikedirectionstatus is set by scroll when the throttle is released or the brake
            // pressed; then push grows and pull resets, otherwise the reverse.
            if (scroll.instance.spikedirectionstatus)
            {
                pull = 0;
               
                    if (scroll.instance.Scrollingspeed<=0)
                    {
                        // When scrolling has stopped, speed jumps to 13.2, and the clamp below
                        // keeps it within the range.
                        spikeSpeed = 13.2f;
                    }
                    else
                    {
                        if (scroll.instance.brackIdentityVal == 0)
                        {
                            // scrollspeedStorage is the speed at release, so the gap grows as the
                            // car slows, e.g. 1.0 stored, 0.8 now, dt 0.02 adds 0.008 to push;
                            // braking uses 15 instead of 2.
                            push += 2 * Time.deltaTime * (scroll.instance.scrollspeedStorage - scroll.instance.Scrollingspeed);
                        }
                        else
                        {
                            push += 15 * Time.deltaTime * (scroll.instance.scrollspeedStorage - scroll.instance.Scrollingspeed);
                        }
                    }
                    // push accumulates, so spikeSpeed rises faster each frame while the condition
                    // lasts.
                    spikeSpeed += push;
            }
            else
            {
                push = 0;
                // pull also accumulates, so the downward change speeds up over time.
                pull += .05f * Time.deltaTime;
                spikeSpeed -= pull;
            }

        if (ProgressBar.instance.isPowerBooster)
        {
            spikeSpeed = -32.2f;
        }
        else
        {
            // During a power boost the fixed -32.2 bypasses the clamp.
            spikeSpeed = Mathf.Clamp(spikeSpeed, spikeLessSpeed, spikeGreaterSpeed);
        }
            transform.Translate(new Vector2(0, spikeSpeed* Time.deltaTime));


    }
}
