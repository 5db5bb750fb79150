/*
 * Localises one menu scene when it starts and again when a language is picked at runtime. Start
 * seeds the shared SBStrings language from the device setting, and changeLanguage overrides it
 * from a menu index. Both then run changeLanguageInAllObjects, which rewrites every linked Text
 * from SBStrings, has GameControl refresh its own text, and for supported languages swaps sprites
 * and fonts. changeGraphics pushes the chosen sprites both into scene Images and into
 * GameControl's icon fields, so GameControl must already exist when either entry point runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageChanges : MonoBehaviour {
	/// <summary>
	/// Each reference below must have a Text component, or for the two buttons a Text on a child,
	/// or the lookup returns null and assigning its text throws.
	/// </summary>
	public GameObject objPRACTICEText;
	public GameObject objPRACTICEtitleText;
	
	public GameObject objBUY;
	public GameObject objUSECOINS;
	public GameObject objLotteryText;
	public GameObject objSIGNINTOVIEW;

	public GameObject objScoreboardText;
	public GameObject objSCORES;
	public GameObject objUNLOCKAPRACTICESTAGE;
	public GameObject objTHISGO;
	public GameObject objYOURBEST;
	public GameObject objALLTIME;
	public GameObject objSIGNINText;

	public GameObject objShipText;
	public GameObject objShipTextKindle;
	public GameObject objSNOWText;

	/// <summary>
	/// Scene objects whose Image sprite is replaced by index, so element i pairs with element i of
	/// the chosen graphics_* array.
	/// </summary>
	public GameObject[] graphics;
	
	/// <summary>
	/// Each language has three sets: 18 scene graphics, trial icons matching GameControl's count,
	/// and 4 earn-coin icons in coin, rate-us, lottery, share order.
	/// </summary>
	public Sprite[] 	graphics_french;
	public Sprite[] 	trialicons_french;
	public Sprite[] 	earncoinicons_french;
	public Sprite[] 	graphics_italian;
	public Sprite[] 	trialicons_italian;
	public Sprite[] 	earncoinicons_italian;
	public Sprite[] 	graphics_german;
	public Sprite[] 	trialicons_german;
	public Sprite[] 	earncoinicons_german;
	public Sprite[] 	graphics_spanish;
	public Sprite[] 	trialicons_spanish;
	public Sprite[] 	earncoinicons_spanish;
	public Sprite[] 	graphics_russian;
	public Sprite[] 	trialicons_russian;
	public Sprite[] 	earncoinicons_russian;
	public Sprite[] 	graphics_korean;
	public Sprite[] 	trialicons_korean;
	public Sprite[] 	earncoinicons_korean;
	public Sprite[] 	graphics_chinesesimp;
	public Sprite[] 	trialicons_chinesesimp;
	public Sprite[] 	earncoinicons_chinesesimp;
	public Sprite[] 	graphics_chinesetrad;
	public Sprite[] 	trialicons_chinesetrad;
	public Sprite[] 	earncoinicons_chinesetrad;
	public Sprite[] 	graphics_japanese;
	public Sprite[] 	trialicons_japanese;
	public Sprite[] 	earncoinicons_japanese;
	
	
	/// <summary>
	/// Blueberry and fra are passed with their names for the Latin-script languages; the other
	/// fonts are passed alone with a per-language float.
	/// </summary>
	public Font blueberry;
	public Font fra;
	public Font russianfont;
	public Font chinesesimpfont;
	public Font chinesetradfont;
	public Font koreanfont;
	public Font japanesefont;

	// Use this for initialization
	void Start () {
		// Every launch overwrites any earlier choice with the device language, so a runtime pick
		// only lasts until the scene restarts.
		Singleton<SBStrings>.Instance.language = Application.systemLanguage; //default it for now

		changeLanguageInAllObjects();
	}
	
	
	/// <summary>
	/// Text is always rewritten, but sprites and fonts change only for the languages in the switch;
	/// any other language, English included, keeps whatever the scene or an earlier call left.
	/// </summary>
	void changeLanguageInAllObjects()
	{
		Text obj;
		obj = objPRACTICEText.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.ePRACTICE);
		obj = objPRACTICEtitleText.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.ePRACTICETITLE);

		// These buttons hold their label on a child object, so the search goes down the hierarchy.
		obj = objBUY.GetComponentInChildren<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eBUY);
		obj = objUSECOINS.GetComponentInChildren<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eUSECOINS);
		obj = objLotteryText.GetComponent<Text>();
		// Six lottery instruction lines joined with newlines, so the on-screen order is the order
		// of these lookups.
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eTAPTOHIT)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eTRYTOGETONE)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eGETITTOTOPTOWIN)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eYOUHAVETENSECONDS)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eRUNNINGOUTOFTIMERETURNSCOINS)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eTIMESTARTSONFIRSTTAP);
		obj = objSIGNINTOVIEW.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSIGNINTOVIEW);
		
		obj = objScoreboardText.GetComponent<Text>();
		// Eight scoreboard row labels in fixed order, each on its own line, which must line up
		// with the matching value rows shown beside them.
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eDISTANCE)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eBESTSPEED)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSUCCESSES)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eBESTHEIGHT)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eMOSTCOINS)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eMOSTSKIMSHOTS)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eMOSTRIMSHOTS)+"\n"+Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eHEADBANGERS);
		obj = objSCORES.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSCORES);
		obj = objUNLOCKAPRACTICESTAGE.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eUNLOCKAPRACTICESTAGE);
		obj = objTHISGO.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eTHISGO);
		obj = objYOURBEST.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eYOURBEST);
		obj = objALLTIME.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eALLTIME);
		obj = objSIGNINText.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSIGNIN);
		
		obj = objShipText.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eChooseAShip);
		// Both ship prompts get the same string, so whichever variant is active in the scene is
		// localised.
		obj = objShipTextKindle.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eChooseAShip);
		obj = objSNOWText.GetComponent<Text>();
		obj.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSnow);

		//gamecontrol instruction text
		Singleton<GameControl>.Instance.setupInstructionText();
		Singleton<GameControl>.Instance.UpdatePausedText();
		
		switch(Singleton<SBStrings>.Instance.language)
		{
		case SystemLanguage.French:
			changeGraphics(ref graphics_french, ref trialicons_french, ref earncoinicons_french);
			Singleton<SBStrings>.Instance.changeFontsinHierarchy("Blueberry", blueberry, "FRA", fra, 0);
			break;
		case SystemLanguage.Italian:
			changeGraphics(ref graphics_italian, ref trialicons_italian, ref earncoinicons_italian);
			Singleton<SBStrings>.Instance.changeFontsinHierarchy("Blueberry", blueberry, "FRA", fra, 0);
			break;
		case SystemLanguage.German:
			changeGraphics(ref graphics_german, ref trialicons_german, ref earncoinicons_german);
			Singleton<SBStrings>.Instance.changeFontsinHierarchy("Blueberry", blueberry, "FRA", fra, 0);
			break;
		case SystemLanguage.Spanish:
			changeGraphics(ref graphics_spanish, ref trialicons_spanish, ref earncoinicons_spanish);
			Singleton<SBStrings>.Instance.changeFontsinHierarchy("Blueberry", blueberry, "FRA", fra, 0);
			break;
		case SystemLanguage.Russian:
			changeGraphics(ref graphics_russian, ref trialicons_russian, ref earncoinicons_russian);
			Singleton<SBStrings>.Instance.changeFontsinHierarchy(russianfont, -0.4f);
			break;
		case SystemLanguage.Korean:
			changeGraphics(ref graphics_korean, ref trialicons_korean, ref earncoinicons_korean);
			Singleton<SBStrings>.Instance.changeFontsinHierarchy(koreanfont, -0.2f);
			break;
		case SystemLanguage.ChineseSimplified:
		// Plain Chinese is treated as Simplified and shares its sprites and font.
		case SystemLanguage.Chinese:
			changeGraphics(ref graphics_chinesesimp, ref trialicons_chinesesimp, ref earncoinicons_chinesesimp);
			Singleton<SBStrings>.Instance.changeFontsinHierarchy(chinesesimpfont, -0.2f);
			break;
		case SystemLanguage.ChineseTraditional:
			changeGraphics(ref graphics_chinesetrad, ref trialicons_chinesetrad, ref earncoinicons_chinesetrad);
			Singleton<SBStrings>.Instance.changeFontsinHierarchy(chinesetradfont, -0.2f);
			break;
		case SystemLanguage.Japanese:
			changeGraphics(ref graphics_japanese, ref trialicons_japanese, ref earncoinicons_japanese);
			Singleton<SBStrings>.Instance.changeFontsinHierarchy(japanesefont, 0);
			break;
		};
		
	}
	
	
	/// <summary>
	/// Each of the three sets is checked on its own, so a bad size in one does not stop the others.
	/// </summary>
	void changeGraphics(ref Sprite[] sourcegraphics, ref Sprite[] sourcetrialicons, ref Sprite[] sourceearncoinicons)
	{
		Image obj = null;
		// Only the source size is checked; the loop runs over the scene array, so graphics must
		// hold no more than 18 entries or indexing past the source throws.
		if (sourcegraphics.Length == 18)
		{
			for (int i=0; i<graphics.Length; i++)
			{
				obj = graphics[i].GetComponent<Image>();
				obj.sprite = sourcegraphics[i];
			}
		} else
		{
			Debug.Log("****Graphics array doesn't match in size");
			// On a size mismatch the log is written and, in the editor, play is paused so the bad
			// assignment is noticed; in a build, play continues unchanged.
			Debug.Break();
		};

		if (sourcetrialicons.Length == Singleton<GameControl>.Instance.trialicons.Length)
		{
			for (int i=0; i<sourcetrialicons.Length; i++)
			{
				// Elements are copied into GameControl's existing array rather than replacing it,
				// so anything holding that array sees the new icons.
				Singleton<GameControl>.Instance.trialicons[i] = sourcetrialicons[i];
			}
			// Tells GameControl its trial icon array changed so it can redisplay them.
			Singleton<GameControl>.Instance.trialIconsSet();
		} else
		{
			Debug.Log("****Trial icons array doesn't match in size");
			Debug.Break();
		};
		
		// Unlike the checks above, a wrong count here is skipped silently with no log.
		if (sourceearncoinicons.Length == 4)
		{
			Singleton<GameControl>.Instance.coinbuttonicon = sourceearncoinicons[0];
			Singleton<GameControl>.Instance.rateusicon = sourceearncoinicons[1];
			Singleton<GameControl>.Instance.lotteryicon = sourceearncoinicons[2];
			Singleton<GameControl>.Instance.fbshareicon = sourceearncoinicons[3];
			// Redraws the coin button in its earn-coin state so the new icons show at once.
			Singleton<GameControl>.Instance.changeCoinButton(GameControl.coinbuttontype.EARNCOIN, true);
		};
	}

	/// <summary>
	/// Index order is 0 French through 8 Japanese, then 9 English, presumably matching the order of
	/// the menu buttons that call this.
	/// </summary>
	public void changeLanguage(int idx)
	{
		bool fEnglish = false;
		switch (idx)
		{
		case 0:
			Singleton<SBStrings>.Instance.language = SystemLanguage.French;
			break;
		case 1:
			Singleton<SBStrings>.Instance.language = SystemLanguage.Italian;
			break;
			case 2:
			Singleton<SBStrings>.Instance.language = SystemLanguage.German;
			break;
		case 3:
			Singleton<SBStrings>.Instance.language = SystemLanguage.Spanish;
			break;
		case 4:
			Singleton<SBStrings>.Instance.language = SystemLanguage.Russian;
			break;
		case 5:
			Singleton<SBStrings>.Instance.language = SystemLanguage.Korean;
			break;
		case 6:
			Singleton<SBStrings>.Instance.language = SystemLanguage.ChineseSimplified;
			break;
		case 7:
			Singleton<SBStrings>.Instance.language = SystemLanguage.ChineseTraditional;
			break;
		case 8:
			Singleton<SBStrings>.Instance.language = SystemLanguage.Japanese;
			break;
		case 9:
			// English leaves the stored language untouched and skips re-localising, so text,
			// sprites and fonts stay as they were.
			fEnglish = true;
			break;
		};

		if (!fEnglish)	//english version isn't changed
		{
			// An index outside 0 to 9 also leaves the language unchanged, but still reapplies the
			// current one here.
			changeLanguageInAllObjects();
		};
		
		// Runs for every index, including English and out-of-range ones, hiding the test buttons
		// and the tutorial finger once a choice is made.
		Singleton<GameControl>.Instance.turnofftestbuttons();
		Singleton<TutorialController>.Instance.turnofffinger();
	}
}
