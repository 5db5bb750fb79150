/*
 * Slides tagged UI elements on and off screen, and runs a popup that either closes itself or waits
 * for a yes or no. On the first Update, Setup collects every object tagged UITween into parallel
 * lists sharing one index per element: home position, off-screen target, state, speed, parent
 * canvas and raycaster, and pulse data. Public calls by object, by name or by parent canvas only
 * set a state; Update then Lerps each element toward its target every frame and finishes GOINGOFF
 * or COMINGON once it is close enough. Before Setup runs the lists are empty, so every lookup
 * misses, and uiIsReady turns true once Setup finishes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems; // Required when using Event data.
using UnityEngine.UI;

public class UIController : Singleton<UIController>
{
    public GameObject uiPopup;
    public Text uiPopupText;

    public GameObject popuppanel;

    /// <summary>
    /// Edge markers: each element's off-screen target is the nearest side's position, keeping the
    /// element's own z, and its y for sides 0 and 1 or its x for sides 2 and 3.
    /// </summary>
    public GameObject[] sides;
    public GameObject[] amazonunuseduiobjects;
    //Lists of UI Objects FOR tweening
    private List<GameObject> tweengolist;
    /// <summary>
    /// These lists are all filled together in Setup and are read by the same index, so they must
    /// stay equal in length and order.
    /// </summary>
    private List<Vector3> tweenposlist;
    private List<mystate> tweenstatelist;
    private List<Vector3> tweenoffposlist;
    private List<float> tweenspeed;
    private List<GameObject> tweenparent;
    /// <summary>
    /// True means the parent Canvas and GraphicRaycaster are disabled when the element reaches
    /// OFFSCREEN; CanvasGoOff sets it and ObjectGoOff clears it.
    /// </summary>
    private List<bool> tweenhideparent;
    private List<Canvas> tweencanvaslist;
    private List<UnityEngine.UI.GraphicRaycaster> tweencanvasraycaster;
    //Pulsing UI Objects
    private List<bool> tweenpulsing;
    private List<RectTransform> tweenrect;
    /// <summary>
    /// Phase fed to Mathf.Sin for pulsing, advanced by tweenpulserate per second.
    /// </summary>
    private List<float> tweenpulsetime;
    private List<float> tweenpulserate;
    public Color highlightcolor = Color.white;
    private DeviceOrientation uiorientation;
    /// <summary>
    /// True while a popup with yes and no buttons is shown.
    /// </summary>
    private bool popuplock;
    public GameObject lottomachine;
    public GameObject yesbuttonobj;
    public GameObject nobuttonobj;
    public GameObject closebuttonobj;
    /// <summary>
    /// 0 is the timed popup; popupYes and popupNo act on 1 and 2.
    /// </summary>
    private int mypopuptype;
    /// <summary>
    /// Set once Setup has built the lists.
    /// </summary>
    [HideInInspector]
    public bool uiIsReady;
    public EventSystem esystem;

    /// <summary>
    /// Elements cycle OFFSCREEN, COMINGON, ONSCREEN, GOINGOFF; Update moves only the two moving
    /// states on to the next.
    /// </summary>
    private enum mystate
    {
        OFFSCREEN,
        ONSCREEN,
        GOINGOFF,
        COMINGON
    };

    void Start()
    {
        tweengolist = new List<GameObject>();
        tweenposlist = new List<Vector3>();
        tweenoffposlist = new List<Vector3>();
        tweenstatelist = new List<mystate>();
        tweenspeed = new List<float>();
        tweenparent = new List<GameObject>();
        tweenhideparent = new List<bool>();
        tweencanvaslist = new List<Canvas>();
        tweencanvasraycaster = new List<UnityEngine.UI.GraphicRaycaster>();
        tweenpulsing = new List<bool>();
        tweenrect = new List<RectTransform>();
        tweenpulsetime = new List<float>();
        tweenpulserate = new List<float>();
        // Records the current orientation and turns off autorotation to all four orientations;
        // Setup runs from the first Update rather than here.
        uiorientation = Input.deviceOrientation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortraitUpsideDown = false;

    }
    private bool firstupdate = true;
    void Update()
    {
        // First frame only: build the tween lists, then hide the popup's children.
        if (firstupdate)
        {
            Debug.Log("Setup UIController");
            firstupdate = false;
            Setup();

            makeUIPopupAllActive(false);
        }
        for (int i = 0; i < tweengolist.Count; i++)
        {
            switch (tweenstatelist[i])
            {
                case mystate.GOINGOFF:
                    {
                        // Going off uses a quarter of the coming-on rate: speed 12 at 60 frames
                        // per second gives 0.05, moving 5% of the remaining distance per frame,
                        // against 20% when coming on.
                        tweengolist[i].transform.position = Vector3.Lerp(tweengolist[i].transform.position, tweenoffposlist[i], tweenspeed[i] * 0.25f * Time.deltaTime);
                        if (tweengolist[i].name.Contains("barmask"))
                        {
                            // Clears the depth buffer only, every frame an element whose name
                            // contains "barmask" is going off.
                            GL.Clear(true, false, Color.clear);
                        }
                        // Lerp never lands exactly, so arrival is within 20 units here; the
                        // children are then deactivated and, if flagged, the parent canvas and
                        // raycaster are disabled once and the flag cleared.
                        if (Vector3.Distance(tweengolist[i].transform.position, tweenoffposlist[i]) < 20)
                        {
                            tweenstatelist[i] = mystate.OFFSCREEN;
                            AllSetActive(tweengolist[i], false);
                            if (tweenhideparent[i] == true)
                            {
                                tweenhideparent[i] = false;
                                tweencanvaslist[i].enabled = false;

                                tweencanvasraycaster[i].enabled = false;
                            }
                        }
                        break;
                    }

                case mystate.COMINGON:
                    {
                        tweengolist[i].transform.position = Vector3.Lerp(tweengolist[i].transform.position, tweenposlist[i], tweenspeed[i] * Time.deltaTime);

                        if (Vector3.Distance(tweengolist[i].transform.position, tweenposlist[i]) < 0.05f)
                        {
                            tweenstatelist[i] = mystate.ONSCREEN;
                        }
                        break;
                    }
                case mystate.ONSCREEN:
                    {
                        // Each frame scale changes by sin(phase) × 0.15 × frame time, so it swings
                        // around its start; at rate 9 to 10 the period is about 0.63 to 0.7
                        // seconds and the swing about 0.03 peak to peak.
                        if (tweenpulsing[i])
                        {
                            Vector3 scale = tweenrect[i].localScale;
                            scale.x += Mathf.Sin(tweenpulsetime[i]) * (0.15f * Time.deltaTime);
                            scale.y += Mathf.Sin(tweenpulsetime[i]) * (0.15f * Time.deltaTime);
                            tweenpulsetime[i] += (tweenpulserate[i] * Time.deltaTime);
                            tweenrect[i].localScale = scale;
                        }
                        break;
                    }
            }
        }
    }
    //Setup for UI
    void SetupLeaderboardUIforAmazon()
    {
        // Deactivates each object in the configured array.
        for (int i = 0; i < amazonunuseduiobjects.Length; ++i)
        {
            amazonunuseduiobjects[i].SetActive(false);
        }
    }
    void Setup()
    {
        // Each tagged object must have a parent, whose Canvas and GraphicRaycaster later steps
        // enable and disable; every element starts ONSCREEN with its current position as home.
        GameObject[] go = GameObject.FindGameObjectsWithTag("UITween");
        float sidedist;
        Vector3 newpos = Vector3.zero;

        for (int i = 0; i < go.Length; i++)
        {
            tweenparent.Add(go[i].transform.parent.gameObject);
            tweengolist.Add(go[i]);
            tweenposlist.Add(tweengolist[i].transform.position);
            tweenstatelist.Add(mystate.ONSCREEN);
            tweenhideparent.Add(true);
            tweencanvaslist.Add(tweenparent[i].GetComponent<Canvas>());

            tweencanvasraycaster.Add(tweenparent[i].GetComponent<UnityEngine.UI.GraphicRaycaster>());
            tweenpulsing.Add(false);
            tweenrect.Add(tweengolist[i].GetComponent<RectTransform>());
            tweenpulsetime.Add(0f);
            tweenpulserate.Add(0f);


            // Nearest-side search: an element at (100, 300, 0) whose nearest side is side 2 at
            // (400, 900, 0) gets off-screen target (100, 900, 0); with no sides, newpos keeps its
            // previous value, zero for the first element.
            sidedist = 9999;
            for (int x = 0; x < sides.Length; x++)
            {
                float tmpsidedist = Vector3.Distance(tweenposlist[i], sides[x].transform.position);
                if (tmpsidedist < sidedist)
                {
                    sidedist = tmpsidedist;
                    newpos = sides[x].transform.position;
                    newpos.z = tweenposlist[i].z;
                    switch (x)
                    {
                        case 0:
                        case 1:
                            newpos.y = tweenposlist[i].y;
                            break;
                        case 2:
                        case 3:
                            newpos.x = tweenposlist[i].x;
                            break;
                    }
                }
            }
            // Each element gets its own random speed between 12 and 15.
            tweenspeed.Add(UnityEngine.Random.Range(12f, 15f));
            tweenoffposlist.Add(newpos);
        }
        uiIsReady = true;
    }
    //Get UI Object in array by their name
    int GetIndexFromName(string myname)
    {
        for (int i = 0; i < tweengolist.Count; i++)
        {
            if (tweengolist[i] != null)
            {
                if (tweengolist[i].name == myname)
                {
                    return i;
                }
            }
        }
        return -1;
    }
    int GetIndexFromObject(GameObject gobj)
    {
        for (int i = 0; i < tweengolist.Count; i++)
        {
            if (tweengolist[i] != null)
            {
                if (tweengolist[i] == gobj)
                {
                    return i;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Unlike ObjectComeOn, this has no state check, so it restarts the slide even from ONSCREEN.
    /// </summary>
    public void ObjectComeOnByName(string myname)
    {
        int idx = GetIndexFromName(myname);
        if (idx != -1)
        {
            tweenstatelist[idx] = mystate.COMINGON;
            AllSetActive(tweengolist[idx], true);

        }
    }

    /// <summary>
    /// Clears the hide flag, so the parent canvas stays enabled after the element goes off.
    /// </summary>
    public void ObjectGoOffByName(string myname)
    {
        int idx = GetIndexFromName(myname);
        if (idx != -1)
        {
            tweenstatelist[idx] = mystate.GOINGOFF;
            tweenhideparent[idx] = false;
        }
    }
    /// <summary>
    /// Ignored when already ONSCREEN; otherwise reactivates the children and slides from wherever
    /// the element now is.
    /// </summary>
    public void ObjectComeOn(GameObject gobj)
    {
        int idx = GetIndexFromObject(gobj);
        if (idx != -1)
        {
            if (tweenstatelist[idx] != mystate.ONSCREEN)
            {
                tweenstatelist[idx] = mystate.COMINGON;
                AllSetActive(tweengolist[idx], true);
            }
        }
    }

    public void ObjectGoOff(GameObject gobj)
    {
        int idx = GetIndexFromObject(gobj);
        if (idx != -1)
        {
            if (tweenstatelist[idx] != mystate.GOINGOFF)
            {
                tweenstatelist[idx] = mystate.GOINGOFF;
                tweenhideparent[idx] = false;
            }
        }
    }

    /// <summary>
    /// Pulsing shows only while ONSCREEN; switching off resets scale to 1, and either way a random
    /// phase from 0 to 10 and rate from 9 to 10 are picked.
    /// </summary>
    public void ObjectSetPulsing(GameObject gobj, bool pulsestate = true)
    {
        int idx = GetIndexFromObject(gobj);
        if (idx != -1)
        {
            if (pulsestate == false)
            {
                tweenrect[idx].localScale = Vector3.one;
            }
            tweenpulsing[idx] = pulsestate;
            tweenpulsetime[idx] = UnityEngine.Random.Range(0.0f, 10f);
            tweenpulserate[idx] = UnityEngine.Random.Range(9.0f, 10f);
        }
    }

    /// <summary>
    /// Looks only at direct children tagged UITween, by name, and enables their canvas and
    /// raycaster at once so the slide in is visible and clickable.
    /// </summary>
    public void CanvasComeOn(GameObject myparent)
    {

        foreach (Transform child in myparent.transform)
        {
            if (child.CompareTag("UITween"))
            {
                int idx = GetIndexFromName(child.name);
                if (idx != -1)
                {
                    tweenstatelist[idx] = mystate.COMINGON;
                    AllSetActive(tweengolist[idx], true);
                    tweencanvaslist[idx].enabled = true;
                    tweencanvasraycaster[idx].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Flags each direct tagged child so its canvas and raycaster are disabled when it arrives
    /// off-screen.
    /// </summary>
    public void CanvasGoOff(GameObject myparent)
    {
        foreach (Transform child in myparent.transform)
        {
            if (child.CompareTag("UITween"))
            {
                int idx = GetIndexFromName(child.name);
                if (idx != -1)
                {
                    tweenstatelist[idx] = mystate.GOINGOFF;
                    tweenhideparent[idx] = true;
                }
            }
        }
    }

    /// <summary>
    /// True when any direct tagged child is still going off.
    /// </summary>
    public bool isCanvasGoingOff(GameObject myparent)
    {
        foreach (Transform child in myparent.transform)
        {
            if (child.CompareTag("UITween"))
            {
                int idx = GetIndexFromName(child.name);
                if (idx != -1)
                {
                    if (tweenstatelist[idx] == mystate.GOINGOFF)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Instant version of CanvasGoOff: snaps each tagged child to its off-screen target and
    /// disables the canvas and raycaster without a slide.
    /// </summary>
    public void CanvasSetOff(GameObject myparent)
    {
        int idx;
        foreach (Transform child in myparent.transform)
        {
            if (child.CompareTag("UITween"))
            {
                idx = GetIndexFromName(child.name);
                if (idx != -1)
                {
                    tweenstatelist[idx] = mystate.OFFSCREEN;
                    AllSetActive(tweengolist[idx], false);
                    tweenhideparent[idx] = true;
                    tweencanvaslist[idx].enabled = false;
                    tweencanvasraycaster[idx].enabled = false;
                    child.transform.position = tweenoffposlist[idx];
                }
            }
        }
    }

    /// <summary>
    /// True when any direct tagged child is on screen or coming on.
    /// </summary>
    public bool CanvasIsOn(GameObject myparent)
    {
        int idx;
        foreach (Transform child in myparent.transform)
        {
            if (child.CompareTag("UITween"))
            {
                idx = GetIndexFromName(child.name);
                if (idx != -1)
                {
                    if (tweenstatelist[idx] == mystate.ONSCREEN)
                    {
                        return true;
                    }
                    else if (tweenstatelist[idx] == mystate.COMINGON)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Matches by parent name and decides from the first element under that parent; a name with no
    /// match counts as off screen.
    /// </summary>
    public bool isOffScreen(string uiname)
    {
        for (int i = 0; i < tweengolist.Count; i++)
        {
            if (tweenparent[i].name == uiname)
            {
                if (tweenstatelist[i] == mystate.OFFSCREEN)
                {
                    return true;
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the home position captured in Setup, or Vector3.zero when no element has that name.
    /// </summary>
    public Vector3 getPosition(string objname)
    {

        for (int i = 0; i < tweengolist.Count; i++)
        {
            if (tweengolist[i].name == objname)
            {
                return tweenposlist[i];
            }
        }
        return Vector3.zero;
    }

    public void SetButtonRayCastTargetOnOff(Canvas incanvas, bool enable)
    {
        for (int i = 0; i < tweengolist.Count; i++)
        {
            if (tweencanvaslist[i] == incanvas)
            {
            }
        }
    }

    private void HandleOrientationChanges()
    {
        if (uiorientation != Input.deviceOrientation)
        {
            //turn them all on first.
            for (int i = 0; i < tweengolist.Count; i++)
            {
                if (tweenparent[i].activeSelf == false)
                {
                    tweencanvaslist[i].enabled = true;
                }
            }
            for (int i = 0; i < tweengolist.Count; i++)
            {
                tweenposlist[i] = tweengolist[i].transform.position;
            }
        }
    }


    /// <summary>
    /// Closes first, then type 1 calls Rateuspressed and type 2 records a yes answer; type 0 does
    /// nothing more.
    /// </summary>
    public void popupYes()
    {
        CloseUIPopup();
        if (mypopuptype == 1)
        {
            Singleton<GameControl>.Instance.Rateuspressed();
        }
        if (mypopuptype == 2)
        {
            Singleton<AnalyticsController>.Instance.CustomEvent_LoveGame(true);
        }
    }
    public void popupNo()
    {
        CloseUIPopup();
        if (mypopuptype == 2)
        {
            Singleton<AnalyticsController>.Instance.CustomEvent_LoveGame(false);
        }
    }
    /// <summary>
    /// StopCoroutine by name stops the timer started by name in ShowUIPopup.
    /// </summary>
    public void CloseUIPopup()
    {
        popuplock = false;
        makeUIPopupAllActive(false);
        StopCoroutine("TimedCloseUIPopup");
    }
    /// <summary>
    /// Sets children and grandchildren of the popup root; the root itself is left unchanged.
    /// </summary>
    private void makeUIPopupAllActive(bool yesno)
    {
        foreach (Transform child in uiPopup.transform)
        {
            child.gameObject.SetActive(yesno);
            foreach (Transform childA in child.gameObject.transform)
            {
                childA.gameObject.SetActive(yesno);
            }

        }

    }
    /// <summary>
    /// Any previous timer is stopped first, so a new timed message gets its full 4 seconds; types
    /// above 0 lock the popup and show yes and no, while negative types show the close button but
    /// never close by themselves.
    /// </summary>
    public void ShowUIPopup(string message, int popuptype = 0)
    {
        StopCoroutine("TimedCloseUIPopup");
        makeUIPopupAllActive(true);

        mypopuptype = popuptype;
        if (popuptype > 0)	//any other value than 0 makes the popup stay open
        {
            popuplock = true;
            yesbuttonobj.SetActive(true);
            nobuttonobj.SetActive(true);
            closebuttonobj.SetActive(false);
        }
        else
        {
            popuplock = false;
            yesbuttonobj.SetActive(false);
            nobuttonobj.SetActive(false);
            closebuttonobj.SetActive(true);
        }
        uiPopupText.text = message;
        if (popuptype == 0)
        {
            StartCoroutine("TimedCloseUIPopup");
        }
    }
    IEnumerator TimedCloseUIPopup()
    {
        yield return new WaitForSeconds(4f);
        CloseUIPopup();
    }
    public bool popupLockActive()
    {
        return popuplock;
    }
    /// <summary>
    /// Reaches only children and grandchildren; the object itself and deeper levels are left
    /// unchanged.
    /// </summary>
    void AllSetActive(GameObject gobj, bool yesno)
    {
        foreach (Transform child in gobj.transform)
        {
            child.gameObject.SetActive(yesno);
            foreach (Transform childA in child.gameObject.transform)
            {
                childA.gameObject.SetActive(yesno);
            }
        }
    }
}
