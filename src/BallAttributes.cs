/*
 * Loads per-ball stats from a CSV text asset at Start and shows them on two UI panels: a progress
 * panel and a ball-selection card with a spinning 3D preview of the ball. CSV rows are matched to
 * BallSelection's balls by order. bringbsCardOnOff moves the selection card one step per call as
 * it slides in or out. While the card is on, it is refilled whenever BallSelection's highlighted
 * index changes. Once it has slid out, it is hidden and parked at a UIController side position.
 * Start must run before the populate methods, since they read data.
 */
using UnityEngine;
using System;
using System.Globalization;
using UnityEngine.UI;

public class BallAttributes : Singleton<BallAttributes> {

    /// <summary>
    /// CSV with one ball per line. Columns 2 to 9 hold weight, max speed, coin magnet, side power,
    /// shield strength, drop power, bounce and card index; columns 0 and 1 are not read.
    /// </summary>
    public TextAsset csvfile;
    public Text weighttext;
    public Text maxspeedtext;
    public Text coinmagnettext;
    public Text sidepowertext;
    public Text shieldstrengthtext;
    public Text droppowertext;
    public GameObject cardimage;
    /// <summary>
    /// Card sprites, indexed by the card column of each row.
    /// </summary>
    public Sprite[] cards;
    public GameObject cardbounce;

    /// <summary>
    /// The bs-prefixed fields belong to the ball-selection card; the fields above feed the progress
    /// panel.
    /// </summary>
    public Text bsitemtext;
    public Text bsweighttext;
    public Text bsmaxspeedtext;
    public Text bscoinmagnettext;
    public Text bssidepowertext;
    public Text bsshieldstrengthtext;
    public Text bsdroppowertext;
    public GameObject bscardimage;
    public GameObject bscardbounce;
    public GameObject bsuirendercamera;
    public GameObject bsuirenderball;
    public GameObject bspadlock;
    public GameObject bscardleft;
    public GameObject bscardright;

    // Static data:
    public sAttributes[] data;

    void Start()
    {
        // One entry per ball, so the nth parsed CSV row describes BallSelection's nth ball.
        data = new sAttributes[Singleton<BallSelection>.Instance.theballs.Length];

        string[] tableData = csvfile.text.Split(new char[] { '\n' });
        string[] tableRow;
        int i = 0;
        // Invariant culture keeps "1.5" parsing as one and a half whatever the device's locale.
        CultureInfo inv = CultureInfo.InvariantCulture;
        foreach (string row in tableData)
        {
            tableRow = row.Split(new char[] { ',' });

            // Only rows with exactly 10 fields are read, and only they advance i, so blank or
            // short lines are skipped without leaving gaps.
            if (tableRow.Length == 10)
            { 
                data[i].weight = float.Parse(tableRow[2], inv);
                data[i].maxspeed = float.Parse(tableRow[3], inv);
                // A negative max speed is stored as float.MaxValue, which the stat panels later
                // show as "????".
                if (data[i].maxspeed < 0)
                    data[i].maxspeed = float.MaxValue;
                data[i].coinmagnet = float.Parse(tableRow[4], inv);
                data[i].sidepower = float.Parse(tableRow[5], inv);
                data[i].shieldstrength = float.Parse(tableRow[6], inv);
                data[i].droppower = float.Parse(tableRow[7], inv);
                data[i].bounce = float.Parse(tableRow[8], inv);
                data[i].card = int.Parse(tableRow[9], inv);

                i++;
            }
        }

        // Setup card UI starting position:
        bscardstartpos = bscardimage.transform.position;
        // The left and right markers only supply target positions for the slide-in and are hidden
        // once read.
        bscardleftpos = bscardleft.transform.position;
        bscardrightpos = bscardright.transform.position;
        bscardleft.SetActive(false);
        bscardright.SetActive(false);
        // Starts the card hidden and parked at the position of side 0.
        hidebsCard();
    }

    /// <summary>
    /// -1 matches no ball, so the first bring-on call always fills the card.
    /// </summary>
    int bscardindex = -1;
    /// <summary>
    /// Index into UIController.sides giving the position the card slides out to and is parked at.
    /// </summary>
    int bsoffsideindex = 0;
    Vector3 bscardstartpos;

