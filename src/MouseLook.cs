/*
 * Runs an ice-fishing session from the player's camera object: drilling or stepping up to a hole,
 * baiting, lowering and raising the line, jigging the rod, detecting a bite, striking and landing
 * the fish. Button handlers and Update input (touch, accelerometer, mouse and the Z key) feed
 * HookDown, HookUp and RodUpCounter, which change curdeep, RodUp, maxmousey and the hook state.
 * Update compares that state with the timers InitNibbleCond sets (wait T, depth window, required
 * stroke count) to call FishIsNibble, HookSetup and, after a full reel-in, CatchAndGot.
 * InitLevelCond sets per-lake tuning that each strike then adjusts, and CalcGrow lengthens waits
 * near holes that already gave fish. Start must run first, since it caches the scene components
 * and sets the depth range the other methods use.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    /// <summary>
    /// Inspector references. ersh, chebak, okun, shuka, karas and sudak are the fish templates
    /// shown and copied on a catch. The hook* objects are the bait models that ShowHook switches
    /// on. The btn_* and fish_pan objects are the on-screen controls that Update shows or hides.
    /// deepball2 is positioned from curdeep after every depth change.
    /// </summary>
    public GameObject ersh, chebak, okun, shuka, karas, sudak, empty_hook, hookfish, hookkukur, hookmormish, hookmotil, hookkukur2, hooks, btn_hfish, btn_hkukur, btn_hmor, btn_hmot,fish_pan,btn_hook,btn_reel_up,btn_reel_down,deepball2;
    private Player pl;
    private btn_main btn_m;
    private FPSInputControllerMobile fps_i;
    private UI_shooter ui;
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
   /// <summary>
   /// isWalking is true while the player roams and turns false once the player is at a hole, which
   /// unlocks the bait menu, reeling and rod input. isNibble marks a bite that is waiting for a
   /// strike.
   /// </summary>
   public bool isNibble,isWalking=true;
   /// <summary>
   /// Jig strokes counted by RodUpCounter since the last reset; a bite needs this count to exceed
   /// RodUpNeed.
   /// </summary>
   public float RodUp;
   public int RodUpNeed;
   /// <summary>
   /// maxmousey is the largest rod travel from NibbleRodPos inside the strike window, and
   /// MouseYNeed is the travel a strike must beat. CatchGotNeedTime is stamped at the first reel
   /// step after a strike, and CatchGotNeed is the longest allowed gap between the strike and that
   /// step.
   /// </summary>
   public float maxmousey,MouseYNeed,CatchTime1=1,CatchGotNeedTime,CatchGotNeed;
   /// <summary>
   /// Bait code: 0 is an empty hook, 1 uses hookmormish and MormishCnt, 2 uses hookmotil and
   /// MotilCnt, 3 uses hookfish and MalekCnt, 4 uses hookkukur and OparishCnt. ShowHook and
   /// InitNibbleCond both depend on these values.
   /// </summary>
   public int hook;
   /// <summary>
   /// Species rolled for the current bait: 1 ersh, 2 chebak, 3 karas, 4 okun, 5 shuka, 6 sudak,
   /// matching the branches of ShowCaughtFish; 0 blocks any bite.
   /// </summary>
   public int FishType;
    /// <summary>
    /// Strike window in seconds after a bite: a strike counts only once CatchTime0 has passed and
    /// before CatchTime1 is reached. T is the wait before a bite can happen, and InitNibbleCond
    /// rerolls it.
    /// </summary>
    public float CatchTime0 = 0.2f, T = 5;
    public bool isHookShow;
    float hooky = 1.83f;
    /// <summary>
    /// curdeep is the line depth and also the viewport y of the deepball marker; a value at or
    /// above deepmax means the line is out of the water. A bite needs curdeep to lie strictly
    /// between deep1 and deep2.
    /// </summary>
    public float curdeep, deep1, deep2;
    /// <summary>
    /// Start sets deepmin to -0.1 and deepmax to 0.36, so one reel step, a tenth of the span, is
    /// 0.046.
    /// </summary>
    float deepmin, deepmax, deepx;
    /// <summary>
    /// Parallel arrays of holes that have catches: x, z and fish count per slot. CalcGrow treats a
    /// slot whose x or z is 0 as empty.
    /// </summary>
    float[] lunkaposx = new float[10000];
    float[] lunkaposz = new float[10000];
    float[] countfish = new float[10000];
    /// <summary>
    /// gr is the factor from CalcGrow that multiplies T, so waits get longer near holes that
    /// already gave fish. NibbleTime is the reference time for bite waits and the strike window.
    /// CatchTime is when the last strike registered.
    /// </summary>
    public float gr, WalkTime, NibbleTime, CatchTime;
    private float LastWalkTime;
    public bool isRodShow=true;
    /// <summary>
    /// radius is the distance within which other holes' catches raise gr. InitLevelCond sets it per
    /// lake, and WalkDeath overwrites it with the fisher's distance to lunka_s. speed scales touch
    /// drag and speedacs scales tilt when either moves the rod.
    /// </summary>
    float radius=100, speed = 0.03f,speedacs =3f;
    float deathradius,deathwalktime,stillwalk;

    /// <summary>
    /// RodUpCounter state: lastrodpos is the rod height from the previous call, and rodvneed is the
    /// height the rod must cross to count the next stroke, with 0 meaning not yet set.
    /// </summary>
    private float lastrodpos, rodvneed,lastacceler;
    int LevelCatch = 19;
    int[] CatchMatch = new int[6];
    int currrod = 1;
    /// <summary>
    /// dacc is this frame's accelerometer y change, which Update clamps to ±0.2. NibbleRodPos is
    /// the rod height when the bite began, the zero point for maxmousey.
    /// </summary>
    private float dacc, dacctime, NibbleRodPos;
    /// <summary>
    /// Each depth reminder adds 2 to DeepMsg, which spaces the reminders at 20, 40, 60 s and so on.
    /// </summary>
    private int DeepMsg=1;
    private int bobberTicks;
    float AnimIsPlay,IcoBurSwitchTime,IcoKatushAnim;
    int Catch;
    /// <summary>
    /// NeedToUpRod asks Update to show the hook again once the catch animation ends. HookSet stays
    /// true from a successful strike until the fish is landed or lost. buranimate marks a drill
    /// animation that has started.
    /// </summary>
    bool NeedToUpRod,HookSet,buranimate,isDead,isWeakStrike,slowfall;
    /// <summary>
    /// Help texts shown through ui.ShowMsg. Changelanguage replaces all of them with English except
    /// missedStrikeMsg.
    /// </summary>
    string caughtMsg = "Молодец! Ты поймал эту рыбу!";
    string empHook = "Похоже, рыба съела наживку? Смотай катушку.";
    string Nibble = "Вроде, клюет... Не пора ли подсечь??";
    string hookedMsg = "Ты её зацепил!!! Быстрее, сматывай катушку!";
    string baitInPlaceMsg = "Наживка на месте. Можешь размотать катушку.";
    string baitEatenMsg = "Рыба съела наживку. Насади новую.";
    string baitedMsg = "Наживка насажена. Можешь размотать катушку.";
    string slowStrikeMsg = "Эээх....Долго подсекаешь!";
    string weakStrikeMsg = "Слабо подсекашь!";
    string gotAwayMsg = "Сорвалась... Надо было быстрее сматывать катушку..";
    string swallowMsg = "Некоторой рыбе нужно время, чтобы заглотить наживку";
    string missedStrikeMsg = "Эээх....Не смог подсечь!";
    string drillHoleMsg = "Выбери место и пробури лунку.";
    string chgdeep = "Попробуй изменить глубину снасти.";
    /// <summary>
    /// HelpHookSet stamps a missed strike so that a help message follows 2 s later. CloseMessage
    /// stamps the last message so that Update hides ui.wnd0 afterwards.
    /// </summary>
    float HelpHookSet, CloseMessage;
    public AudioSource vsplesk2,SoundRodUp,SoundRodDown, snow_steps,wrong,check;
    int RodIsFall;
    UnityEngine.Object Fish;
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 0.0000001F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -0.00001F;
    public float maximumY = 0.00001F;
    float rotationY = 0F;
    /// <summary>
    /// rod is the Udochka object that jigging input moves, and fisher is the Main Camera object
    /// that CalcGrow measures from. Only Start's playing branch assigns them.
    /// </summary>
    GameObject rod, fisher;
    Quaternion rotation;
    Vector2 touchDeltaPosition;
    /// <summary>
    /// NibbleMsg adds 2 per empty-hook reminder and goes back to 0 on baiting.
    /// </summary>
    int bobberAnim,NibbleMsg;
    /// <summary>
    /// Caches scene components and, only when the fish button is active, starts a session. The
    /// player walks, the hook is empty, the lunka object is shifted 1000 units along x and 2 down,
    /// and the line sits above the water. InitLevelCond must run before InitNibbleCond, because
    /// InitNibbleCond reads the gr and deep range set before it.
    /// </summary>
    public void Start()
    {
        pl = FindObjectOfType<Player>();
        btn_m = FindObjectOfType<btn_main>();
        fps_i = FindObjectOfType<FPSInputControllerMobile>();
        ui = FindObjectOfType<UI_shooter>();
        if (Global.LANGUAGE == 2) Changelanguage();


        if (gameObject.GetComponent<Player>().btn_fish.activeSelf)
        {
            Global.isPlaying = true;
            if (Global.NeedHelp == 0) Global.NeedHelp = 1;
            rod = GameObject.Find("Udochka");
            fisher = GameObject.Find("Main Camera");
            isRodShow = false;
            IcoWalk();
            isWalking = true;
            WalkTime = 0;
            hook = 0;
            if (Global.Lake == 0) Global.Lake = 1;
            GameObject.Find("lunka").transform.position -= new Vector3(1000, 2, 0);

            if (Global.NeedHelp == 1 && Global.MONEY<2) { ui.ShowMsg(drillHoleMsg); CloseMessage = Time.time; }
            deepmin = -0.1f;
            deepmax = 0.36f;
            // Starts 0.03 above deepmax, so the first HookDown takes its out-of-water branch and
            // casts the rod.
            curdeep = deepmax + 0.03f;
            GameObject.Find("deepball").GetComponent<GUITexture>().transform.position = new Vector3(GameObject.Find("deepball").GetComponent<GUITexture>().transform.position.x, curdeep, 1f);
            // Pins deepball2 to a band from curdeep+0.17 to curdeep+0.232 of its parent's height,
            // with zero offsets so it fills exactly that band. HookDown and HookUp repeat this
            // after each depth change.
            deepball2.GetComponent<RectTransform>().anchorMin = new Vector2(deepball2.GetComponent<RectTransform>().anchorMin.x, curdeep+0.17f);
            deepball2.GetComponent<RectTransform>().anchorMax = new Vector2(deepball2.GetComponent<RectTransform>().anchorMax.x, curdeep + 0.17f + 0.062f);
            deepball2.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0f);
            deepball2.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
            deepball2.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);
            InitLevelCond();
            InitNibbleCond();
            lastacceler = Input.acceleration.y;
        }
    }
    /// <summary>
    /// Drill button and Z key, accepted only while walking with the rod away and no fish animation
    /// playing. Either drills at the spot ahead or steps up to an existing hole within reach.
    /// </summary>
    public void btnMapBur()
    {
        if (Global.isPlaying && !isDead && !isAnimPlaying()&& !isRodShow && isWalking)
        {
            // Projects a point 2.8 units ahead along the camera's yaw. 0.0175 converts degrees to
            // radians, and sin gives x and cos gives z because yaw 0 faces +z in Unity.
            float angle, dist = 2.8f;
            angle = 0.0175f * GameObject.Find("Main Camera").transform.eulerAngles.y;
            float xcam = Mathf.Sin(angle) * dist + GameObject.Find("Main Camera").transform.position.x, zcam = Mathf.Cos(angle) * dist + GameObject.Find("Main Camera").transform.position.z;
            GameObject[] luns;
            bool haveluns = false;
            float currx, currz;
            float xlun=0, zlun=0;
            float currdist;
            // Keeps the nearest tagged hole closer than 2 units to that point. If none is found,
            // haveluns stays false and a new hole is drilled instead.
            float mindist = 2f;
            luns = GameObject.FindGameObjectsWithTag("lunka");
            foreach (GameObject luna in luns)
            {
                currx = luna.transform.position.x; currz = luna.transform.position.z;
                currdist = Mathf.Sqrt((currx - xcam) * (currx - xcam) + (currz - zcam) * (currz - zcam)); 
                if (currdist<2f&&currdist<mindist)
                {
                    haveluns = true;
                    xlun = currx; zlun = currz;
                    mindist = currdist;
                }
            }
            if (!haveluns) {
                if (!GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying)
                {
                    RaycastHit hit;
                    // Casts from 300 units up straight down, hitting only layer 17, to find the
                    // ground height under this object.
                    int layerMask = 1 << 17;
                    if (Physics.Raycast(new Ray(new Vector3(transform.position.x, 300f, transform.position.z), Vector3.down), out hit, 1000, layerMask))
                    {
                        // Levels FPSmain's pitch, then sets this object's pitch to 11 degrees and
                        // its height to 5.7 above the ground before the drill animation plays.
                        GameObject.Find("FPSmain").transform.eulerAngles=new Vector3(0, GameObject.Find("FPSmain").transform.eulerAngles.y, GameObject.Find("FPSmain").transform.eulerAngles.z);
                        transform.localEulerAngles = new Vector3(11f, 0, 0);
                        transform.position = new Vector3(transform.position.x, hit.point.y + 5.7f, transform.position.z);
                    }
                    // Update clears buranimate and switches to fishing mode on the first frame in
                    // which no fish animation is running.
                    buranimate = true;
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("New Animation");
                }
            }
            else
            {   float camx = GameObject.Find("Main Camera").transform.position.x, camz = GameObject.Find("Main Camera").transform.position.z;
                currdist = Mathf.Sqrt((xlun - camx) * (xlun - camx) + (zlun - camz) * (zlun - camz));
                // Moves the camera along its line to the hole so that it ends 2.8 units away.
                // Camera at (0,0) and hole at (5,0) give currdist 5 and camx1 = 0 + (5-2.8)*5/5 =
                // 2.2.
                float camx1= camx + (currdist - dist ) * (xlun - camx) / currdist, camz1 = camz + (currdist - dist ) * (zlun - camz) / currdist;
                GameObject.Find("FPSmain").transform.eulerAngles = new Vector3(0, GameObject.Find("FPSmain").transform.eulerAngles.y, GameObject.Find("FPSmain").transform.eulerAngles.z);

                RaycastHit hit;
                int layerMask = 1 << 17;
                if (Physics.Raycast(new Ray(new Vector3(transform.position.x, 300f, transform.position.z), Vector3.down), out hit, 1000, layerMask))
                {
                    GameObject.Find("Main Camera").transform.position = new Vector3(camx1, hit.point.y+1.9f, camz1);
                    // Faces the hole at eye height, then tilts down 11.47 degrees to look into it.
                    GameObject.Find("Main Camera").transform.LookAt(new Vector3(xlun, GameObject.Find("Main Camera").transform.position.y, zlun), Vector3.zero);

                    GameObject.Find("Main Camera").transform.localEulerAngles += new Vector3(11.47f, 0, 0);
                    ShowHook(); isHookShow = true; isWalking = false;
                }
            }
            // Recomputes gr for the new spot without counting a catch, so the next InitNibbleCond
            // uses this area's history.
            CalcGrow(0);

        }
    }
    /// <summary>
    /// Opens the picker icon for currrod, but only if none of rod1 to rod4 is already shown;
    /// CloseMenu hides them again.
    /// </summary>
    public void btnBox()
    {
        if (Global.isPlaying && !isDead && !isWalking && !isAnimPlaying())
        {
            if (!(GameObject.Find("rod1").GetComponent<GUITexture>().enabled == true || GameObject.Find("rod2").GetComponent<GUITexture>().enabled == true || GameObject.Find("rod3").GetComponent<GUITexture>().enabled == true || GameObject.Find("rod4").GetComponent<GUITexture>().enabled == true))
            {
                if (currrod == 1) { GameObject.Find("rod1").GetComponent<GUITexture>().enabled = true; }
                if (currrod == 2) { GameObject.Find("rod2").GetComponent<GUITexture>().enabled = true; }
                if (currrod == 3) { GameObject.Find("rod3").GetComponent<GUITexture>().enabled = true; }
                if (currrod == 4) { GameObject.Find("rod4").GetComponent<GUITexture>().enabled = true; }
            }

        }
    }
    /// <summary>
    /// Toggles the bait menu at a hole with the rod out. On opening, it writes each stock count and
    /// enables a bait button only when that stock is at least 1.
    /// </summary>
    public void btnHook()
    {
        if (Global.isPlaying && !isWalking && !isRodShow && !isAnimPlaying())
        {
            hooks.SetActive(!hooks.activeSelf);
            if (hooks.activeSelf)
            {
                GameObject.Find("fishcnt").GetComponent<Text>().text = Global.MalekCnt + "";

                GameObject.Find("fishcnt (1)").GetComponent<Text>().text = Global.MormishCnt + "";

                GameObject.Find("fishcnt (2)").GetComponent<Text>().text = Global.MotilCnt + "";

                GameObject.Find("fishcnt (3)").GetComponent<Text>().text = Global.OparishCnt + "";
                btn_hfish.GetComponent<Button>().interactable = Global.MalekCnt >= 1;
                btn_hmor.GetComponent<Button>().interactable = Global.MormishCnt >= 1;
                btn_hmot.GetComponent<Button>().interactable = Global.MotilCnt >= 1;
                btn_hkukur.GetComponent<Button>().interactable = Global.OparishCnt >= 1;
            }
        }
    }
    /// <summary>
    /// Every bait handler follows the same order: close the menu, hide all hook models, set hook,
    /// reroll the bite conditions for the new bait, show the new model, and take one unit from
    /// stock. This one sets hook 3 from MalekCnt.
    /// </summary>
    public void btnHookF()
    {
        if (Global.isPlaying && !isWalking && !isRodShow && !isAnimPlaying())
        {
            hooks.SetActive(false);
            HideHook(); hook = 3;
            InitNibbleCond();
            ShowHook();
            Global.MalekCnt--;
            NibbleMsg = 0;
            // The baited hint appears only with help on and while isHookShow is false.
            if (Global.NeedHelp == 1 && !isHookShow && Catch < 5) { ui.ShowMsg(baitedMsg); CloseMessage = Time.time; }
        }
    }
    /// <summary>
    /// Sets hook 1 from MormishCnt, which InitNibbleCond turns into okun or ersh.
    /// </summary>
    public void btnHookMor()
    {
        if (Global.isPlaying && !isWalking && !isRodShow && !isAnimPlaying())
        {
            hooks.SetActive(false);
            HideHook(); hook = 1;
            InitNibbleCond();
            ShowHook();
            Global.MormishCnt--;
            NibbleMsg = 0;
            if (Global.NeedHelp == 1 && !isHookShow && Catch < 5) { ui.ShowMsg(baitedMsg); CloseMessage = Time.time; }
        }
    }
    /// <summary>
    /// Sets hook 2 from MotilCnt, which gives chebak.
    /// </summary>
    public void btnHookMot()
    {
        if (Global.isPlaying && !isWalking && !isRodShow && !isAnimPlaying())
        {
            hooks.SetActive(false);
            HideHook(); hook = 2;
            InitNibbleCond();
            ShowHook();
            Global.MotilCnt--;
            NibbleMsg = 0;
            if (Global.NeedHelp == 1 && !isHookShow && Catch < 5) { ui.ShowMsg(baitedMsg); CloseMessage = Time.time; }
        }
    }
    /// <summary>
    /// Sets hook 4 from OparishCnt, which gives ersh.
    /// </summary>
    public void btnHookKukur()
    {
        if (Global.isPlaying && !isWalking && !isRodShow && !isAnimPlaying())
        {
            hooks.SetActive(false);
            HideHook(); hook = 4;
            InitNibbleCond();
            ShowHook();
            Global.OparishCnt--;
            NibbleMsg = 0;
            if (Global.NeedHelp == 1 && !isHookShow && Catch<5) { ui.ShowMsg(baitedMsg); CloseMessage = Time.time; }
        }
    }
    /// <summary>
    /// The reel buttons run the same steps as a vertical drag on the left strip of the screen.
    /// </summary>
    public void btnReelUp()
    {
        HookUp();

    }
    public void btnReelDown()
    {
        HookDown();

    }
    private void OnGUI()
    {
    }
    /// <summary>
    /// Runs every frame. It shows the control set for the current mode and turns input into rod
    /// motion or reel steps. When the rod is in the water, it also advances the bite, strike and
    /// miss timers.
    /// </summary>
    void Update()
    {
        ShowOptions();
        if (Input.GetKey(KeyCode.Z))
        {
            btnMapBur();
        }
        
        if (Global.isPlaying)
        {
            // Four layouts by mode. Walking with the camera idle shows only the fish button. Rod
            // in the water shows the fishing panel and both reel buttons. At the hole with the rod
            // out, the bait button and reel-down appear. Anything else, such as a running camera
            // animation, hides them all. Every layout except walking also turns off the movement
            // controller.
            if (pl.btn_fish.activeSelf || btn_m.pan_fishing.activeSelf)
            {
                if (isWalking && !GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying)
                {
                    pl.btn_fish.SetActive(true);
                    fish_pan.SetActive(false);
                    btn_hook.SetActive(false);
                    btn_reel_up.SetActive(false);
                    btn_reel_down.SetActive(false);
                    
                }
                else
                if (!isWalking && isRodShow)
                {
                    fish_pan.SetActive(true);
                    pl.btn_fish.SetActive(false);
                    fps_i.enabled = false;
                    btn_hook.SetActive(false);
                    btn_reel_up.SetActive(true);
                    btn_reel_down.SetActive(true);
                }
                else
                if (!isWalking && !isRodShow && !GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying)
                {
                    pl.btn_fish.SetActive(true);
                    fish_pan.SetActive(true);
                    fps_i.enabled = false;
                    btn_hook.SetActive(true);
                    btn_reel_up.SetActive(false);
                    btn_reel_down.SetActive(true);
                }
                else
                {
                    fps_i.enabled = false;
                    pl.btn_fish.SetActive(false);
                    fish_pan.SetActive(false);
                    btn_hook.SetActive(false);
                    btn_reel_up.SetActive(false);
                    btn_reel_down.SetActive(false);
                }
                // isAnimPlaying looks only at the six fish templates, so this switch does not wait
                // for the camera's drill animation; only the layout choice above checks that
                // animation.
                if(buranimate && !isAnimPlaying())
                {
                    buranimate = false; isHookShow = true;
                    isWalking = false;
                }
                if (Input.accelerationEventCount > 0)
                {
                    // Difference in y between the first and last accelerometer samples of this
                    // frame. The next step clamps it: 0.35 becomes 0.2 and -0.5 becomes -0.2.
                    dacc = Input.accelerationEvents[0].acceleration.y - Input.accelerationEvents[Input.accelerationEvents.Length - 1].acceleration.y;
                }
                else
                {
                    dacc = 0;
                }
                if(Mathf.Abs(dacc) > 0.2f)
                {
                    dacc = 0.2f*dacc / Mathf.Abs(dacc);
                }
                // Touches above 79.5% of the screen height are ignored. Below that line, a strip
                // on the left, 131/1474 of the width, reels the line, and the rest of the screen
                // moves the rod.
                if (Input.touchCount > 0 && !GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying && Input.GetTouch(0).position.y < Screen.height * 0.79518074f)
                {
                    touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    if (!isWalking && isRodShow)
                    {
                        if (Input.GetTouch(0).position.x > Screen.width * 131f / 1474f)
                        {
                            // Each pixel of vertical drag moves the rod 0.03 units; RodUpCounter
                            // then clamps the height and counts strokes.
                            rod.transform.position += new Vector3(0, speed * touchDeltaPosition.y, 0);
                            RodUpCounter();

                        }
                    }
                    if (!isWalking)
                    {
                        if (Input.GetTouch(0).position.x < Screen.width * 131f / 1474f && touchDeltaPosition.y != 0)
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Moved)
                            {
                                if (touchDeltaPosition.y < 0)
                                {
                                    HookDown();
                                }
                                if (touchDeltaPosition.y > 0)
                                {
                                    HookUp();
                                }
                            }
                        }
                    }
                    // A downward drag outside the left strip also lowers the line while the hook
                    // is shown, so the same gesture casts.
                    if (!isWalking && isHookShow && touchDeltaPosition.y < 0 && (Input.GetTouch(0).position.x > Screen.width * 131f / 1474f))
                    { if (Input.GetTouch(0).phase == TouchPhase.Moved) { HookDown(); } }
                }
                else if (!isWalking && isRodShow && Mathf.Abs(dacc)>0.02f && !GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying)
                {
                    rod.transform.position += new Vector3(0, speedacs*dacc, 0);
                    RodUpCounter();
                }
                else if (!isWalking && isRodShow && Input.GetAxis("Mouse Y") != 0 && !GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying)
                {
                    rod.transform.position += new Vector3(0, 0.02f * Input.GetAxis("Mouse Y"), 0);
                    RodUpCounter();
                }
                else
                if (isWalking && snow_steps.isPlaying && (Time.time - stillwalk) > 1)
                {
                    snow_steps.Stop();
                }

                

                if (isRodShow)
                {
                    // Uses a fallback window from -0.12 to 0.33 when either bound is 0.
                    if(deep1==0 || deep2 == 0)
                    {
                        deep1 = -0.12f;
                        deep2 = 0.33f;
                    }
                    // A bite needs all of these: the line inside the depth window, bait on the
                    // hook, no bite or strike in progress, at least T seconds since NibbleTime,
                    // more strokes than RodUpNeed, a fish type, and an idle rod animation.
                    if (curdeep > deep1 && curdeep < deep2 && isNibble == false && hook > 0 && !HookSet && Time.time > NibbleTime + T && RodUp > RodUpNeed && FishType > 0 && !GameObject.Find("Udochka").GetComponent<Animation>().isPlaying)
                    {
                        // The bite fires only within 1 s after the wait ends. If the other
                        // conditions first hold later than that, NibbleTime restarts and the full
                        // wait begins again. With NibbleTime 10 and T 7, conditions met at 17.5
                        // give a bite, while conditions met at 18.5 move the next chance to 25.5.
                        if (Time.time > NibbleTime + T + 1)
                        {
                            NibbleTime = Time.time;

                        }
                        else
                        {
                            FishIsNibble();
                        }
                    }
                    // The strike succeeds when the rod travel since the bite beats MouseYNeed
                    // after CatchTime0 and before CatchTime1.
                    if (isNibble && !HookSet && Time.time < NibbleTime + CatchTime1)
                    {
                        if (maxmousey > MouseYNeed && Time.time > NibbleTime + CatchTime0)
                        {
                            HookSetup();
                        }

                    }
                    // A missed strike is handled in one of two ways. A weak pull between 0.1 and
                    // MouseYNeed lowers MouseYNeed halfway toward the pull, so 0.2 and 0.14 give
                    // 0.17. Otherwise the window widens by the factor 1+0.3/Lake, so 0.9 becomes
                    // 1.17 on lake 1.
                    if (isNibble && !HookSet && Time.time > NibbleTime + CatchTime1)
                    {

                        if (maxmousey < MouseYNeed && maxmousey > 0.1f)
                        {
                            MouseYNeed -= (MouseYNeed - maxmousey) / 2f;
                            isWeakStrike = true;
                        }
                        else
                        {
                            CatchTime1 = CatchTime1 * (1 + 0.3f / Global.Lake);
                        }
                        isNibble = false;
                        // Random.Range(0,10) yields 0 to 9, so the bait is lost with a chance of
                        // (7-Lake)/10: 60% on lake 1 down to 30% on lake 4.
                        if (Random.Range(0, 10) < 7 - Global.Lake)
                        {
                            hook = 0;
                        }
                        // Rerolls species and timers and restarts the wait from now. With hook 0,
                        // FishType becomes 0, and no bite can follow until the hook is baited
                        // again.
                        InitNibbleCond();
                        HelpHookSet = Time.time;

                    }
                    // Two seconds after a miss, the help text names the cause: a weak strike if
                    // the pull was flagged weak, otherwise a slow one.
                    if (HelpHookSet > 0 && Global.NeedHelp == 1 && !isHookShow && Time.time > HelpHookSet + 2f)
                    {
                        CloseMessage = Time.time;
                        if (isWeakStrike)
                        {
                            ui.ShowMsg(weakStrikeMsg);
                            isWeakStrike = false;
                        }
                        else ui.ShowMsg(slowStrikeMsg);
                        HelpHookSet = 0;
                    }
                    // The empty-hook reminder comes 10 s after NibbleTime, then after 30 s and 50
                    // s, as NibbleMsg grows by 2 each time.
                    if (Time.time > NibbleTime + 10 * NibbleMsg +10 && hook == 0 && Global.NeedHelp == 1 && !isHookShow)
                    {
                        NibbleMsg += 2;
                        ui.ShowMsg(empHook); CloseMessage = Time.time;

                    }

                    if (curdeep<deep1|| curdeep>deep2)
                    {
                        if (!isHookShow && Global.NeedHelp == 1 && hook != 0)
                        {
                            // The && pairs bind before ||. With no bite timer yet (NibbleTime 0),
                            // the threshold is measured in game time since start; otherwise it is
                            // measured from NibbleTime.
                            if (Time.time> DeepMsg * 10 +10 && NibbleTime==0 || Time.time > NibbleTime + 10 * DeepMsg+10 && NibbleTime > 0)
                            {
                                DeepMsg += 2;
                                ui.ShowMsg(chgdeep); CloseMessage = Time.time;

                            }
                        }
                    }
                                           
                }
            }
        }
        // After a landed fish's animation ends, the hook model returns; it is the empty hook,
        // because CatchAndGot set hook to 0.
        if (NeedToUpRod && !isAnimPlaying())
        {
            ShowHook();
            NeedToUpRod = false;
            if (Global.NeedHelp == 1 && !isHookShow) { ui.ShowMsg(baitEatenMsg); CloseMessage = Time.time; }
        }
        // Hides the message window only while the current time is between 2 and 3 s after the last
        // CloseMessage stamp.
        if (ui.wnd0.activeSelf && CloseMessage + 2 < Time.time && CloseMessage+3>Time.time)
        {
            ui.wnd0.SetActive(false);
        }
    }
    float lastroduptime;
    /// <summary>
    /// Called after every rod move. It records the peak travel during the strike window, clamps the
    /// rod height to -3.9..-3, and counts a stroke each time the rod crosses a threshold 0.2 away
    /// from where it last turned.
    /// </summary>
    void RodUpCounter()
    {
        float dis = 0.2f;
        float minY = -3.9f, maxY = -3f;
        // Peak travel is measured only between CatchTime0 and CatchTime1 after the bite, the same
        // window Update uses for its strike test.
        if (Time.time > NibbleTime + CatchTime0 && isNibble && !HookSet && Time.time < NibbleTime + CatchTime1)
        {
            if (Mathf.Abs(rod.transform.position.y - NibbleRodPos) > maxmousey)
            {
                maxmousey = Mathf.Abs(rod.transform.position.y - NibbleRodPos);
            }
        }
        if (rod.transform.position.y > maxY)
        {
            rod.transform.position = new Vector3(rod.transform.position.x, maxY, rod.transform.position.z);
        }
        if (rod.transform.position.y < minY)
        {
            rod.transform.position = new Vector3(rod.transform.position.x, minY, rod.transform.position.z);
        }
        // The first call puts the threshold 0.2 above the rod. Clamped heights stay below 0, so 0
        // can mark the threshold as unset.
        if (rodvneed == 0)
        {
            rodvneed = rod.transform.position.y + dis;
            if (rodvneed > 0.89f)
            {
                rodvneed = rod.transform.position.y - dis;
            }
            lastrodpos = rod.transform.position.y;
        }
        else
        {
            //и новое и старое положение не попадает на следующую грань
            if (rod.transform.position.y < lastrodpos && rodvneed > lastrodpos)
            {
                // When the rod moves away from the threshold, the threshold is dragged along and
                // trails 0.2 behind the rod. A stroke therefore counts only after the rod reverses
                // by at least 0.2.
                rodvneed = rod.transform.position.y + dis;
            }
            if (rod.transform.position.y > lastrodpos && rodvneed < lastrodpos)
            {
                rodvneed = rod.transform.position.y - dis;
            }

            // Trace: rod at -3.5 with threshold -3.3. Rising to -3.25 crosses it, so RodUp becomes
            // 1 and the threshold drops to -3.5. Falling to -3.55 crosses that, so RodUp becomes 2
            // and the threshold returns to -3.3.
            if ((rod.transform.position.y > rodvneed && lastrodpos < rodvneed) || (rod.transform.position.y < rodvneed && lastrodpos > rodvneed))
            {

                RodUp++;
                if (lastrodpos > rod.transform.position.y)
                {
                    rodvneed += dis;
                }
                else
                {
                    rodvneed -= dis;
                }
            }
            lastrodpos = rod.transform.position.y;
        }
    
}
    /// <summary>
    /// Starts a bite. It stamps the time and rod height that the strike test measures from and
    /// zeroes the stroke count, so the next bite needs fresh jigging. It then plays a float
    /// animation chosen per lake.
    /// </summary>
    void FishIsNibble()
    {
        NibbleRodPos = rod.transform.position.y;
        NibbleTime = Time.time;
        isNibble = true;
        RodUp = 0;
        // Picks the float animation by lake. Int ranges exclude the maximum: lake 1 gives 2..3,
        // lake 2 gives 1..2, lake 3 gives 2..5, lake 4 gives 3..6. Any other lake keeps the
        // previous bobberAnim.
        if (Global.Lake == 1)
        {
            bobberAnim = Random.Range(2, 4);
        }
        if (Global.Lake == 2)
        {
            bobberAnim = Random.Range(1, 3);
        }
        if (Global.Lake == 3)
        {
            bobberAnim = Random.Range(2, 6);
        }
        if (Global.Lake == 4)
        {
            bobberAnim = Random.Range(3, 7);
        }
        if (bobberAnim == 1) { GameObject.Find("Udochka").GetComponent<Animation>().Play("NEWbobber_up"); }
        if (bobberAnim == 2) { GameObject.Find("Udochka").GetComponent<Animation>().Play("NEWbobber_down"); }
        if (bobberAnim == 3) { GameObject.Find("Udochka").GetComponent<Animation>().Play("NEWbobber_2ticks"); }
        if (bobberAnim == 4) { GameObject.Find("Udochka").GetComponent<Animation>().Play("NEWbobber_3ticks"); }
        if (bobberAnim == 5) { GameObject.Find("Udochka").GetComponent<Animation>().Play("NEWbobber_slow"); }
        if (bobberAnim == 6) { GameObject.Find("Udochka").GetComponent<Animation>().Play("NEWbobber_slow2"); }
        if (bobberAnim == 7) { GameObject.Find("Udochka").GetComponent<Animation>().Play("NEWbobber_slow3"); }
        // The bite hint is only for early play: help on, under 200 s of game time, lake 1 or 2,
        // MONEY below 3, and a 4-in-10 roll.
        if (Global.NeedHelp == 1 && !isHookShow && Time.time < 200 && Global.Lake < 3 && Global.MONEY < 3 && Random.Range(0, 10) > 5) { ui.ShowMsg(Nibble); CloseMessage = Time.time; }

    }
    /// <summary>
    /// Registers a strike and tunes difficulty from it. A strike after 1.5×CatchTime0 and before
    /// CatchTime1 pulls CatchTime1 a third of the way toward the strike delay, so 0.9 with a strike
    /// at 0.6 s gives 0.8. On lakes 3 and 4, CatchTime0 grows by 5%. MouseYNeed moves a third of
    /// the way toward the pull, so 0.2 and 0.5 give 0.3.
    /// </summary>
    void HookSetup()
    {
        CatchTime = Time.time;
        HookSet = true;
        if (CatchTime1 > Time.time - NibbleTime && CatchTime0 * 1.5f < Time.time - NibbleTime)
        {
            CatchTime1 -= (CatchTime1 - Time.time + NibbleTime) / 3f;
        }
        if (Global.Lake > 2)
        {
            CatchTime0 = CatchTime0 + 0.05f * CatchTime0;
        }
        if (maxmousey > MouseYNeed)
        {
            MouseYNeed += (maxmousey - MouseYNeed) / 3f;
        }
        if (Global.NeedHelp == 1 && !isHookShow) { ui.ShowMsg(hookedMsg); CloseMessage = Time.time; IcoKatushAnim = Time.time; }

    }
    /// <summary>
    /// Called from HookUp when a hooked fish reaches the top. Landing succeeds when the delay
    /// between the strike (CatchTime) and the first reel step (CatchGotNeedTime) is below
    /// CatchGotNeed.
    /// </summary>
    void CatchAndGot()
    {
        if (CatchGotNeedTime < CatchTime + CatchGotNeed)
        {
            CalcGrow(1);
            if (Global.SFX == 0) vsplesk2.Play();
            ShowCaughtFish();

            // Restarts the bite timer and empties the hook. ShowCaughtFish has already hidden the
            // rod, and Update shows the empty hook once the animation ends.
            NibbleTime = Time.time;
            RodUp = 0;
            hook = 0;
            HookSet = false;
            isNibble = false;
            // A fast landing tightens the limit by the margin divided by (1+Lake): limit 3 and
            // delay 1.5 on lake 1 give 3 - 1.5/2 = 2.25.
            if (CatchGotNeed > CatchGotNeedTime - CatchTime)
            {
                CatchGotNeed -= (CatchGotNeed - CatchGotNeedTime + CatchTime) / (1f + Global.Lake);
            }
        }
        else
        {
            isNibble = false;
            HookSet = false;
            ShowHook();
          
            // After a loss, the limit loosens toward the actual delay by the same divisor, but
            // only when hook is 0.
            if (hook == 0 && CatchGotNeed < CatchGotNeedTime - CatchTime)
            {
                CatchGotNeed += (-CatchGotNeed + CatchGotNeedTime - CatchTime) / (1f + Global.Lake);
            }

            if (Global.NeedHelp == 1 && !isHookShow) { ui.ShowMsg(gotAwayMsg); CloseMessage = Time.time; }

        }

    }
    /// <summary>
    /// Plays the float-down animation when the mouse moves up by more than 0.15, at most once per
    /// second and only while the rod animation is idle.
    /// </summary>
    void bobberDown()
    {
        if (!GameObject.Find("Udochka").GetComponent<Animation>().isPlaying && (Time.time - AnimIsPlay > 1) && Input.GetAxis("Mouse Y") > 0.15f)
        {
            AnimIsPlay = Time.time;
            GameObject.Find("Udochka").GetComponent<Animation>().Play("NEWbobber_down");
        }
    }
    /// <summary>
    /// Closes the message window and turns on the model for the current hook code. It does not turn
    /// the other models off, so callers run HideHook first when switching bait.
    /// </summary>
    public void ShowHook()
    {
        ui.wnd0.SetActive(false);
        if (hook == 0)
        {
            empty_hook.SetActive(true);
        }
        if (hook == 4)
        {
            hookkukur.SetActive(true);
        }
        if (hook == 1)
        {
            hookmormish.SetActive(true);
        }
        if (hook == 2)
        {
            hookmotil.SetActive(true);
        }
        if (hook == 3)
        {
            hookfish.SetActive(true);
        }



    }
    public void HideHook()
    {
        empty_hook.SetActive(false);
        hookkukur.SetActive(false);
        hookmormish.SetActive(false);
        hookmotil.SetActive(false);
        hookfish.SetActive(false);
    }
    /// <summary>
    /// Plays the hide animation and clears isRodShow; it does nothing while the rod is already
    /// hidden.
    /// </summary>
    public void HideRod()
    {
        if (isRodShow)
        {
            GameObject.Find("Udochka").GetComponent<Animation>().Play("hiderod");
            isRodShow = false;
        }
    }
    /// <summary>
    /// Plays the show animation and hides all hook models now that the hook is under water; it does
    /// nothing if the rod is already shown.
    /// </summary>
    void ShowRod()
    {
        if (!isRodShow)
        {
            GameObject.Find("Udochka").GetComponent<Animation>().Play("showrod");
            HideHook();
            isRodShow = true;
        }
    }


    /// <summary>
    /// Displays the caught species. It hides the rod, sets NeedToUpRod, plays the template's
    /// animation and adds a random amount to Global.MEAT. When the template is more than 1 unit
    /// from the camera (|dx|+|dz|), a copy is placed beside it, 0.5 units further per existing
    /// tagged fish, sideways to the camera's yaw. Copies stop at 10 per species, or 6 for shuka and
    /// sudak.
    /// </summary>
    void ShowCaughtFish()
    {
        float xx, yy, zz;
        float datadist = 0.5f;
        float angle = 0.0175f * GameObject.Find("Main Camera").transform.eulerAngles.y;
        HideRod();
        isRodShow = false;
        if (Global.NeedHelp == 1 && !isHookShow && Global.MONEY < 2) { ui.ShowMsg(caughtMsg); CloseMessage = Time.time; }
        NeedToUpRod = true;
        if (FishType == 1)
        {
            ersh.SetActive(true);
            GameObject[] ershs;
            ershs = GameObject.FindGameObjectsWithTag("ersh");
            xx = GameObject.Find("Ersh").transform.position.x - GameObject.Find("Main Camera").transform.position.x;
            zz = GameObject.Find("Ersh").transform.position.z - GameObject.Find("Main Camera").transform.position.z;
            if (Mathf.Abs(xx) + Mathf.Abs(zz) > 1)
            {
                // Ersh, shuka and sudak copies go to one side (x − cos, z + sin), and the others
                // go to the opposite side. With yaw 0 and three ersh, the copy lands 1.5 units
                // along −x.
                xx = GameObject.Find("Ersh").transform.position.x - Mathf.Cos(angle) * datadist * ershs.Length;
                yy = GameObject.Find("Ersh").transform.position.y;
                zz = GameObject.Find("Ersh").transform.position.z + Mathf.Sin(angle) * datadist * ershs.Length;
                rotation.eulerAngles = new Vector3(GameObject.Find("Ersh").transform.eulerAngles.x, GameObject.Find("Ersh").transform.eulerAngles.y, GameObject.Find("Ersh").transform.eulerAngles.z);
                // Instantiated copies get a (Clone) suffix on their names, so
                // GameObject.Find("Ersh") still finds the template, and ClearFish tells copies
                // from templates by name.
                if (ershs.Length < 10) Instantiate(GameObject.Find("Ersh"), new Vector3(xx, yy, zz), rotation);
            }
            GameObject.Find("Ersh").GetComponent<Animation>().Play("ersh");
            // Random.Range with floats includes both ends, so this adds between 0.05 and 0.2.
            Global.MEAT += Random.Range(0.05f, 0.2f);
        }
        if (FishType == 2)
        {
            chebak.SetActive(true);
            GameObject[] chebaks;
            chebaks = GameObject.FindGameObjectsWithTag("chebak");
            xx = GameObject.Find("Chebak").transform.position.x - GameObject.Find("Main Camera").transform.position.x;
            zz = GameObject.Find("Chebak").transform.position.z - GameObject.Find("Main Camera").transform.position.z;

            if (Mathf.Abs(xx) + Mathf.Abs(zz) > 1)
            {
                if (chebaks.Length < 10)
                {
                    xx = GameObject.Find("Chebak").transform.position.x + datadist * chebaks.Length * Mathf.Cos(angle);
                    yy = GameObject.Find("Chebak").transform.position.y;
                    zz = GameObject.Find("Chebak").transform.position.z - datadist * chebaks.Length * Mathf.Sin(angle);
                    rotation.eulerAngles = new Vector3(GameObject.Find("Chebak").transform.eulerAngles.x, GameObject.Find("Chebak").transform.eulerAngles.y, GameObject.Find("Chebak").transform.eulerAngles.z);
                    Instantiate(GameObject.Find("Chebak"), new Vector3(xx, yy, zz), rotation);
                }
            }
            GameObject.Find("Chebak").GetComponent<Animation>().Play("chebak");
            Global.MEAT += Random.Range(0.1f, 0.4f);
        }

        if (FishType == 3)
        {
            karas.SetActive(true);
            GameObject[] karases;
            karases = GameObject.FindGameObjectsWithTag("karas");
            xx = GameObject.Find("Karas").transform.position.x - GameObject.Find("Main Camera").transform.position.x;
            zz = GameObject.Find("Karas").transform.position.z - GameObject.Find("Main Camera").transform.position.z;
            if (Mathf.Abs(xx) + Mathf.Abs(zz) > 1 && karases.Length < 10)
            {
                xx = GameObject.Find("Karas").transform.position.x + datadist * karases.Length * Mathf.Cos(angle);
                yy = GameObject.Find("Karas").transform.position.y;
                zz = GameObject.Find("Karas").transform.position.z - datadist * karases.Length * Mathf.Sin(angle);
                rotation.eulerAngles = new Vector3(GameObject.Find("Karas").transform.eulerAngles.x, GameObject.Find("Karas").transform.eulerAngles.y, GameObject.Find("Karas").transform.eulerAngles.z);
                Instantiate(GameObject.Find("Karas"), new Vector3(xx, yy, zz), rotation);
            }
            GameObject.Find("Karas").GetComponent<Animation>().Play("karas");
            Global.MEAT += Random.Range(0.2f, 0.5f);
        }
        if (FishType == 4)
        {
            okun.SetActive(true);
            GameObject[] okuns;
            okuns = GameObject.FindGameObjectsWithTag("okun");
            xx = GameObject.Find("Okun").transform.position.x - GameObject.Find("Main Camera").transform.position.x;
            zz = GameObject.Find("Okun").transform.position.z - GameObject.Find("Main Camera").transform.position.z;
            if (Mathf.Abs(xx) + Mathf.Abs(zz) > 1 && okuns.Length < 10)
            {
                xx = GameObject.Find("Okun").transform.position.x + datadist * okuns.Length * Mathf.Cos(angle);
                yy = GameObject.Find("Okun").transform.position.y;
                zz = GameObject.Find("Okun").transform.position.z - datadist * okuns.Length * Mathf.Sin(angle);
                rotation.eulerAngles = new Vector3(GameObject.Find("Okun").transform.eulerAngles.x, GameObject.Find("Okun").transform.eulerAngles.y, GameObject.Find("Okun").transform.eulerAngles.z);
                Instantiate(GameObject.Find("Okun"), new Vector3(xx, yy, zz), rotation);
            }
            GameObject.Find("Okun").GetComponent<Animation>().Play("okun");

            Global.MEAT += Random.Range(0.1f, 0.7f);
        }

        if (FishType == 5)
        {
            shuka.SetActive(true);
            GameObject[] shukas;
            shukas = GameObject.FindGameObjectsWithTag("shuka");
            xx = GameObject.Find("Shuka").transform.position.x - GameObject.Find("Main Camera").transform.position.x;
            zz = GameObject.Find("Shuka").transform.position.z - GameObject.Find("Main Camera").transform.position.z;
            if (Mathf.Abs(xx) + Mathf.Abs(zz) > 1 && shukas.Length < 6)
            {
                xx = GameObject.Find("Shuka").transform.position.x - datadist * shukas.Length * Mathf.Cos(angle);
                yy = GameObject.Find("Shuka").transform.position.y;
                zz = GameObject.Find("Shuka").transform.position.z + datadist * shukas.Length * Mathf.Sin(angle);
                rotation.eulerAngles = new Vector3(GameObject.Find("Shuka").transform.eulerAngles.x, GameObject.Find("Shuka").transform.eulerAngles.y, GameObject.Find("Shuka").transform.eulerAngles.z);
                Instantiate(GameObject.Find("Shuka"), new Vector3(xx, yy, zz), rotation);
            }
            GameObject.Find("Shuka").GetComponent<Animation>().Play("shuka");
            Global.MEAT += Random.Range(0.5f, 2.7f);
        }

        if (FishType == 6)
        {
            sudak.SetActive(true);
            GameObject[] sudaks;
            sudaks = GameObject.FindGameObjectsWithTag("sudak");
            xx = GameObject.Find("Sudak").transform.position.x - GameObject.Find("Main Camera").transform.position.x;
            zz = GameObject.Find("Sudak").transform.position.z - GameObject.Find("Main Camera").transform.position.z;
            if (Mathf.Abs(xx) + Mathf.Abs(zz) > 1 && sudaks.Length < 6)
            {
                xx = GameObject.Find("Sudak").transform.position.x - datadist * sudaks.Length * Mathf.Cos(angle);
                yy = GameObject.Find("Sudak").transform.position.y;
                zz = GameObject.Find("Sudak").transform.position.z + datadist * sudaks.Length * Mathf.Sin(angle);
                rotation.eulerAngles = new Vector3(GameObject.Find("Sudak").transform.eulerAngles.x, GameObject.Find("Sudak").transform.eulerAngles.y, GameObject.Find("Sudak").transform.eulerAngles.z);
                Instantiate(GameObject.Find("Sudak"), new Vector3(xx, yy, zz), rotation);
            }
            GameObject.Find("Sudak").GetComponent<Animation>().Play("sudak");
            Global.MEAT += Random.Range(0.5f, 2.3f);
        }
    }
    /// <summary>
    /// Returns true while any of the six fish templates is animating. Button handlers and Update
    /// check it so that input stays locked during a catch display.
    /// </summary>
    bool isAnimPlaying()
    {
        if (sudak.GetComponent<Animation>().isPlaying || ersh.GetComponent<Animation>().isPlaying || chebak.GetComponent<Animation>().isPlaying || karas.GetComponent<Animation>().isPlaying || okun.GetComponent<Animation>().isPlaying || shuka.GetComponent<Animation>().isPlaying)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void disFish()
    {
        ersh.SetActive(false); okun.SetActive(false); karas.SetActive(false); chebak.SetActive(false); shuka.SetActive(false); sudak.SetActive(false);
    }
    /// <summary>
    /// Sets the starting tuning for each lake. From lake 1 to lake 4, the strike-window end falls
    /// from 0.9 to 0.5, the landing limit from 3 to 2, and the walking limits shrink. The needed
    /// pull rises from 0.15 to 0.3 and the radius from 20 to 50. Any other lake value keeps the
    /// field initialisers, although gr is reset to 1 in every case.
    /// </summary>
    void InitLevelCond()
    {
        gr = 1;
        if (Global.Lake == 1)
        {
            CatchTime0 = 0f;
            CatchTime1 = 0.9f;
            MouseYNeed = 0.15f;
            CatchGotNeed = 3f;
            radius = 20f;
            deathradius = 50f; deathwalktime = 18f;
        }
        if (Global.Lake == 2)
        {
            CatchTime0 = 0.2f;
            CatchTime1 = 0.6f;
            MouseYNeed = 0.2f;
            CatchGotNeed = 2.5f;
            radius = 30f;
            deathradius = 40f; deathwalktime = 12f;
        }
        if (Global.Lake == 3)
        {
            CatchTime0 = 0.1f;
            CatchTime1 = 0.5f;
            MouseYNeed = 0.2f;
            CatchGotNeed = 2.3f;
            radius = 40f;
            deathradius = 40f; deathwalktime = 10f;
        }
        if (Global.Lake == 4)
        {
            CatchTime0 = 0.1f;
            CatchTime1 = 0.5f;
            CatchGotNeed = 2f;
            MouseYNeed = 0.3f;
            radius = 50f;
            deathradius = 25f; deathwalktime = 10f;
        }

    }
    /// <summary>
    /// Rerolls the bite conditions for the current bait and restarts the wait from now. It picks
    /// FishType from hook, then sets T, RodUpNeed and the depth window for that type.
    /// </summary>
    void InitNibbleCond()
    {
        NibbleTime = Time.time;
        RodUp = 0;
        maxmousey = 0;
        if (hook == 0)
        {
            FishType = 0;
        }
        else
        {
            if (hook == 4) { FishType = 1; }//erch
            if (hook == 2) { FishType = 2; }//chebak
            if (hook == 1)
            {
                // Integer Random.Range(1,10) yields 1 to 9, so this bait gives okun with chance
                // 4/9 and ersh otherwise.
                if (Random.Range(1, 10) > 5)
                { FishType = 4; }//okun
                else
                { FishType = 1; }//erch
            }
            if (hook == 3)
            {
                // Gives okun on 8 or 9 (2/9). Otherwise a second roll gives shuka with 4/9 and
                // sudak with 5/9.
                if (Random.Range(1, 10) > 7)
                {
                    FishType = 4;//okun
                }
                else
                if (Random.Range(1, 10) > 5)
                {
                    FishType = 5; //shuka
                }
                else { FishType = 6; }//sudak
            }
        }
        // Depth windows are fractions of the 0.46 span above deepmin; chebak's 0.3–0.4 start puts
        // deep1 between 0.038 and 0.084. T is gr times an integer number of seconds, so gr 2 and a
        // roll of 7 give 14 s for ersh.
        if (FishType == 1)
        {
            T = gr * Random.Range(5, 10);
            RodUpNeed = Random.Range(2, 7);
            deep1 = deepmin; deep2 = Random.Range(0.9f, 1f) * (deepmax - deepmin) + deepmin;

        }
        if (FishType == 2)
        {
            T = gr * Random.Range(10, 18);
            RodUpNeed = Random.Range(3, 7);
            deep1 = Random.Range(0.3f, 0.4f) * (deepmax - deepmin) + deepmin;
            deep2 = Random.Range(0.8f, 0.9f) * (deepmax - deepmin) + deepmin;
        }
        if (FishType == 3)
        {
            T = gr * Random.Range(9, 17);
            deep1 = Random.Range(0.4f, 0.5f) * (deepmax - deepmin) + deepmin;
            deep2 = Random.Range(0.8f, 0.9f) * (deepmax - deepmin) + deepmin;
            RodUpNeed = Random.Range(3, 10);
        }
        if (FishType == 4)
        {
            RodUpNeed = Random.Range(4, 12);
            T = gr * Random.Range(8, 18);
            deep1 = Random.Range(0f, 0.1f) * (deepmax - deepmin) + deepmin;
            deep2 = Random.Range(0.5f, 0.6f) * (deepmax - deepmin) + deepmin;
        }
        // Shuka is the last type with its own block here. Sudak (6) keeps T, RodUpNeed and the
        // depth window from the previous call.
        if (FishType == 5)
        {
            T = gr * Random.Range(10, 25);
            deep1 = Random.Range(0f, 0.3f) * (deepmax - deepmin) + deepmin;
            deep2 = Random.Range(0.4f, 0.7f) * (deepmax - deepmin) + deepmin;
            RodUpNeed = Random.Range(5, 13);
        }
    }
    void ShowIco(string IcoName)
    {
    }
    /// <summary>
    /// Disables the GUITexture on the named object; GameObject.Find can only locate it while it is
    /// active.
    /// </summary>
    void HideIco(string IcoName)
    {
        GameObject.Find(IcoName).GetComponent<GUITexture>().enabled = false;
    }
    /// <summary>
    /// Hides the message window and every bait, rod and lock icon.
    /// </summary>
    void HideAllIco()
    {
        ui.wnd0.SetActive(false);
        HideIco("ico_hook_fish");
        HideIco("ico_hook_motil");
        HideIco("ico_hook_mormish");
        HideIco("ico_hook_kukur");
        HideIco("hookss");
        HideIco("lock1hook");
        HideIco("lock2hook");
        HideIco("lock3hook");
        HideIco("lock4hook");
        HideIco("rod1");
        HideIco("rod2");
        HideIco("rod3");
        HideIco("rod4");
        HideIco("lock1");
        HideIco("lock2");
        HideIco("lock3");
    }
    /// <summary>
    /// Sends OnPauseGame to each GameObject that FindObjectsOfType returns; DontRequireReceiver
    /// lets objects without that method pass silently.
    /// </summary>
    private void OnPause()
    {
        Object[] rootObjects = FindObjectsOfType(typeof(GameObject));

        foreach (GameObject go in rootObjects)
        {
            go.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Mirrors OnPause with OnResumeGame.
    /// </summary>
    private void OnResume()
    {
        Object[] rootObjects = FindObjectsOfType(typeof(GameObject));

        foreach (GameObject go in rootObjects)
        {
            go.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
        }
    }
    void ShowOptions()
    {
    }
    /// <summary>
    /// Replaces the help texts with English when Global.LANGUAGE is 2.
    /// </summary>
    void Changelanguage()
    {
        caughtMsg = "Well Done! You caught this fish! ";
        empHook = "Looks like the fish ate the bait? Wind in the reel. ";
        Nibble = "Seems like its biting ... isn’t it time to strike? ";
        hookedMsg = "You got it hooked! Hurry up, wind in the reel! ";
        baitInPlaceMsg = "The bait is hooked. You can cast out the reel. ";
        baitEatenMsg = "Fish ate the bait. Put more bait on the hook.";
        baitedMsg = "The hook is baited. You can cast out the reel.";
        slowStrikeMsg = "Aaah .... Too slow at setting the hook!";
        gotAwayMsg = "It got away ... you should have winded the reel faster ... ";
        swallowMsg = "It takes time for some fish to swallow the bait.";
        weakStrikeMsg = "Too weak at setting the hook!";
        drillHoleMsg = "Choose a spot and drill a hole.";
        chgdeep = "Try to change the depth of gear.";
    }
    /// <summary>
    /// Hides the rod and hook picker icons; HookDown and HookUp call it before every reel step.
    /// </summary>
    void CloseMenu()
    {
        HideIco("hookss");
        HideIco("lock1hook");
        HideIco("lock2hook");
        HideIco("lock3hook");
        HideIco("lock4hook");
        HideIco("rod1");
        HideIco("rod2");
        HideIco("rod3");
        HideIco("rod4");
        HideIco("lock1");
        HideIco("lock2");
        HideIco("lock3");
    }
    /// <summary>
    /// Recomputes gr as 1 plus a fifth of the catch count of the hole under this object and of
    /// every recorded hole within radius of the camera. With cf above 0, it also records the catch:
    /// it increments the matching hole or, if gr is still 1, fills the next slot with count 1.
    /// Example: 3 fish here and 2 at a nearby hole give gr = 1 + 0.6 + 0.4 = 2.0.
    /// </summary>
    void CalcGrow(float cf)
    {
        float dist;
        int usedSlots = 0;
        gr = 1;
        for (int i = 0; i < countfish.Length; i++)
        {
            // A slot with x or z equal to zero counts as empty. usedSlots counts the others, so a new
            // hole is appended after them.
            if (lunkaposx[i] != 0 && lunkaposz[i] != 0)
            {
                // The current hole is matched by exact equality of this object's x and z with the
                // stored slot, while the radius test uses the camera's position.
                if (transform.position.x == lunkaposx[i] && transform.position.z == lunkaposz[i])
                {
                    if (cf > 0) countfish[i]++;
                    gr += (countfish[i]/ 5);

                }
                else
                {
                    dist = Mathf.Sqrt((fisher.transform.position.x - lunkaposx[i]) * (fisher.transform.position.x - lunkaposx[i]) + (fisher.transform.position.z - lunkaposz[i]) * (fisher.transform.position.z - lunkaposz[i]));
                    if (dist < radius)
                    {
                        gr += (countfish[i] / 5);
                    }
                }
                usedSlots++;

            }

        }
        // A new slot starts at 1 fish but contributes count/10 on this call, so gr becomes 1.1.
        if (gr == 1 && cf > 0)
        {
            countfish[usedSlots] = 1;
            gr += (countfish[usedSlots] / 10f);
            lunkaposx[usedSlots] = transform.position.x;
            lunkaposz[usedSlots] = transform.position.z;
        }
    }
    /// <summary>
    /// Handles each species tag in turn. It destroys every object whose name differs from the
    /// template's and returns the template to the FISH object's position with a fixed extra
    /// rotation. Each template found also deactivates all six templates.
    /// </summary>
    public void ClearFish()
    {
        Vector3 extraRotation = new Vector3(277.23f, 28.53f, 236.34f);
        GameObject[] fishd;
        fishd = GameObject.FindGameObjectsWithTag("sudak");
        for (int j = 0; j < fishd.Length; j++)
        {
            if (fishd[j].name != "Sudak")
            {
                Destroy(fishd[j]);
            }
            else
            {
                fishd[j].transform.position = GameObject.Find("FISH").transform.position;
                fishd[j].transform.eulerAngles = GameObject.Find("FISH").transform.eulerAngles + extraRotation;
                disFish();
            }
        }
        fishd = GameObject.FindGameObjectsWithTag("okun");
        for (int j = 0; j < fishd.Length; j++)
        {
            if (fishd[j].name != "Okun")
            {
                Destroy(fishd[j]);
            }
            else
            {
                fishd[j].transform.position = GameObject.Find("FISH").transform.position;
                fishd[j].transform.eulerAngles = GameObject.Find("FISH").transform.eulerAngles + extraRotation;
                disFish();
            }
        }
        fishd = GameObject.FindGameObjectsWithTag("karas");
        for (int j = 0; j < fishd.Length; j++)
        {
            if (fishd[j].name != "Karas")
            {
                Destroy(fishd[j]);
            }
            else
            {
                fishd[j].transform.position = GameObject.Find("FISH").transform.position;
                fishd[j].transform.eulerAngles = GameObject.Find("FISH").transform.eulerAngles + extraRotation;
                disFish();
            }
        }

        fishd = GameObject.FindGameObjectsWithTag("ersh");
        for (int j = 0; j < fishd.Length; j++)
        {
            if (fishd[j].name != "Ersh")
            {
                Destroy(fishd[j]);
            }
            else
            {
                fishd[j].transform.position = GameObject.Find("FISH").transform.position;
                fishd[j].transform.eulerAngles = GameObject.Find("FISH").transform.eulerAngles + extraRotation;
                disFish();
            }
        }
        fishd = GameObject.FindGameObjectsWithTag("chebak");
        for (int j = 0; j < fishd.Length; j++)
        {
            if (fishd[j].name != "Chebak")
            {
                Destroy(fishd[j]);
            }
            else
            {
                fishd[j].transform.position = GameObject.Find("FISH").transform.position;
                fishd[j].transform.eulerAngles = GameObject.Find("FISH").transform.eulerAngles + extraRotation;
                disFish();
            }
        }
        fishd = GameObject.FindGameObjectsWithTag("shuka");
        for (int j = 0; j < fishd.Length; j++)
        {
            if (fishd[j].name != "Shuka")
            {
                Destroy(fishd[j]);
            }
            else
            {
                fishd[j].transform.position = GameObject.Find("FISH").transform.position;
                fishd[j].transform.eulerAngles = GameObject.Find("FISH").transform.eulerAngles + extraRotation;
                disFish();
            }
        }

    }
    void IcoWalk()
    {
    }
    void IcoBur()
    {
    }
    void HideIcoHookDown()
    {
    }
    /// <summary>
    /// Resets progress: MONEY goes to 1, or to GOLD if GOLD is larger; bought rods go to 0; lic2 to
    /// lic4 go to 100; and all bait stocks go to 0 through ResetBait.
    /// </summary>
    void DeathReset()
    {
        Global.MONEY = 1;
        if (Global.GOLD > Global.MONEY) Global.MONEY = Global.GOLD;
        Global.MormishCnt = 0;
        Global.buyedrod1 = 0;
        Global.buyedrod2 = 0;
        Global.buyedrod3 = 0;
        Global.lic2=100;
        Global.lic3=100;
        Global.lic4=100;
        ResetBait();
    }
    void ResetBait()
    {
        Global.MormishCnt = 0;
        Global.MalekCnt = 0;
        Global.MotilCnt = 0;
        Global.OparishCnt = 0;
    }
    /// <summary>
    /// Accumulates walking time, skipping gaps of 1 s or more between calls, and stores the
    /// fisher's distance to lunka_s in radius. Once both limits are exceeded, the time limit is
    /// rerolled between deathwalktime and twice that value, and lunka_s moves deathradius ahead of
    /// the fisher at y -2.
    /// </summary>
    void WalkDeath()
    {
        if (isWalking)
        {
            if (Time.time - LastWalkTime < 1)
            {
                WalkTime += (Time.time - LastWalkTime);
            }
            LastWalkTime = Time.time;
        }
        float xx, zz;
        float lunkax = GameObject.Find("lunka_s").transform.position.x;
        float lunkaz = GameObject.Find("lunka_s").transform.position.z;
        float fisherx = GameObject.Find("fisher").transform.position.x;
        float fisherz = GameObject.Find("fisher").transform.position.z;
        radius = Mathf.Sqrt((lunkax - fisherx) * (lunkax - fisherx) + (lunkaz - fisherz) * (lunkaz - fisherz));
        if (WalkTime > deathwalktime && radius > deathradius)
        {
            deathwalktime = Random.Range(deathwalktime, 2 * deathwalktime);
            WalkTime = 0;
            float angle = 0.0175f * GameObject.Find("fisher").transform.eulerAngles.y;
            xx = Mathf.Sin(angle) * deathradius + GameObject.Find("fisher").transform.position.x;
            zz = Mathf.Cos(angle) * deathradius + GameObject.Find("fisher").transform.position.z;
            GameObject.Find("lunka_s").transform.position = new Vector3(xx, -2, zz);
        }

    }
    /// <summary>
    /// Lowers the line one step. From above the water (curdeep at or over deepmax), it casts: it
    /// hides the hook, rerolls the bite conditions, shows the rod and sets curdeep just under
    /// deepmax. Otherwise it steps down a tenth of the span, as long as curdeep is above deepmin
    /// plus 1% of the span.
    /// </summary>
    void HookDown()
    {
        CloseMenu();
        if (curdeep >= deepmax)
        {
            HideHook(); isHookShow = false; HideIcoHookDown();

            InitNibbleCond();
            ShowRod();
            RodUp = 0; curdeep = deepmax - 0.01f;
            GameObject.Find("deepball").GetComponent<GUITexture>().transform.position = new Vector3(GameObject.Find("deepball").GetComponent<GUITexture>().transform.position.x, curdeep, 1f);
            deepball2.GetComponent<RectTransform>().anchorMin = new Vector2(deepball2.GetComponent<RectTransform>().anchorMin.x, curdeep + 0.17f);
            deepball2.GetComponent<RectTransform>().anchorMax = new Vector2(deepball2.GetComponent<RectTransform>().anchorMax.x, curdeep + 0.17f + 0.062f);
            deepball2.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0f);
            deepball2.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            deepball2.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        }
        else if (curdeep > deepmin+ (deepmax - deepmin)/100)
        {
            if (!GameObject.Find("Katushka").GetComponent<Animation>().isPlaying)
            {
                GameObject.Find("Katushka").GetComponent<Animation>().Play("katushka_pochas");
            }
            else { GameObject.Find("Katushka").GetComponent<Animation>().Stop("katushka"); GameObject.Find("Katushka").GetComponent<Animation>().Play("katushka_pochas"); }
            // Starting from 0.35, each step removes 0.046. After ten steps the depth is about
            // -0.11, which is below the -0.0954 floor, so further steps stop.
            curdeep -= (deepmax - deepmin) / 10;
            GameObject.Find("deepball").GetComponent<GUITexture>().transform.position = new Vector3(GameObject.Find("deepball").GetComponent<GUITexture>().transform.position.x, curdeep, 1f);
            deepball2.GetComponent<RectTransform>().anchorMin = new Vector2(deepball2.GetComponent<RectTransform>().anchorMin.x, curdeep + 0.17f);
            deepball2.GetComponent<RectTransform>().anchorMax = new Vector2(deepball2.GetComponent<RectTransform>().anchorMax.x, curdeep + 0.17f + 0.062f);
            deepball2.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0f);
            deepball2.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            deepball2.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        }
        if (Global.SFX == 0) SoundRodDown.Play();
    }
    /// <summary>
    /// Raises the line one step. At the top with the rod out, it either lands a hooked fish through
    /// CatchAndGot or lifts the hook into view for rebaiting.
    /// </summary>
    void HookUp()
    {
        CloseMenu();
        // CatchGotNeedTime is stamped on the first reel step after the strike. CatchAndGot
        // measures the landing time from this stamp.
        if (HookSet && CatchGotNeedTime < CatchTime)
        {
            CatchGotNeedTime = Time.time;
        }
        if (curdeep < deepmax)
        {
            // From the bottom at about -0.11, it takes about ten steps of 0.046 to reach deepmax.
            curdeep += (deepmax - deepmin) / 10;
            if (!GameObject.Find("Katushka").GetComponent<Animation>().isPlaying)
            {
                GameObject.Find("Katushka").GetComponent<Animation>().Play("katushka");
            }
            else
            {
                GameObject.Find("Katushka").GetComponent<Animation>().Stop("katushka_pochas"); GameObject.Find("Katushka").GetComponent<Animation>().Play("katushka");
            }
            GameObject.Find("deepball").GetComponent<GUITexture>().transform.position = new Vector3(GameObject.Find("deepball").GetComponent<GUITexture>().transform.position.x, curdeep, 1f);
            deepball2.GetComponent<RectTransform>().anchorMin = new Vector2(deepball2.GetComponent<RectTransform>().anchorMin.x, curdeep + 0.17f);
            deepball2.GetComponent<RectTransform>().anchorMax = new Vector2(deepball2.GetComponent<RectTransform>().anchorMax.x, curdeep + 0.17f + 0.062f);
            deepball2.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0f);
            deepball2.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            deepball2.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            if (Global.SFX == 0) SoundRodUp.Play();
        }
        // Reaching the top parks curdeep one step above deepmax (0.406), so the next HookDown
        // casts again.
        if (curdeep >= deepmax && isRodShow)
        {
            curdeep = deepmax + (deepmax - deepmin) / 10; GameObject.Find("deepball").GetComponent<GUITexture>().transform.position = new Vector3(GameObject.Find("deepball").GetComponent<GUITexture>().transform.position.x, curdeep, 1f);
            deepball2.GetComponent<RectTransform>().anchorMin = new Vector2(deepball2.GetComponent<RectTransform>().anchorMin.x, curdeep + 0.17f);
            deepball2.GetComponent<RectTransform>().anchorMax = new Vector2(deepball2.GetComponent<RectTransform>().anchorMax.x, curdeep + 0.17f + 0.062f);
            deepball2.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0f);
            deepball2.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            deepball2.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            if (HookSet)
            {
                if (Global.SFX == 0) SoundRodUp.Play();
                // CatchAndGot decides whether the fish is landed or lost. On a landing,
                // ShowCaughtFish has already hidden the rod, so the HideRod that follows changes
                // state only after a loss.
                CatchAndGot();
                HideRod();
                isHookShow = true; IcoBur(); HookSet = false;
            }
            else
            if (isRodShow)
            {
                if (Global.SFX == 0) SoundRodUp.Play();
                isHookShow = true; IcoBur();
                HideRod();
                ShowHook();
            }
        }
    }
}
