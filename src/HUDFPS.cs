using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// After deltatime seconds on the first launch, it sets Global.GRAF1 from the share of intervals
/// above fps thresholds, saves a flag so this runs once, and reloads the level.
/// </summary>
public class HUDFPS : MonoBehaviour
{
    private bool debug = false;

    // Attach this to a UI Text to make a frames/second indicator.
    //
    // It calculates frames/second over each updateInterval,
    // so the display does not keep changing wildly.
    //
    // It is also fairly accurate at very low FPS counts (<10).
    // We do this not by simply counting frames per interval, but
    // by accumulating FPS for each frame. This way we end up with
    // correct overall FPS even if the interval renders something like
    // 5.5 frames.

    public float updateInterval = 0.5F;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private float sumcnt=0;
    private float cnt = 0;
    private int lev=1;
    private int interval=3;
    private bool GroundDisabled=false;
    private bool isgraf0=false;
    private float m20,m30,m40,m50;
    private float deltatime=5;
    private float deltatime0=10;
    private float mm_speed=0;
    private float loadtime;
    private string msg = "";

    void Start()
    {
        if (PlayerPrefs.GetInt("isgraf0") == 1)
        {
            isgraf0 = true;
        }

        timeleft = updateInterval;

        loadtime = Time.time;
    }

    public int CheckFPS () {
        int mm=0;

        // Returns the highest tier whose threshold was beaten in over 80% of intervals; with
        // sumcnt at 0 the ratios are NaN and it returns 0.
        if ((m20/sumcnt)>0.8f) {
            mm=1;
        }

        if ((m30/sumcnt)>0.8f) {
            mm=2;
        }

        if ((m40/sumcnt)>0.8) {
            mm=3;
        }

        if ((m50/sumcnt)>0.8) {
            mm=4;
        }

        return mm;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds the instant fps of each frame; averaging per frame keeps low rates such as 5.5
        // frames per interval accurate.
        accum += Time.timeScale / Time.deltaTime;

        ++frames;
        
        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {          
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            
            timeleft = updateInterval;            

            if (fps < 10) {
                cnt++;               
            }

            if (fps>10) {
                m20++;
            }

            if (fps>20) {
                m30++;
            }

            if (fps>40) {
                m40++;
            }

            if (fps>50) {
                m50++;
            }

            sumcnt++;
            
            if (debug) {
                this.GetComponent<UnityEngine.UI.Text> ().text = msg +"  "+ format + " : " + cnt;
            }


            accum = 0.0f;
            frames = 0;
        }

        // Runs once: isgraf0 is set here and saved to PlayerPrefs, so Start skips it on later
        // launches.
        if (Time.time-loadtime>deltatime && !isgraf0) {
            isgraf0=true;
            float maxy=0;

            if (Global.GRAF1==0) {
                Global.GRAF1=1;
            }

            // The checks are ordered so the highest passing tier wins, e.g. 85% of intervals above
            // 20 fps gives level 3. The m50 count plays no part here, so level 5 is never picked.
            if ((m20/sumcnt)>0.8f) {
                Global.GRAF1=2;
            }
            
            if ((m30/sumcnt)>0.8f) {
                Global.GRAF1=3;
            }

            if ((m40/sumcnt)>0.8f) {
                Global.GRAF1=4;
            }

            PlayerPrefs.SetInt("isgraf0",1);

            if (debug) {
            GameObject.Find("gui04").GetComponent<UnityEngine.UI.Text>().text="cnt: "+sumcnt+" t:"+(Time.time-loadtime)+"  m20:"+(m20/sumcnt)+"   m30:"+(m30/sumcnt);
            }

            // Reset must come before load so the level is rebuilt at the new density.
            FindObjectOfType<levels>().LevelReset();
            FindObjectOfType<levels>().LoadLevel();
        }

        if (cnt>10000) {
            cnt=0;
        }
    }
}
