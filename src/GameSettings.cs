/*
 * Holds the game's tunable scores, timers and vehicle speed values, and lets two in-game panels
 * edit, show and save them through PlayerPrefs. Each setting has a fixed index from 0 to 51,
 * shared by the label array, the PlayerPrefs key, the button array, the default-text array and
 * every switch statement; indices 0 to 32 are integers and 33 to 51 are floats. When the tweak
 * utility is on, Start first shows the starting values as defaults, then loads saved values or, on
 * a first run, writes the current ones out. Pressing a button selects an index and fills the
 * slider and input field from it. Edits then flow back through setValue or setValueFloat, which
 * update the field, its button label and its saved key together.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keep every setting at the same index everywhere. A new setting needs a _buttons entry, a
/// matching case in UpdateInputValue, UpdateSliderValue and the right setter, lines in
/// SetDefaultsText, SetAllButtonText, SetAllPlayerPrefs and Start, and one more element in uibutton
/// and defaulttext, all at the same position.
/// </summary>
public class GameSettings : Singleton<GameSettings>
{
    /// <summary>
    /// Master switch, read only in Start. When it is false, no saved values are loaded, Start
    /// writes nothing to PlayerPrefs and both panel buttons are hidden, so the fields keep their
    /// inspector values.
    /// </summary>
    public bool TweakUtilActive;
    /// <summary>
    /// The two panels toggled by tweakerButtonPressed and twerkerButtonPressed; each toggle hides
    /// the other panel, so at most one is left open.
    /// </summary>
    public GameObject tweakUI;
    public GameObject twerkUI;
    /// <summary>
    /// Must carry a Slider component. UpdateSliderValue fetches it on every call without a null
    /// check, so it must be assigned before any button or reset press.
    /// </summary>
    public GameObject slider;
    /// <summary>
    /// Shows the selected setting's value as text; UpdateInputValue does nothing while this is
    /// unassigned.
    /// </summary>
    public Text inputtext;

    public GameObject twerker_slider;
    public GameObject twerker_inputtext;

    /// <summary>
    /// Buttons that open the two panels; Start deactivates both when the utility is off, so both
    /// must be assigned even then.
    /// </summary>
    public GameObject tweakerbutton;
    public GameObject twerkerbutton;

    /// <summary>
    /// Index of the setting being edited. buttonPressed sets it and every slider and input path
    /// reads it. It starts at 0, so an edit made before any button press goes to start time.
    /// </summary>
    int buttonIdx;

    /// <summary>
    /// Needs at least 52 buttons in _buttons order. The first child of each button must carry the
    /// Text that shows its label and value.
    /// </summary>
    public Button[] uibutton;

    /// <summary>
    /// One text object per setting, in _buttons order, showing the value each setting held when
    /// Start ran; toggleShowDefaults shows or hides them all together.
    /// </summary>
    public GameObject[] defaulttext;

    /// <summary>
    /// These initializers are what SetDefaultsText shows. When saved values exist, Start replaces
    /// them, but only after the default texts have been filled.
    /// </summary>
    public int starttime = 30;
    public int trialtime = 60;

    public int wallPenalty = 4;
    public int wallBonus = 3;
    public int crossSectionBonus = 10;
    public int rimBonus = 10;
    public int skimBonus = 5;
    public int headbangBonus = 5;
    public int ballInTubeBonus = 3;
    public int bombBonusAccumulate = 3; 
    public int freakyPipeBonus = 3;
    public int tunnel1Bonus = 3;
    public int tunnel2Bonus = 3;
    public int tunnel3Bonus = 3;
    public int tunnel4Bonus1 = 3;
    public int tunnel4Bonus2 = 4;
    public int tunnel4Bonus3 = 5;

    public bool useBaddieGlobals = true;
    public int baddiePenalty = 1;
    public int baddieBonus = 1;


    public int hoopBonus = 3;

    public int basketBonus1 = 3;
    public int basketBonus2 = 5;
    public int basketBonus3 = 7;

    public int ballintubePenalty = 1;
    public int bombPenalty = 1;
    public int crossSectionPenalty = 1;
    public int hoopPenalty = 1;
    public int megatrapPenalty = 1;
    public int tunnel1Penalty = 1;
    public int tunnel2Penalty = 1;
    public int tunnel3Penalty = 1;
    public int tunnel4Penalty = 1;
    public int freakyPenalty = 1;

    /// <summary>
    /// Labels for the 52 settings, indexed 0 to 51. They double as PlayerPrefs key names and as
    /// button label prefixes. Renaming an entry changes its storage key, so a value saved under the
    /// old text is no longer found and loads as PlayerPrefs' missing-key default of 0.
    /// </summary>
    static string[] _buttons = new string[]
   {"Start Time", "Trial Time", "Wall Penalty",
   "Wall Bonus", "Section Bonus", "Rim Bonus", "Skim Bonus",
   "Head Banger Bonus", "Ball In Tube Bonus", "Bomb Bonus",
   "Freaky Pipe Bonus", "Tunnel 1 Bonus =", "Tunnel 2 Bonus =", "Tunnel 3 Bonus ="
   ,"Tunnel 4 Bonus 1 =", "Tunnel 4 Bonus 2 =", "Tunnel 4 Bonus 3 =","Baddie Penalty",
   "Baddie Bonus", "Hoop Bonus", "Basket 1 Bonus =","Basket 2 Bonus =","Basket 3 Bonus ="
   ,"Ball In Tube Penalty","Bomb Penalty","Cross Section Penalty","Hoop Penalty",
   "Mega Trap Penalty","Tunnel 1 Penalty =", "Tunnel 2 Penalty =", "Tunnel 3 Penalty ="
   ,"Tunnel 4 Penalty =","Freaky Pipe Penalty =", "Taxi Minspeed", "Taxi Maxspeed", "Car Minspeed", "Car Maxspeed", 
   "Sportscar MinSpeed", "Sportscar MaxSpeed", "Van Minspeed", "Van Maxspeed", "Tractor Minspeed", 
   "Tractor Maxspeed", "Truck Minspeed", "Truck Maxspeed", "Bus Minspeed", "Bus Maxspeed", "Caravan Minspeed", 
   "Caravan Maxspeed", "Min Start Point", "Max Start Point", "Travel Distance"};

    /// <summary>
    /// Float settings, stored in min and max pairs at indices 33 to 48. The float input callbacks
    /// write them through setValueFloat, and resetTwerkerPressed sets every min to 10 and every max
    /// to 20.
    /// </summary>
    public float SV01_Minspeed = 2.0f;
    public float SV01_Maxspeed = 6.0f;

    public float SV02_Minspeed = 2.0f;
    public float SV02_Maxspeed = 6.0f;

    public float SV03_Minspeed = 2.0f;
    public float SV03_Maxspeed = 6.0f;

    public float MV01_Minspeed = 2.0f;
    public float MV01_Maxspeed = 6.0f;

    public float MV02_Minspeed = 2.0f;
    public float MV02_Maxspeed = 6.0f;

    public float LV01_Minspeed = 2.0f;
    public float LV01_Maxspeed = 6.0f;

    public float LV02_Minspeed = 2.0f;
    public float LV02_Maxspeed = 6.0f;

    public float LV03_Minspeed = 2.0f;
    public float LV03_Maxspeed = 6.0f;

    /// <summary>
    /// Indices 49, 50 and 51. resetTwerkerPressed restores these three to the same 16, 32 and 128
    /// given here.
    /// </summary>
    public float Vehicle_MinStart = 16.0f;
    public float Vehicle_MaxStart = 32.0f;
    public float Vehicle_TravelDist = 128.0f;

    // Use this for initialization
    void Start()
    {
        // Every load, save and label step in Start happens only inside this branch.
        if (TweakUtilActive)
        {
            // Runs before the PlayerPrefs load below, so the default texts capture the inspector
            // or initializer values rather than values saved in an earlier session.
            SetDefaultsText();

            // SetAllPlayerPrefs stores 3 under this key, so a value above 2 means a full set has
            // been saved. A missing key reads as 0, which sends a first run to the else branch.
            // The GetInt and GetFloat calls below also return 0 for any key that is absent.
            if (PlayerPrefs.GetInt("GameSettings") > 2)
            {
                // Integer settings 0 to 32 load in _buttons order. Each index must match the one
                // SetAllPlayerPrefs writes with, or values end up in the wrong fields.
                starttime = PlayerPrefs.GetInt(_buttons[0]);
                trialtime = PlayerPrefs.GetInt(_buttons[1]);
                wallPenalty = PlayerPrefs.GetInt(_buttons[2]);
                wallBonus = PlayerPrefs.GetInt(_buttons[3]);
                crossSectionBonus = PlayerPrefs.GetInt(_buttons[4]);
                rimBonus = PlayerPrefs.GetInt(_buttons[5]);
                skimBonus = PlayerPrefs.GetInt(_buttons[6]);
                headbangBonus = PlayerPrefs.GetInt(_buttons[7]);
                ballInTubeBonus = PlayerPrefs.GetInt(_buttons[8]);
                bombBonusAccumulate = PlayerPrefs.GetInt(_buttons[9]);
                freakyPipeBonus = PlayerPrefs.GetInt(_buttons[10]);
                tunnel1Bonus = PlayerPrefs.GetInt(_buttons[11]);
                tunnel2Bonus = PlayerPrefs.GetInt(_buttons[12]);
                tunnel3Bonus = PlayerPrefs.GetInt(_buttons[13]);
                tunnel4Bonus1 = PlayerPrefs.GetInt(_buttons[14]);
                tunnel4Bonus2 = PlayerPrefs.GetInt(_buttons[15]);
                tunnel4Bonus3 = PlayerPrefs.GetInt(_buttons[16]);
                baddiePenalty = PlayerPrefs.GetInt(_buttons[17]);
                baddieBonus = PlayerPrefs.GetInt(_buttons[18]);
                hoopBonus = PlayerPrefs.GetInt(_buttons[19]);
                basketBonus1 = PlayerPrefs.GetInt(_buttons[20]);
                basketBonus2 = PlayerPrefs.GetInt(_buttons[21]);
                basketBonus3 = PlayerPrefs.GetInt(_buttons[22]);
                ballintubePenalty = PlayerPrefs.GetInt(_buttons[23]);
                bombPenalty = PlayerPrefs.GetInt(_buttons[24]);
                crossSectionPenalty = PlayerPrefs.GetInt(_buttons[25]);
                hoopPenalty = PlayerPrefs.GetInt(_buttons[26]);
                megatrapPenalty = PlayerPrefs.GetInt(_buttons[27]);
                tunnel1Penalty = PlayerPrefs.GetInt(_buttons[28]);
                tunnel2Penalty = PlayerPrefs.GetInt(_buttons[29]);
                tunnel3Penalty = PlayerPrefs.GetInt(_buttons[30]);
                tunnel4Penalty = PlayerPrefs.GetInt(_buttons[31]);
                freakyPenalty = PlayerPrefs.GetInt(_buttons[32]);


                // Indices 33 to 51 are read with GetFloat to match the SetFloat calls that stored
                // them.
                SV01_Minspeed = PlayerPrefs.GetFloat(_buttons[33]);
                SV01_Maxspeed = PlayerPrefs.GetFloat(_buttons[34]);

                SV02_Minspeed = PlayerPrefs.GetFloat(_buttons[35]);
                SV02_Maxspeed = PlayerPrefs.GetFloat(_buttons[36]);

                SV03_Minspeed = PlayerPrefs.GetFloat(_buttons[37]);
                SV03_Maxspeed = PlayerPrefs.GetFloat(_buttons[38]);

                MV01_Minspeed = PlayerPrefs.GetFloat(_buttons[39]);
                MV01_Maxspeed = PlayerPrefs.GetFloat(_buttons[40]);

                MV02_Minspeed = PlayerPrefs.GetFloat(_buttons[41]);
                MV02_Maxspeed = PlayerPrefs.GetFloat(_buttons[42]);

                LV01_Minspeed = PlayerPrefs.GetFloat(_buttons[43]);
                LV01_Maxspeed = PlayerPrefs.GetFloat(_buttons[44]);

                LV02_Minspeed = PlayerPrefs.GetFloat(_buttons[45]);
                LV02_Maxspeed = PlayerPrefs.GetFloat(_buttons[46]);

                LV03_Minspeed = PlayerPrefs.GetFloat(_buttons[47]);
                LV03_Maxspeed = PlayerPrefs.GetFloat(_buttons[48]);

                // The vehicle start and distance values load last, at indices 49 to 51.
                Vehicle_MinStart = PlayerPrefs.GetFloat(_buttons[49]);
                Vehicle_MaxStart = PlayerPrefs.GetFloat(_buttons[50]);
                Vehicle_TravelDist = PlayerPrefs.GetFloat(_buttons[51]);
            }
            else
            {
                // First run: the current field values are saved together with the marker, so the
                // next Start takes the load branch.
                SetAllPlayerPrefs();
            }

            // Labels are written after the load or save so they show the values now in effect.
            SetAllButtonText();
        }
        else
        {
            // The utility is off, so neither panel can be opened from these buttons.
            tweakerbutton.SetActive(false);
            twerkerbutton.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Slider callback. The cast truncates toward zero, so 7.9 becomes 7 and -0.5 becomes 0. The
    /// result goes only to setValue, which returns without change while a float setting, index 33
    /// or above, is selected.
    /// </summary>
    public void sliderPressed(float val)
    {
        setValue((int)val);
    }

    /// <summary>
    /// Selects which setting the slider and input field edit, then fills both from it. For example,
    /// buttonPressed(3) moves the slider to wallBonus, 3 by default, and sets the input text to
    /// "3".
    /// </summary>
    public void buttonPressed(int idx)
    {
        // Stored before the two refresh calls, because both of them switch on buttonIdx.
        buttonIdx = idx;
        // idx is not range-checked. An index outside 0 to 51 falls to the default cases here and
        // in both setters, so nothing is shown or changed.
        UpdateSliderValue();
        UpdateInputValue();
    }

    /// <summary>
    /// Writes the selected setting's value into the input text with ToString. Floats format in the
    /// current culture, so 2.5 may show as "2,5", and float.TryParse reads it back under that same
    /// culture.
    /// </summary>
    void UpdateInputValue()
    {
        // inputtext may be left unassigned; buttonPressed then refreshes only the slider.
        if (inputtext != null)
        {
            // One case per index, in _buttons order, matching the cases in UpdateSliderValue.
            switch (buttonIdx)
            {
                case 0:
                    inputtext.text = starttime.ToString();
                    break;
                case 1:
                    inputtext.text = trialtime.ToString();
                    break;
                case 2:
                    inputtext.text = wallPenalty.ToString();
                    break;
                case 3:
                    inputtext.text = wallBonus.ToString();
                    break;
                case 4:
                    inputtext.text = crossSectionBonus.ToString();
                    break;
                case 5:
                    inputtext.text = rimBonus.ToString();
                    break;
                case 6:
                    inputtext.text = skimBonus.ToString();
                    break;
                case 7:
                    inputtext.text = headbangBonus.ToString();
                    break;
                case 8:
                    inputtext.text = ballInTubeBonus.ToString();
                    break;
                case 9:
                    inputtext.text = bombBonusAccumulate.ToString();
                    break;
                case 10:
                    inputtext.text = freakyPipeBonus.ToString();
                    break;
                case 11:
                    inputtext.text = tunnel1Bonus.ToString();
                    break;
                case 12:
                    inputtext.text = tunnel2Bonus.ToString();
                    break;
                case 13:
                    inputtext.text = tunnel3Bonus.ToString();
                    break;
                case 14:
                    inputtext.text = tunnel4Bonus1.ToString();
                    break;
                case 15:
                    inputtext.text = tunnel4Bonus2.ToString();
                    break;
                case 16:
                    inputtext.text = tunnel4Bonus3.ToString();
                    break;
                case 17:
                    inputtext.text = baddiePenalty.ToString();
                    break;
                case 18:
                    inputtext.text = baddieBonus.ToString();
                    break;
                case 19:
                    inputtext.text = hoopBonus.ToString();
                    break;
                case 20:
                    inputtext.text = basketBonus1.ToString();
                    break;
                case 21:
                    inputtext.text = basketBonus2.ToString();
                    break;
                case 22:
                    inputtext.text = basketBonus3.ToString();
                    break;
                case 23:
                    inputtext.text = ballintubePenalty.ToString();
                    break;
                case 24:
                    inputtext.text = bombPenalty.ToString();
                    break;
                case 25:
                    inputtext.text = crossSectionPenalty.ToString();
                    break;
                case 26:
                    inputtext.text = hoopPenalty.ToString();
                    break;
                case 27:
                    inputtext.text = megatrapPenalty.ToString();
                    break;
                case 28:
                    inputtext.text = tunnel1Penalty.ToString();
                    break;
                case 29:
                    inputtext.text = tunnel2Penalty.ToString();
                    break;
                case 30:
                    inputtext.text = tunnel3Penalty.ToString();
                    break;
                case 31:
                    inputtext.text = tunnel4Penalty.ToString();
                    break;
                case 32:
                    inputtext.text = freakyPenalty.ToString();
                    break;

                // Float settings. ToString drops trailing zeros, so 2.0f shows as "2" and 6.5f as
                // "6.5".
                case 33:
                    inputtext.text = SV01_Minspeed.ToString();
                    break;
                case 34:
                    inputtext.text = SV01_Maxspeed.ToString();
                    break;

                case 35:
                    inputtext.text = SV02_Minspeed.ToString();
                    break;
                case 36:
                    inputtext.text = SV02_Maxspeed.ToString();
                    break;

                case 37:
                    inputtext.text = SV03_Minspeed.ToString();
                    break;
                case 38:
                    inputtext.text = SV03_Maxspeed.ToString();
                    break;

                case 39:
                    inputtext.text = MV01_Minspeed.ToString();
                    break;
                case 40:
                    inputtext.text = MV01_Maxspeed.ToString();
                    break;

                case 41:
                    inputtext.text = MV02_Minspeed.ToString();
                    break;
                case 42:
                    inputtext.text = MV02_Maxspeed.ToString();
                    break;

                case 43:
                    inputtext.text = LV01_Minspeed.ToString();
                    break;
                case 44:
                    inputtext.text = LV01_Maxspeed.ToString();
                    break;

                case 45:
                    inputtext.text = LV02_Minspeed.ToString();
                    break;
                case 46:
                    inputtext.text = LV02_Maxspeed.ToString();
                    break;

                case 47:
                    inputtext.text = LV03_Minspeed.ToString();
                    break;
                case 48:
                    inputtext.text = LV03_Maxspeed.ToString();
                    break;

                case 49:
                    inputtext.text = Vehicle_MinStart.ToString();
                    break;
                case 50:
                    inputtext.text = Vehicle_MaxStart.ToString();
                    break;
                case 51:
                    inputtext.text = Vehicle_TravelDist.ToString();
                    break;

                // Unknown index: the text is left as it was.
                default:
                    break;

            }
        }

    }

    /// <summary>
    /// Moves the slider to the selected setting's value. Unity's Slider clamps an assigned value to
    /// its own min and max, and rounds it when whole numbers are enabled, so a setting outside the
    /// slider's range shows at the nearest end.
    /// </summary>
    void UpdateSliderValue()
    {
        // Fetched on every call, so a Slider must be on the GameObject whenever a button or reset
        // is pressed.
        Slider sld = slider.GetComponent<Slider>();
        switch (buttonIdx)
        {
            case 0:
                sld.value = starttime;
                break;
            case 1:
                sld.value = trialtime;
                break;
            case 2:
                sld.value = wallPenalty;
                break;
            case 3:
                sld.value = wallBonus;
                break;
            case 4:
                sld.value = crossSectionBonus;
                break;
            case 5:
                sld.value = rimBonus;
                break;
            case 6:
                sld.value = skimBonus;
                break;
            case 7:
                sld.value = headbangBonus;
                break;
            case 8:
                sld.value = ballInTubeBonus;
                break;
            case 9:
                sld.value = bombBonusAccumulate;
                break;
            case 10:
                sld.value = freakyPipeBonus;
                break;
            case 11:
                sld.value = tunnel1Bonus;
                break;
            case 12:
                sld.value = tunnel2Bonus;
                break;
            case 13:
                sld.value = tunnel3Bonus;
                break;
            case 14:
                sld.value = tunnel4Bonus1;
                break;
            case 15:
                sld.value = tunnel4Bonus2;
                break;
            case 16:
                sld.value = tunnel4Bonus3;
                break;
            case 17:
                sld.value = baddiePenalty;
                break;
            case 18:
                sld.value = baddieBonus;
                break;
            case 19:
                sld.value = hoopBonus;
                break;
            case 20:
                sld.value = basketBonus1;
                break;
            case 21:
                sld.value = basketBonus2;
                break;
            case 22:
                sld.value = basketBonus3;
                break;
            case 23:
                sld.value = ballintubePenalty;
                break;
            case 24:
                sld.value = bombPenalty;
                break;
            case 25:
                sld.value = crossSectionPenalty;
                break;
            case 26:
                sld.value = hoopPenalty;
                break;
            case 27:
                sld.value = megatrapPenalty;
                break;
            case 28:
                sld.value = tunnel1Penalty;
                break;
            case 29:
                sld.value = tunnel2Penalty;
                break;
            case 30:
                sld.value = tunnel3Penalty;
                break;
            case 31:
                sld.value = tunnel4Penalty;
                break;
            case 32:
                sld.value = freakyPenalty;
                break;

            // Float settings go in unchanged; a slider set to whole numbers shows them rounded.
            case 33:
                sld.value = SV01_Minspeed;
                break;
            case 34:
                sld.value = SV01_Maxspeed;
                break;

            case 35:
                sld.value = SV02_Minspeed;
                break;
            case 36:
                sld.value = SV02_Maxspeed;
                break;

            case 37:
                sld.value = SV03_Minspeed;
                break;
            case 38:
                sld.value = SV03_Maxspeed;
                break;

            case 39:
                sld.value = MV01_Minspeed;
                break;
            case 40:
                sld.value = MV01_Maxspeed;
                break;

            case 41:
                sld.value = MV02_Minspeed;
                break;
            case 42:
                sld.value = MV02_Maxspeed;
                break;

            case 43:
                sld.value = LV01_Minspeed;
                break;
            case 44:
                sld.value = LV01_Maxspeed;
                break;

            case 45:
                sld.value = LV02_Minspeed;
                break;
            case 46:
                sld.value = LV02_Maxspeed;
                break;

            case 47:
                sld.value = LV03_Minspeed;
                break;
            case 48:
                sld.value = LV03_Maxspeed;
                break;


            case 49:
                sld.value = Vehicle_MinStart;
                break;
            case 50:
                sld.value = Vehicle_MaxStart;
                break;
            case 51:
                sld.value = Vehicle_TravelDist;
                break;
            // Unknown index: the slider stays where it was.
            default:
                break;
        }
    }

    /// <summary>
    /// Opens or closes the tweak panel. Either way the twerk panel is hidden, so only one panel can
    /// be open. Opening sets Time.timeScale to 0, freezing scaled time; closing sets it to 1,
    /// whatever it was before opening.
    /// </summary>
    public void tweakerButtonPressed()
    {
        // The panel's own activeSelf picks the branch, so a panel activated in the editor counts
        // as open and the first press closes it.
        if (tweakUI.activeSelf)
        {
            twerkUI.SetActive(false);
            tweakUI.SetActive(false);
            Time.timeScale = 1.0f;
        }
        else
        {
            twerkUI.SetActive(false);
            tweakUI.SetActive(true);
            // Scaled time stops while settings are edited; unscaled time and UI input keep
            // running.
            Time.timeScale = 0.0f;
        }
    }

    /// <summary>
    /// Mirror of tweakerButtonPressed for the twerk panel. Opening one panel while the other is
    /// open switches straight to it, and timeScale stays at 0.
    /// </summary>
    public void twerkerButtonPressed()
    {
        if (twerkUI.activeSelf)
        {
            tweakUI.SetActive(false);
            twerkUI.SetActive(false);
            Time.timeScale = 1.0f;
        }
        else
        {
            tweakUI.SetActive(false);
            twerkUI.SetActive(true);
            Time.timeScale = 0.0f;
        }
    }

    /// <summary>
    /// Resets every vehicle setting, indices 33 to 51: each min speed to 10, each max speed to 20,
    /// and the start and distance values to 16, 32 and 128. The integer settings are left alone.
    /// </summary>
    public void resetTwerkerPressed()
    {
        SV01_Minspeed = 10.0f;
        SV01_Maxspeed = 20.0f;

        SV02_Minspeed = 10.0f;
        SV02_Maxspeed = 20.0f;

        SV03_Minspeed = 10.0f;
        SV03_Maxspeed = 20.0f;

        MV01_Minspeed = 10.0f;
        MV01_Maxspeed = 20.0f;

        MV02_Minspeed = 10.0f;
        MV02_Maxspeed = 20.0f;

        LV01_Minspeed = 10.0f;
        LV01_Maxspeed = 20.0f;

        LV02_Minspeed = 10.0f;
        LV02_Maxspeed = 20.0f;

        LV03_Minspeed = 10.0f;
        LV03_Maxspeed = 20.0f;

        Vehicle_MinStart = 16.0f;
        Vehicle_MaxStart = 32.0f;
        Vehicle_TravelDist = 128.0f;

        // Labels are rewritten, the slider is moved to the value at the current index, and every
        // key is saved again, including the marker.
        SetAllButtonText();
        UpdateSliderValue();
        SetAllPlayerPrefs();
    }

    /// <summary>
    /// Restores integer settings 0 to 32 to the fixed numbers written here, not to the field
    /// initializers; crossSectionBonus and rimBonus come back as 8. The vehicle floats and
    /// useBaddieGlobals are left as they are.
    /// </summary>
    public void resetDefaultsPressed()
    {
        starttime = 30;
        trialtime = 60;

        wallPenalty = 4;
        wallBonus = 3;
        crossSectionBonus = 8;
        rimBonus = 8;
        skimBonus = 5;
        headbangBonus = 5;
        ballInTubeBonus = 3;
        bombBonusAccumulate = 3;
        freakyPipeBonus = 3;
        tunnel1Bonus = 3;
        tunnel2Bonus = 3;
        tunnel3Bonus = 3;
        tunnel4Bonus1 = 3;
        tunnel4Bonus2 = 4;
        tunnel4Bonus3 = 5;

        baddiePenalty = 1;
        baddieBonus = 1;

        hoopBonus = 3;

        basketBonus1 = 3;
        basketBonus2 = 5;
        basketBonus3 = 7;

        ballintubePenalty = 1;
        bombPenalty = 1;
        crossSectionPenalty = 1;
        hoopPenalty = 1;
        megatrapPenalty = 1;
        tunnel1Penalty = 1;
        tunnel2Penalty = 1;
        tunnel3Penalty = 1;
        tunnel4Penalty = 1;
        freakyPenalty = 1;

        // Same refresh order as resetTwerkerPressed, so labels, slider and stored keys all show
        // the restored values.
        SetAllButtonText();
        UpdateSliderValue();
        SetAllPlayerPrefs();
    }

    /// <summary>
    /// The first element's state decides for the whole set. If it is active every element is
    /// hidden, otherwise every element is shown, so mixed states are brought back in line.
    /// defaulttext must hold at least one element.
    /// </summary>
    public void toggleShowDefaults()
    {
        if (defaulttext[0].activeSelf)
        {
            for (int i = 0; i < defaulttext.Length; i++)
            {
                defaulttext[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < defaulttext.Length; i++)
            {
                defaulttext[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Called once from Start, before saved values load, so each text shows what its field held
    /// then. Later edits and resets do not change these texts.
    /// </summary>
    void SetDefaultsText()
    {
        // Every element up to index 51 must exist and carry a Text component. Otherwise the
        // indexing or the text assignment throws and the rest of Start does not run.
        Text text = defaulttext[0].GetComponent<Text>();
        text.text = starttime.ToString();

        text = defaulttext[1].GetComponent<Text>();
        text.text = trialtime.ToString();

        text = defaulttext[2].GetComponent<Text>();
        text.text = wallPenalty.ToString();

        text = defaulttext[3].GetComponent<Text>();
        text.text = wallBonus.ToString();

        text = defaulttext[4].GetComponent<Text>();
        text.text = crossSectionBonus.ToString();

        text = defaulttext[5].GetComponent<Text>();
        text.text = rimBonus.ToString();

        text = defaulttext[6].GetComponent<Text>();
        text.text = skimBonus.ToString();

        text = defaulttext[7].GetComponent<Text>();
        text.text = headbangBonus.ToString();

        text = defaulttext[8].GetComponent<Text>();
        text.text = ballInTubeBonus.ToString();

        text = defaulttext[9].GetComponent<Text>();
        text.text = bombBonusAccumulate.ToString();

        text = defaulttext[10].GetComponent<Text>();
        text.text = freakyPipeBonus.ToString();

        text = defaulttext[11].GetComponent<Text>();
        text.text = tunnel1Bonus.ToString();

        text = defaulttext[12].GetComponent<Text>();
        text.text = tunnel2Bonus.ToString();

        text = defaulttext[13].GetComponent<Text>();
        text.text = tunnel3Bonus.ToString();

        text = defaulttext[14].GetComponent<Text>();
        text.text = tunnel4Bonus1.ToString();

        text = defaulttext[15].GetComponent<Text>();
        text.text = tunnel4Bonus2.ToString();

        text = defaulttext[16].GetComponent<Text>();
        text.text = tunnel4Bonus3.ToString();

        text = defaulttext[17].GetComponent<Text>();
        text.text = baddiePenalty.ToString();

        text = defaulttext[18].GetComponent<Text>();
        text.text = baddieBonus.ToString();

        text = defaulttext[19].GetComponent<Text>();
        text.text = hoopBonus.ToString();

        text = defaulttext[20].GetComponent<Text>();
        text.text = basketBonus1.ToString();

        text = defaulttext[21].GetComponent<Text>();
        text.text = basketBonus2.ToString();

        text = defaulttext[22].GetComponent<Text>();
        text.text = basketBonus3.ToString();

        text = defaulttext[23].GetComponent<Text>();
        text.text = ballintubePenalty.ToString();

        text = defaulttext[24].GetComponent<Text>();
        text.text = bombPenalty.ToString();

        text = defaulttext[25].GetComponent<Text>();
        text.text = crossSectionPenalty.ToString();

        text = defaulttext[26].GetComponent<Text>();
        text.text = hoopPenalty.ToString();

        text = defaulttext[27].GetComponent<Text>();
        text.text = megatrapPenalty.ToString();

        text = defaulttext[28].GetComponent<Text>();
        text.text = tunnel1Penalty.ToString();

        text = defaulttext[29].GetComponent<Text>();
        text.text = tunnel2Penalty.ToString();

        text = defaulttext[30].GetComponent<Text>();
        text.text = tunnel3Penalty.ToString();

        text = defaulttext[31].GetComponent<Text>();
        text.text = tunnel4Penalty.ToString();

        text = defaulttext[32].GetComponent<Text>();
        text.text = freakyPenalty.ToString();

        text = defaulttext[33].GetComponent<Text>();
        text.text = SV01_Minspeed.ToString();

        text = defaulttext[34].GetComponent<Text>();
        text.text = SV01_Maxspeed.ToString();

        text = defaulttext[35].GetComponent<Text>();
        text.text = SV02_Minspeed.ToString();

        text = defaulttext[36].GetComponent<Text>();
        text.text = SV02_Maxspeed.ToString();

        text = defaulttext[37].GetComponent<Text>();
        text.text = SV03_Minspeed.ToString();

        text = defaulttext[38].GetComponent<Text>();
        text.text = SV03_Maxspeed.ToString();

        text = defaulttext[39].GetComponent<Text>();
        text.text = MV01_Minspeed.ToString();

        text = defaulttext[40].GetComponent<Text>();
        text.text = MV01_Maxspeed.ToString();

        text = defaulttext[41].GetComponent<Text>();
        text.text = MV02_Minspeed.ToString();

        text = defaulttext[42].GetComponent<Text>();
        text.text = MV02_Maxspeed.ToString();

        text = defaulttext[43].GetComponent<Text>();
        text.text = LV01_Minspeed.ToString();

        text = defaulttext[44].GetComponent<Text>();
        text.text = LV01_Maxspeed.ToString();

        text = defaulttext[45].GetComponent<Text>();
        text.text = LV02_Minspeed.ToString();

        text = defaulttext[46].GetComponent<Text>();
        text.text = LV02_Maxspeed.ToString();

        text = defaulttext[47].GetComponent<Text>();
        text.text = LV03_Minspeed.ToString();

        text = defaulttext[48].GetComponent<Text>();
        text.text = LV03_Maxspeed.ToString();


        // Vehicle start and distance values, indices 49 to 51, close the list.
        text = defaulttext[49].GetComponent<Text>();
        text.text = Vehicle_MinStart.ToString();

        text = defaulttext[50].GetComponent<Text>();
        text.text = Vehicle_MaxStart.ToString();

        text = defaulttext[51].GetComponent<Text>();
        text.text = Vehicle_TravelDist.ToString();

    }

    /// <summary>
    /// Writes every setting under its _buttons key, plus the marker that Start checks. Called on a
    /// first run and after either reset; single edits save only their own key through the setters.
    /// </summary>
    void SetAllPlayerPrefs()
    {
        // Start loads only when this marker is above 2; writing 3 lets the next session read the
        // values back.
        PlayerPrefs.SetInt("GameSettings", 3);

        // Integer settings by index; this order must match the GetInt calls in Start.
        PlayerPrefs.SetInt(_buttons[0], starttime);
        PlayerPrefs.SetInt(_buttons[1], trialtime);
        PlayerPrefs.SetInt(_buttons[2], wallPenalty);
        PlayerPrefs.SetInt(_buttons[3], wallBonus);
        PlayerPrefs.SetInt(_buttons[4], crossSectionBonus);
        PlayerPrefs.SetInt(_buttons[5], rimBonus);
        PlayerPrefs.SetInt(_buttons[6], skimBonus);
        PlayerPrefs.SetInt(_buttons[7], headbangBonus);
        PlayerPrefs.SetInt(_buttons[8], ballInTubeBonus);
        PlayerPrefs.SetInt(_buttons[9], bombBonusAccumulate);
        PlayerPrefs.SetInt(_buttons[10], freakyPipeBonus);
        PlayerPrefs.SetInt(_buttons[11], tunnel1Bonus);
        PlayerPrefs.SetInt(_buttons[12], tunnel2Bonus);
        PlayerPrefs.SetInt(_buttons[13], tunnel3Bonus);
        PlayerPrefs.SetInt(_buttons[14], tunnel4Bonus1);
        PlayerPrefs.SetInt(_buttons[15], tunnel4Bonus2);
        PlayerPrefs.SetInt(_buttons[16], tunnel4Bonus3);
        PlayerPrefs.SetInt(_buttons[17], baddiePenalty);
        PlayerPrefs.SetInt(_buttons[18], baddieBonus);
        PlayerPrefs.SetInt(_buttons[19], hoopBonus);
        PlayerPrefs.SetInt(_buttons[20], basketBonus1);
        PlayerPrefs.SetInt(_buttons[21], basketBonus2);
        PlayerPrefs.SetInt(_buttons[22], basketBonus3);
        PlayerPrefs.SetInt(_buttons[23], ballintubePenalty);
        PlayerPrefs.SetInt(_buttons[24], bombPenalty);
        PlayerPrefs.SetInt(_buttons[25], crossSectionPenalty);
        PlayerPrefs.SetInt(_buttons[26], hoopPenalty);
        PlayerPrefs.SetInt(_buttons[27], megatrapPenalty);
        PlayerPrefs.SetInt(_buttons[28], tunnel1Penalty);
        PlayerPrefs.SetInt(_buttons[29], tunnel2Penalty);
        PlayerPrefs.SetInt(_buttons[30], tunnel3Penalty);
        PlayerPrefs.SetInt(_buttons[31], tunnel4Penalty);
        PlayerPrefs.SetInt(_buttons[32], freakyPenalty);

        // Float settings use SetFloat so that GetFloat in Start reads them back.
        PlayerPrefs.SetFloat(_buttons[33], SV01_Minspeed);
        PlayerPrefs.SetFloat(_buttons[34], SV01_Maxspeed);

        PlayerPrefs.SetFloat(_buttons[35], SV02_Minspeed);
        PlayerPrefs.SetFloat(_buttons[36], SV02_Maxspeed);

        PlayerPrefs.SetFloat(_buttons[37], SV03_Minspeed);
        PlayerPrefs.SetFloat(_buttons[38], SV03_Maxspeed);

        PlayerPrefs.SetFloat(_buttons[39], MV01_Minspeed);
        PlayerPrefs.SetFloat(_buttons[40], MV01_Maxspeed);

        PlayerPrefs.SetFloat(_buttons[41], MV02_Minspeed);
        PlayerPrefs.SetFloat(_buttons[42], MV02_Maxspeed);

        PlayerPrefs.SetFloat(_buttons[43], LV01_Minspeed);
        PlayerPrefs.SetFloat(_buttons[44], LV01_Maxspeed);

        PlayerPrefs.SetFloat(_buttons[45], LV02_Minspeed);
        PlayerPrefs.SetFloat(_buttons[46], LV02_Maxspeed);

        PlayerPrefs.SetFloat(_buttons[47], LV03_Minspeed);
        PlayerPrefs.SetFloat(_buttons[48], LV03_Maxspeed);

        PlayerPrefs.SetFloat(_buttons[49], Vehicle_MinStart);
        PlayerPrefs.SetFloat(_buttons[50], Vehicle_MaxStart);
        PlayerPrefs.SetFloat(_buttons[51], Vehicle_TravelDist);
    }

    /// <summary>
    /// Writes "label value" into every button, such as "Start Time 30", or "Tunnel 1 Bonus = 3" for
    /// labels that end in an equals sign. Called from Start and from both resets.
    /// </summary>
    void SetAllButtonText()
    {
        // Each button's label Text is its first child, found with GetChild(0); a button with no
        // child throws here.
        Text buttText = uibutton[0].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[0] + " " + starttime.ToString();

        buttText = uibutton[1].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[1] + " " + trialtime.ToString();

        buttText = uibutton[2].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[2] + " " + wallPenalty.ToString();

        buttText = uibutton[3].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[3] + " " + wallBonus.ToString();

        buttText = uibutton[4].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[4] + " " + crossSectionBonus.ToString();

        buttText = uibutton[5].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[5] + " " + rimBonus.ToString();

        buttText = uibutton[6].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[6] + " " + skimBonus.ToString();

        buttText = uibutton[7].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[7] + " " + headbangBonus.ToString();

        buttText = uibutton[8].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[8] + " " + ballInTubeBonus.ToString();

        buttText = uibutton[9].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[9] + " " + bombBonusAccumulate.ToString();

        buttText = uibutton[10].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[10] + " " + freakyPipeBonus.ToString();

        buttText = uibutton[11].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[11] + " " + tunnel1Bonus.ToString();

        buttText = uibutton[12].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[12] + " " + tunnel2Bonus.ToString();

        buttText = uibutton[13].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[13] + " " + tunnel3Bonus.ToString();

        buttText = uibutton[14].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[14] + " " + tunnel4Bonus1.ToString();

        buttText = uibutton[15].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[15] + " " + tunnel4Bonus2.ToString();

        buttText = uibutton[16].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[16] + " " + tunnel4Bonus3.ToString();

        buttText = uibutton[17].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[17] + " " + baddiePenalty.ToString();

        buttText = uibutton[18].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[18] + " " + baddieBonus.ToString();

        buttText = uibutton[19].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[19] + " " + hoopBonus.ToString();

        buttText = uibutton[20].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[20] + " " + basketBonus1.ToString();

        buttText = uibutton[21].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[21] + " " + basketBonus2.ToString();

        buttText = uibutton[22].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[22] + " " + basketBonus3.ToString();

        buttText = uibutton[23].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[23] + " " + ballintubePenalty.ToString();

        buttText = uibutton[24].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[24] + " " + bombPenalty.ToString();

        buttText = uibutton[25].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[25] + " " + crossSectionPenalty.ToString();

        buttText = uibutton[26].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[26] + " " + hoopPenalty.ToString();

        buttText = uibutton[27].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[27] + " " + megatrapPenalty.ToString();

        buttText = uibutton[28].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[28] + " " + tunnel1Penalty.ToString();

        buttText = uibutton[29].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[29] + " " + tunnel2Penalty.ToString();

        buttText = uibutton[30].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[30] + " " + tunnel3Penalty.ToString();

        buttText = uibutton[31].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[31] + " " + tunnel4Penalty.ToString();

        buttText = uibutton[32].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[32] + " " + freakyPenalty.ToString();

        buttText = uibutton[33].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[33] + " " + SV01_Minspeed.ToString();

        buttText = uibutton[34].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[34] + " " + SV01_Maxspeed.ToString();

        buttText = uibutton[35].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[35] + " " + SV02_Minspeed.ToString();

        buttText = uibutton[36].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[36] + " " + SV02_Maxspeed.ToString();

        buttText = uibutton[37].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[37] + " " + SV03_Minspeed.ToString();

        buttText = uibutton[38].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[38] + " " + SV03_Maxspeed.ToString();

        buttText = uibutton[39].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[39] + " " + MV01_Minspeed.ToString();

        buttText = uibutton[40].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[40] + " " + MV01_Maxspeed.ToString();

        buttText = uibutton[41].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[41] + " " + MV02_Minspeed.ToString();

        buttText = uibutton[42].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[42] + " " + MV02_Maxspeed.ToString();

        buttText = uibutton[43].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[43] + " " + LV01_Minspeed.ToString();

        buttText = uibutton[44].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[44] + " " + LV01_Maxspeed.ToString();

        buttText = uibutton[45].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[45] + " " + LV02_Minspeed.ToString();

        buttText = uibutton[46].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[46] + " " + LV02_Maxspeed.ToString();

        buttText = uibutton[47].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[47] + " " + LV03_Minspeed.ToString();

        buttText = uibutton[48].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[48] + " " + LV03_Maxspeed.ToString();


        buttText = uibutton[49].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[49] + " " + Vehicle_MinStart.ToString();

        buttText = uibutton[50].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[50] + " " + Vehicle_MaxStart.ToString();

        buttText = uibutton[51].transform.GetChild(0).GetComponent<Text>();
        buttText.text = _buttons[51] + " " + Vehicle_TravelDist.ToString();


    }

    /// <summary>
    /// Applies a typed float to the selected vehicle setting, then updates only that button's label
    /// and saved key. Only indices 33 to 51 get past the switch.
    /// </summary>
    void setValueFloat(float val)
    {
        switch (buttonIdx)
        {

            case 33:
                SV01_Minspeed = val;
                break;
            case 34:
                SV01_Maxspeed = val;
                break;

            case 35:
                SV02_Minspeed = val;
                break;
            case 36:
                SV02_Maxspeed = val;
                break;

            case 37:
                SV03_Minspeed = val;
                break;
            case 38:
                SV03_Maxspeed = val;
                break;

            case 39:
                MV01_Minspeed = val;
                break;
            case 40:
                MV01_Maxspeed = val;
                break;

            case 41:
                MV02_Minspeed = val;
                break;
            case 42:
                MV02_Maxspeed = val;
                break;

            case 43:
                LV01_Minspeed = val;
                break;
            case 44:
                LV01_Maxspeed = val;
                break;

            case 45:
                LV02_Minspeed = val;
                break;
            case 46:
                LV02_Maxspeed = val;
                break;

            case 47:
                LV03_Minspeed = val;
                break;
            case 48:
                LV03_Maxspeed = val;
                break;
            case 49:
                Vehicle_MinStart = val;
                break;
            case 50:
                Vehicle_MaxStart = val;
                break;
            case 51:
                Vehicle_TravelDist = val;
                break;
            // An int setting is chosen: its label and key are left alone.
            default:
                return;
        }

        // buttonIdx is between 33 and 51 here, so uibutton must reach that index.
        Text buttText = uibutton[buttonIdx].transform.GetChild(0).GetComponent<Text>();

        // The field has already changed, but its label and saved key are written only when the
        // Text is found. Without the Text, the new value lasts only for this session.
        if (buttText != null)
        {
            buttText.text = _buttons[buttonIdx] + " " + val.ToString();
            // Each edit is saved at once, so closing the panel needs no save step. For example,
            // typing "4.5" with index 34 selected sets SV01_Maxspeed to 4.5, the label to "Taxi
            // Maxspeed 4.5" in a culture that uses a dot, and the key "Taxi Maxspeed" to 4.5.
            PlayerPrefs.SetFloat(_buttons[buttonIdx], val);
        }
    }

    /// <summary>
    /// Integer counterpart of setValueFloat, for indices 0 to 32, reached from the slider and both
    /// int input callbacks. Any int, including zero or a negative number, is stored as given.
    /// </summary>
    void setValue(int val)
    {

        switch (buttonIdx)
        {
            case 0:
                starttime = val;
                break;
            case 1:
                trialtime = val;
                break;
            case 2:
                wallPenalty = val;
                break;
            case 3:
                wallBonus = val;
                break;
            case 4:
                crossSectionBonus = val;
                break;
            case 5:
                rimBonus = val;
                break;
            case 6:
                skimBonus = val;
                break;
            case 7:
                headbangBonus = val;
                break;
            case 8:
                ballInTubeBonus = val;
                break;
            case 9:
                bombBonusAccumulate = val;
                break;
            case 10:
                freakyPipeBonus = val;
                break;
            case 11:
                tunnel1Bonus = val;
                break;
            case 12:
                tunnel2Bonus = val;
                break;
            case 13:
                tunnel3Bonus = val;
                break;
            case 14:
                tunnel4Bonus1 = val;
                break;
            case 15:
                tunnel4Bonus2 = val;
                break;
            case 16:
                tunnel4Bonus3 = val;
                break;
            case 17:
                baddiePenalty = val;
                break;
            case 18:
                baddieBonus = val;
                break;
            case 19:
                hoopBonus = val;
                break;
            case 20:
                basketBonus1 = val;
                break;
            case 21:
                basketBonus2 = val;
                break;
            case 22:
                basketBonus3 = val;
                break;
            case 23:
                ballintubePenalty = val;
                break;
            case 24:
                bombPenalty = val;
                break;
            case 25:
                crossSectionPenalty = val;
                break;
            case 26:
                hoopPenalty = val;
                break;
            case 27:
                megatrapPenalty = val;
                break;
            case 28:
                tunnel1Penalty = val;
                break;
            case 29:
                tunnel2Penalty = val;
                break;
            case 30:
                tunnel3Penalty = val;
                break;
            case 31:
                tunnel4Penalty = val;
                break;
            case 32:
                freakyPenalty = val;
                break;
            // A float setting or unknown index is selected, so nothing is written; moving the
            // slider while a vehicle setting is selected changes nothing.
            default:
                return;

        }

        // buttonIdx is between 0 and 32 here, so only the matching button is looked up.
        Text buttText = uibutton[buttonIdx].transform.GetChild(0).GetComponent<Text>();

        // As in setValueFloat, a missing Text leaves the label and saved key unwritten, while the
        // field keeps the new value.
        if (buttText!=null)
        {
            buttText.text = _buttons[buttonIdx] + " " + val.ToString();
            // For example, with index 2 selected, a slider value of 6.0 gives wallPenalty 6, the
            // label "Wall Penalty 6" and the key "Wall Penalty" set to 6.
            PlayerPrefs.SetInt(_buttons[buttonIdx], val);
        }
    }




    /// <summary>
    /// Called on every keystroke, so each partial number is applied and saved as it is typed:
    /// typing "12" stores 1, then 12. An empty field is skipped so clearing the text keeps the last
    /// value, and so is text that is not yet an integer, such as "-" alone.
    /// </summary>
    public void inputValueChanged(string val)
    {
        int num;
        // int.TryParse accepts surrounding spaces and a leading sign, so " 7" gives 7 and "-2"
        // gives -2; "3.5" or a number beyond int range fails and is skipped.
        if (int.TryParse(val, out num))
        {
            setValue(num);
        }
    }

    /// <summary>
    /// Runs when editing ends and applies the final text once more through setValue. If it does not
    /// parse, the setting keeps whatever the last parsable keystroke stored.
    /// </summary>
    public void inputEndEdit(string val)
    {
        int num;
        // Same parse rules as inputValueChanged, so an empty or partial entry changes nothing.
        if (int.TryParse(val, out num))
        {
            setValue(num);
        }

    }

    /// <summary>
    /// Float counterpart of inputValueChanged, for indices 33 to 51. The current culture's decimal
    /// separator is read; text that is not yet a number, such as "-", is skipped.
    /// </summary>
    public void inputValueChangedFloat(string val)
    {
        float num;
        if (float.TryParse(val, out num))
        {
            setValueFloat(num);
        }
    }

    /// <summary>
    /// End-of-edit counterpart of inputValueChangedFloat. With an index below 33 selected,
    /// setValueFloat discards the parsed value.
    /// </summary>
    public void inputEndEditFloat(string val)
    {
        float num;
        // Parsed in the current culture, matching how UpdateInputValue formatted the value for the
        // field.
        if (float.TryParse(val, out num))
        {
            setValueFloat(num);
        }

    }

}