    Vector3 bscardleftpos;
    Vector3 bscardrightpos;

    int bsrightoffsideindex = 1;
    int bsleftoffsideindex = 0;

    public void populateProgressUIStats(int idx)
    {
        // "0.##" prints at most two decimals with no trailing zeros: 2 shows "2", 1.5 shows "1.5",
        // 1.234 shows "1.23".
        weighttext.text = string.Format("{0:0.##}", data[idx].weight);
        // Any value above 9999, including the float.MaxValue stored for negative CSV speeds, shows
        // as "????".
        if (data[idx].maxspeed > 9999f)
        {
            maxspeedtext.text = "????";
        }
        else
        {
            maxspeedtext.text = string.Format("{0:0.##}", data[idx].maxspeed);
        }

        coinmagnettext.text = string.Format("{0:0.##}", data[idx].coinmagnet);
        sidepowertext.text = string.Format("{0:0.##}", data[idx].sidepower);
        shieldstrengthtext.text = string.Format("{0:0.##}", data[idx].shieldstrength);
        droppowertext.text = string.Format("{0:0.##}", data[idx].droppower);

        setCard(idx);
    }

    public void setCard(int idx)
    {
        Image cardimg = cardimage.GetComponent<Image>();
        cardimg.sprite = cards[data[idx].card];

        // A positive bounce value shows the bounce badge on the card.
        if (data[idx].bounce > 0f)
        {
            cardbounce.SetActive(true);
        }
        else {
            cardbounce.SetActive(false);
        }
    }

    public void populateBallUIStats(int idx)
    {
        // Balls with a product code take their title from the purchase script; others use the ball
        // object's name.
        if (!string.IsNullOrEmpty(Singleton<BallSelection>.Instance.theballs_codes[idx]))
        {
            bsitemtext.text = Singleton<GameControl>.Instance.buyScript.GetProductTitle(Singleton<BallSelection>.Instance.theballs_codes[idx]);
        }
        else
        {
            bsitemtext.text = Singleton<BallSelection>.Instance.theballs[idx].name;
        }
        if (string.IsNullOrEmpty(bsitemtext.text))  // If nothing returned, e.g. invalid product code, then use name.
        {
            bsitemtext.text = Singleton<BallSelection>.Instance.theballs[idx].name;
        }
        bsweighttext.text = string.Format("{0:0.##}", data[idx].weight);
        if (data[idx].maxspeed > 9999f)
        {
            bsmaxspeedtext.text = "????";
        }
        else
        {
            bsmaxspeedtext.text = string.Format("{0:0.##}", data[idx].maxspeed);
        }
        
        bscoinmagnettext.text = string.Format("{0:0.##}", data[idx].coinmagnet);
        bssidepowertext.text = string.Format("{0:0.##}", data[idx].sidepower);
        bsshieldstrengthtext.text = string.Format("{0:0.##}", data[idx].shieldstrength);
        bsdroppowertext.text = string.Format("{0:0.##}", data[idx].droppower);

        setbsCard(idx);
    }

    public void setbsCard(int idx)
    {
        Image cardimg = bscardimage.GetComponent<Image>();
        cardimg.sprite = cards[data[idx].card];

        if (data[idx].bounce > 0f)
        {
            bscardbounce.SetActive(true);
        }
        else {
            bscardbounce.SetActive(false);
        }

        // Copies the chosen ball's mesh and material onto the preview ball that the UI render
        // camera draws.
        MeshFilter previewmeshfilter = bsuirenderball.GetComponent<MeshFilter>();
        Renderer previewrenderer = bsuirenderball.GetComponent<Renderer>();
        
        MeshFilter ballmeshfilter = Singleton<BallSelection>.Instance.theballs[idx].GetComponent<MeshFilter>();
        Renderer ballrenderer = Singleton<BallSelection>.Instance.theballs[idx].GetComponent<Renderer>();
        
        
        previewmeshfilter.mesh = ballmeshfilter.mesh;
        previewrenderer.material = ballrenderer.material;
        
        previewmeshfilter.sharedMesh = ballmeshfilter.mesh;
        previewrenderer.sharedMaterial = ballrenderer.material;

        setLock(idx);
    }

    public void setLock(int idx)
    {
        // A locked flag of exactly 1 shows the padlock; any other value hides it.
        if (Singleton<BallSelection>.Instance.theballs_locked[idx] == 1)
        {
            bspadlock.SetActive(true);
        }
        else
        {
            bspadlock.SetActive(false);
        }
    }

    public void showbsCard()
    {
        bscardimage.SetActive(true);
        bsuirenderball.SetActive(true);
        bsuirendercamera.SetActive(true);
    }

    public void hidebsCard()
    {
        bscardimage.SetActive(false);
        bsuirenderball.SetActive(false);
        bsuirendercamera.SetActive(false);

        // Parking the card at the last exit side means the next slide-in starts from there.
        bscardimage.transform.position = Singleton<UIController>.Instance.sides[bsoffsideindex].transform.position;
    }

    public void bringbsCardOnOff(bool bringon, int side, bool straightaway = false)
    {
        if (bringon)
        {
            
            // Reactivates the card, preview ball and camera on the first call after a hide.
            if (bscardimage.activeSelf == false)
            {
                showbsCard();
            }
            
            // Side 0 moves toward the left marker, any other value toward the right. Each call
            // covers 20% of the remaining distance, so repeated calls ease in: 10 units away
            // becomes 8, then 6.4.
            if (side == 0)
            {
                bscardimage.transform.position = Vector3.Lerp(bscardimage.transform.position, bscardleftpos, 0.2f);
            }
            else
            {
                bscardimage.transform.position = Vector3.Lerp(bscardimage.transform.position, bscardrightpos, 0.2f);
            }
            
            // The preview spins at 32 degrees per second about its vertical axis, unless the shown
            // index is 58.
            if (bscardindex != 58)
            {
                bsuirenderball.transform.Rotate(0f, -32f * Time.deltaTime, 0f);
            }
            
            // Refills the card only when the highlighted ball changes. It then points the preview
            // at the camera with LookAt and turns it 180 degrees about Y.
            if (bscardindex != Singleton<BallSelection>.Instance.getHighlightedIndex())
            {
                bscardindex = Singleton<BallSelection>.Instance.getHighlightedIndex();
                populateBallUIStats(bscardindex);
                bsuirenderball.transform.LookAt(bsuirendercamera.transform);
                bsuirenderball.transform.Rotate(0f, 180f, 0f);
            }
        }
        else
        {

            // Remembers the exit side so hidebsCard parks the card there.
            bsoffsideindex = side;
            
            bscardimage.transform.position = Vector3.Lerp(bscardimage.transform.position, Singleton<UIController>.Instance.sides[bsoffsideindex].transform.position, 0.2f);
            
            // straightaway skips the easing and snaps the card straight to the side.
            if (straightaway)
                bscardimage.transform.position = Singleton<UIController>.Instance.sides[bsoffsideindex].transform.position;
            
            // Hides the card once it is within 0.5 units. Comparing squared lengths against 0.25
            // avoids a square root: a distance of 0.4 gives 0.16 and hides.
            float sqrLen = (bscardimage.transform.position - Singleton<UIController>.Instance.sides[bsoffsideindex].transform.position).sqrMagnitude;
            float maxLen = 0.5f;
            if (sqrLen < maxLen * maxLen)
            {
                hidebsCard();
            }
        }
    }

    public void scaleProgressUIStats_Update()
    { 
    }

    //---------------------------------------------------------
    public struct sAttributes {
        /// <summary>
        /// One entry per ball, filled by Start from CSV columns 2 to 9 in this field order.
        /// </summary>
        public float weight;
        public float maxspeed;
        public float coinmagnet;
        public float sidepower;
        public float shieldstrength;
        public float droppower;
        public float bounce;
        /// <summary>
        /// Index into the cards sprite array.
        /// </summary>
        public int card;
    }
}
