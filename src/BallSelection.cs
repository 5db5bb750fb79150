using UnityEngine;

using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Analytics;

using System.Collections.Generic;

public class BallSelection : Singleton<BallSelection>
{
    public bool	testballs;
    public bool	unlockallballs;
    public bool resetballs;
    public bool unlockselfieitems;

    public float		movespeed			= 5.0f;
    public float		flickspeed			= 2.0f;
    public float		slowdownspeed		= 0.05f;

    public Color		daycolor			= Color.white;
    public Color		nightcolor			= Color.white;

    public Color		dayfogcolor			= Color.white;
    public Color		nightfogcolor		= Color.white;

    public Color		dayambient			= Color.white;
    public Color		nightambient		= Color.white;

    public float		dayintensity		= 1.0f;
    public float		nightintensity		= 1.0f;
    
    public Vector3		dayrotation			= Vector3.one;
    public Vector3		nightrotation		= Vector3.one;

    public GameObject[]	theballs;
    public int[]		theballs_locked;
    public int[]		theballs_buy;
    public int[]		theballs_coins;
    public string[]		theballs_codes;

    public bool[]		theballs_flying;
    public bool[]		theballs_night;

    public Sprite[]		theballs_sprite;
    
    public GameObject[]	theballparticles;
    public GameObject[]	theballsceneparticles;

    public int[]		theselfieitem_locked;
    public int[]		theselfieitem_buy;
    public int[]		theselfieitem_coins;
    public string[]		theselfieitem_codes;
    
    public Color[]		trailcolors;

    public Button		buyButton;
    public Button		coinButton;

    public Text			buyText;
    public Text			ballnameText;
    public Text			ballinfoText;

    public GameObject	uiSelfie;
    public GameObject	ballui;
    public GameObject	selfieButton;
    public GameObject	selfieitemsButton;
    
    public GameObject	selfieitemleftButton;
    public GameObject	selfieitemrightButton;
    public GameObject	selfieballobj;

    public GameObject	ballscrollbutton;

    public Text			selecttext;
    public Text			cointext;

    public Material		daysky;
    public Material		nightsky;
    public Light		dirlight;

    public GameObject	theselectwall;

    public GameObject[]	trailbuttons;
    public GameObject[]	sitembuttons;

    public string[]		selfiepackcodes;
    public int[]		selfiepacklocked;
    public int[]		selfiepackcoins;

    public Material		unlockprogressmaterial;
    public GameObject[]	sceneparticles;
    private Texture		selfietexture;

    [HideInInspector]
    public bool	selectedfromprogressui = false;

    private Matrix4x4	selfiematrix			= Matrix4x4.identity;
    private Vector3		startingpos				= Vector3.zero;
    private Vector3		newpos					= Vector3.zero;
    private Vector3		highscale				= new Vector3( 1.5f, 1.5f, 1.5f );
    private	Vector3		touchstartPos;
    private	Vector3		touchballPos;
    private float		newx;
    private GameObject 	highball;

    private int			highballindex				= 6;

    private float gesturexsize;
    private float flickxsize;
    private float prevxpos;

    private float ballbarwidth;
    private float ballbarbound;

    private float startingflickxsize;

    private float touchtime;

    private int backuptrailcolindex;
    private int currentrailcolindex;

    private bool ballsactive = true;
    private bool firstupdate = true;

    private WebCamTexture	wcTexture;
    private Renderer		wcRenderer;
    private Quaternion		wcBaseRotation;
    private WebCamDevice[]	camdevices;
    private int				camdeviceindex;

    private bool	readyToDetectTouch		= false;
    private float	timesinceflick			= 0.0f;
    private float	readytime				= 0.0f;

    private GameObject	selfieitemobj;
    private Renderer	selfieitemrend;
    private MeshFilter	selfieitemmesh;
    
    private GameObject	playerhatobj;
    private GameObject	guideeyeobj;

    private Color		ballprogresscolor		= Color.white;

    private int			selfieitemindex			= 0;
    private bool		swipeactive				= false;
    private int			screenside;

    private float		selfieRotationAngle		= 0.0f;

    private int			selfiebundleidx			= 0;
    private int			prevselfiebundleidx		= 0;
    private int			selfieitemidx			= 0;
    private int			prevselfieitemidx		= 0;
    private int			usingselfiebundleidx	= 0;
    private int			usingselfieitemidx		= 0;

    private Mesh[][]	bundlemeshlist;
    private Sprite[][]	bundlespritelist;

    [HideInInspector]
    public int			currentlyplayingwith	= -1;

    [HideInInspector]
    public int	currentsceneparticlestype	= 0;

    private List<LineRenderer>	ballprogressline;

    void Awake()
    {
    }
    
    void Start ()
    {
        SetupSelfieBundles();

        loadSelfiePhoto();
        
        ballbarwidth = theballs.Length * 1.323077f;
        ballbarbound = theballs.Length * 0.61538464f;
        
        startingpos.x			= 0.0f;
        startingpos.y			= 2.44f;
        
        newpos.x				= startingpos.x;
        newpos.y				= startingpos.y;
        
        ballscrollbutton.SetActive( false );
        
        camdevices				= WebCamTexture.devices;
        wcTexture				= new WebCamTexture();
        
        camdeviceindex			= 0;                                        // backup!!!
        
        for ( int i = 0; i < camdevices.Length; ++i )
        {
            if ( camdevices[i].isFrontFacing == true )
            {
                wcTexture.deviceName	= camdevices[i].name;
                camdeviceindex			= i;
            }
        }
        
        ballinfoText.text		= string.Empty;
    }
    
    void Update ()
    {
        if ( firstupdate == true )
        {
            if ( Singleton<UIController>.Instance.uiIsReady == true )
            {
                firstupdate	= false;
                
                ShowSitemButtons( false );
                uiSelfie.SetActive( false );
            }
        }
        
        if ( uiSelfie.activeSelf == true )
        {
            if ( wcTexture.isPlaying == true )
            {
                selfieFixOrientation();
            }
        }
        
        if ( ballsactive == true )
        {
            if ( Application.isEditor == true )
            {
                return;
            }
            
            if ( ( readyToDetectTouch == true ) && ( Input.touchCount > 0 ) )
            {
                GestureDetectTouch();
            }
            else
            {
                if ( readytime > 0.5f )
                {
                    readyToDetectTouch	= true;
                }
                
                untouchedMovement();
            }

            readytime			+= Time.deltaTime;

            updateBalls();
            updateDayNight( highballindex );
            updateSceneParticles( highballindex );
        }
    }
    
    private void SetupProgressLines()
    {
        ballprogressline	= new List<LineRenderer>();

        int	coinscollected	= Singleton<GameControl>.Instance.coinscollected;
        
        for ( int i = 0; i < theballs.Length; ++i )
        {
            LineRenderer Line	= theballs[i].AddComponent<LineRenderer>();
            ballprogressline.Add( Line );
            
            Line.SetVertexCount( 2 );
            Line.SetWidth( 0.1f, 0.1f );
            Line.material		= unlockprogressmaterial;
            
            int	ballcoinsdiff		= coinscollected - theballs_coins[i];
            
            if ( theballs_locked[i] == 1 )
            {
                if ( ballcoinsdiff > 0 )
                {
                    ballprogresscolor.r	= 0.0f;
                    ballprogresscolor.g	= 1.0f;
                    ballprogresscolor.b	= 0.0f;
                    ballprogresscolor.a	= 1.0f;
                    
                    Line.SetColors( ballprogresscolor, ballprogresscolor );
                }
            }
            else
            {
                Line.enabled				= false;
            }
        }
    }
    
    void untouchedMovement()
    {        
        Singleton<BallAttributes>.Instance.bringbsCardOnOff( true, screenside, false );

        if ( swipeactive == true )
        {
            gesturexsize		+= flickxsize;
            flickxsize			= Mathf.Lerp( flickxsize, 0, slowdownspeed * Time.deltaTime );
            
            if ( flickxsize >= -0.001f && flickxsize <= 0.001f )
            {
                timesinceflick				+= Time.deltaTime;
            }
            else
            {
                timesinceflick		= 0;
            }
            
            if ( timesinceflick > 0.01f )
            {
                swipeactive			= false;

                if ( touchtime > 0 && touchtime < 0.3f )
                {
                    timesinceflick	= 0;
                    touchtime		= 0;
                    
                    RaycastHit	hit;

                    if ( Physics.Linecast( touchstartPos, touchballPos, out hit ) == true )
                    {
                        if ( hit.collider.gameObject.name == highball.name )
                        {
                            if ( Mathf.Abs( startingflickxsize - flickxsize ) < 0.001f )
                            {
                                selectBall();
                            }
                        }
                    }
                }
            }
        }
    }
    
    public void setupButtons()
    {
        updateButtons( highballindex );
    }
    
    private void updateButtons( int i )
    {
        ballinfoText.text			= string.Empty;

        if ( theballs_locked[i] == 1 )
        {
            if ( theballs_buy[i] == 1 )
            {
                ballinfoText.text	= Singleton<GameControl>.Instance.buyScript.GetProductDescription( theballs_codes[i] );

                buyText.text = Singleton<GameControl>.Instance.buyScript.GetProductPrice( theballs_codes[i] );
                Singleton<UIController>.Instance.ObjectComeOn(buyText.transform.parent.gameObject);
                Singleton<UIController>.Instance.ObjectComeOn(buyButton.gameObject);
            }
            else
            {
                Singleton<UIController>.Instance.ObjectGoOff(buyButton.gameObject);
                Singleton<UIController>.Instance.ObjectGoOff(buyText.transform.parent.gameObject);
            }
            
            Singleton<UIController>.Instance.ObjectComeOn(cointext.transform.parent.gameObject);
            Singleton<UIController>.Instance.ObjectComeOn(coinButton.gameObject);
            
            cointext.text = theballs_coins[i].ToString();
            selecttext.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eLOCKED);
        }
        else
        {
            Singleton<UIController>.Instance.ObjectGoOff(coinButton.gameObject);
            Singleton<UIController>.Instance.ObjectGoOff(buyButton.gameObject);

            Singleton<UIController>.Instance.ObjectGoOff(cointext.transform.parent.gameObject);
            Singleton<UIController>.Instance.ObjectGoOff(buyText.transform.parent.gameObject);

            selecttext.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSELECT);
        }
            
        if (theballs_locked[i] == 0 && theballs[i].name.Contains("Selfie"))
        {
            if ( selfieitemleftButton.activeSelf == false )
            {
                selfieButton.SetActive( true );
                selfieitemsButton.SetActive( true );
            }
        }
        else
        {
            selfieButton.SetActive( false );
            selfieitemsButton.SetActive( false );
        }
    }
    
    private void updateBalls()
    {
        newpos.x			= startingpos.x + gesturexsize;
        newx				= newpos.x;
        
        for ( int i = 0; i < theballs.Length; i++ )
        {
            theballs[i].transform.localScale = Vector3.Lerp( theballs[i].transform.localScale, Vector3.one, 0.5f );
            
            newpos.z	= 0;
            newpos.y	= 2.44f;
            
            if ( ( theballs[i].transform.position.x > -0.65f ) && ( theballs[i].transform.position.x < 0.65f ) )
            {
                theballs[i].transform.localScale	= Vector3.Lerp( theballs[i].transform.localScale, highscale, 0.25f );
                newpos.z							= -1;
                newpos.y							= 2.89f;
                highball							= theballs[i];

                if ( theballs_buy[i] == 1 )
                {
                    ballnameText.text			= Singleton<GameControl>.Instance.buyScript.GetProductTitle( theballs_codes[i] );
                }
                else
                {
                    ballnameText.text			= theballs[i].name;
                }

                if ( i != highballindex )
                {
                    highballindex				= i;

                    updateButtons( i );
                }
            }

            if ( newpos.x > ballbarbound )
            {
                newpos.x		-= ballbarwidth;
                startingpos.x	-= ballbarwidth;
            }
            else if ( newpos.x < -ballbarbound )
            {
                newpos.x		+= ballbarwidth;
                startingpos.x	+= ballbarwidth;
            }
            
            theballs[i].transform.position	= newpos;
            
            newpos.x			+= 1.32f;
        }
    }

    private void updateDayNight( int idx )
    {
        if ( theballs_night[idx] == true )
        {
            float	lerptim		= 0.1f;

            RenderSettings.ambientLight	= Color.Lerp( RenderSettings.ambientLight, nightambient, lerptim );
            RenderSettings.fogColor		= Color.Lerp( RenderSettings.fogColor, nightfogcolor, lerptim );

            dirlight.color				= Color.Lerp( dirlight.color, nightcolor, lerptim );
            dirlight.intensity			= Mathf.Lerp( dirlight.intensity, nightintensity, lerptim );
            dirlight.transform.rotation	= Quaternion.Slerp( dirlight.transform.rotation, Quaternion.Euler( nightrotation ), lerptim );
        }
        else
        {
            float	lerptim		= 0.1f;

            RenderSettings.ambientLight	= Color.Lerp( RenderSettings.ambientLight, dayambient, lerptim );
            RenderSettings.fogColor		= Color.Lerp( RenderSettings.fogColor, dayfogcolor, lerptim );

            dirlight.color				= Color.Lerp( dirlight.color, daycolor, lerptim );
            dirlight.intensity			= Mathf.Lerp( dirlight.intensity, dayintensity, lerptim );
            dirlight.transform.rotation	= Quaternion.Slerp( dirlight.transform.rotation, Quaternion.Euler( dayrotation ), lerptim );
        }
    }
    
    private void updateSceneParticles( int idx )
    {
        bool	enableparticles	= enableSceneParticles( idx );
        
        if ( enableparticles == false )
        {
            disableAllSceneParticles();
        }
    }
    
    private void GestureDetectMouse()
    {
        Vector3	endPos			= new Vector3(	Input.mousePosition.x,
                                               		Input.mousePosition.y,
                                               		theselectwall.transform.position.z - Camera.main.transform.position.z );
        
        Vector3	startPos		= new Vector3(	Input.mousePosition.x,
                                               		Input.mousePosition.y,
                                               		Camera.main.nearClipPlane );
        
        if ( Input.GetMouseButtonDown( 0 ) )
        {
            beginPhase( startPos, endPos );
        }
        
        if ( Input.GetMouseButton( 0 ) )
        {
            movePhase( startPos );
        }
    }
    
    private void GestureDetectTouch()
    {
        Touch		touch			= Input.GetTouch( 0 );

        Vector3		endPos			= new Vector3(	touch.position.x,
                                               		touch.position.y,
                                               		theselectwall.transform.position.z - Camera.main.transform.position.z );

        Vector3		startPos		= new Vector3(	touch.position.x,
                                               		touch.position.y,
                                               		Camera.main.nearClipPlane );
        
        switch ( touch.phase )
        {
            case TouchPhase.Began:
            {
                beginPhase( startPos, endPos );
                movePhase( startPos );
                break;
            }
                
            case TouchPhase.Moved:
            case TouchPhase.Stationary:
            {
                movePhase( startPos );
                break;
            }
        }
    }
    
    public void beginPhase( Vector3 inpos, Vector3 ballpos )
    {
        touchtime					= 0.0f;
        touchstartPos				= Camera.main.ScreenToWorldPoint( inpos );
        touchballPos				= Camera.main.ScreenToWorldPoint( ballpos );
        
        swipeactive					= false;
        
        RaycastHit	hit;
        
        if ( Physics.Linecast( touchstartPos, touchballPos, out hit ) == true )
        {
            if ( hit.collider.tag == "BallSelectObject" )
            {
                swipeactive					= true;
                startingpos.x				= newx;
                startingflickxsize			= flickxsize;
            }
            
            Vector3	endPos					= new Vector3(	inpos.x,
                                                            inpos.y,
                                                            theselectwall.transform.position.z - Camera.main.transform.position.z );

            Vector3	startPos				= Camera.main.ScreenToWorldPoint( inpos );
            Vector3	scrEndPos				= Camera.main.ScreenToWorldPoint( endPos );

            if ( ( Screen.orientation == ScreenOrientation.LandscapeLeft ) || ( Screen.orientation == ScreenOrientation.LandscapeRight ) || ( Screen.orientation == ScreenOrientation.Landscape ) )
            {
                screenside					= 0;
                
                if ( inpos.x > Screen.width / 2 )
                {
                    screenside				= 1;
                }
            }
            else
            {
                screenside					= 1;
                
                if ( inpos.x > Screen.width / 2 )
                {
                    screenside				= 0;
                }
            }
            
            bringon		= Physics.Linecast( startPos, scrEndPos, out hit );

            if ( ( bringon == true ) && ( hit.collider.tag != "BallSelectObject" ) )
            {
                bringon	= false;
            }
            
            updateCardSide();
        }
    }
    
    public void movePhase( Vector3 inpos )
    {
        if ( swipeactive == true )
        {
            touchtime		+= Time.deltaTime;
            
            Vector3    touchPos = Camera.main.ScreenToWorldPoint( inpos );
            flickxsize		= ( touchPos.x - prevxpos ) * ( flickspeed * Time.deltaTime );
            prevxpos		= touchPos.x;
            gesturexsize	= ( touchPos.x - touchstartPos.x ) * movespeed;
            
            updateCardSide();
        }
    }

    private bool bringon;

    private void updateCardSide()
    {
        if ( bringon == true )
        {
            Singleton<BallAttributes>.Instance.bringbsCardOnOff( true, screenside, false );
        }
        else
        {
            Singleton<BallAttributes>.Instance.bringbsCardOnOff( false, screenside, false );
        }
    }
    
    public void ShowSelector()
    {
        gameObject.SetActive( true );
        
        backuptrailcolindex				= getPlayerTrailColIndex();
        currentrailcolindex				= backuptrailcolindex;
        
        readyToDetectTouch				= false;
        readytime						= 0.0f;
        
        ballsactive						= true;
        
        Singleton<UIController>.Instance.ObjectGoOff( coinButton.gameObject );
        Singleton<UIController>.Instance.ObjectGoOff( buyButton.gameObject );

        Singleton<UIController>.Instance.ObjectGoOff( cointext.transform.parent.gameObject );
        Singleton<UIController>.Instance.ObjectGoOff( buyText.transform.parent.gameObject );
    }
    
    public void HideSelector()
    {
        gameObject.SetActive( false );
        
        Singleton<BallAttributes>.Instance.hidebsCard();
    }
    
    public bool isShowing()
    {
        return gameObject.activeSelf;
    }
    
    public void cambackPressed()
    {
        wcTexture.Stop();
        
        uiSelfie.SetActive( false );
        guideeyeobj.SetActive( false );
        ballui.SetActive( true );
        ballsactive							= true;
        
        Renderer	ballrenderer			= highball.GetComponent<Renderer>();
        ballrenderer.material.mainTexture		= selfietexture;
        
        ballrenderer.material.SetMatrix( "_Rotation", selfiematrix );
        
        ballinfoText.text					= string.Empty;
    }
    
    public void resetSelfieMatrix()
    {
        if ( highball != null )
        {
            Renderer	ballrenderer			= highball.GetComponent<Renderer>();
            ballrenderer.material.mainTexture		= selfietexture;
            
            ballrenderer.material.SetMatrix( "_Rotation", selfiematrix );
        }
    }
    
    public void camselectPressed()
    {
        wcTexture.Stop();
        
        uiSelfie.SetActive( false );
        guideeyeobj.SetActive( false );
        
        backPressed();
    }
    
    public void camPressed()
    {
        wcTexture.Pause();
        
        Singleton<MusicController>.Instance.playSFX( MusicController.sfxtype.camera, false );
        
        Renderer	ballrenderer				= highball.GetComponent<Renderer>();
        ballrenderer.material.mainTexture      		= wcTexture;
        ballrenderer.sharedMaterial.mainTexture		= wcTexture;
        
        guideeyeobj.SetActive( false );
        
        uiSelfie.SetActive( false );
        ballui.SetActive( true );
        ballsactive									= true;
        
        saveSelfiePhoto();
        wcTexture.Stop();
    }
    
    public void camFlippedPressed()
    {
        bool	playing				= false;
        
        if ( camdeviceindex == 0 )
        {
            if ( camdevices.Length > 1 )
            {
                camdeviceindex	= 1;
            }
        }
        else
        {
            camdeviceindex	= 0;
        }
        
        if ( wcTexture.isPlaying == true )
        {
            playing			= true;
            
            wcTexture.Stop();
        }
        
        wcTexture.deviceName	= camdevices[camdeviceindex].name;
        
        if ( playing == true )
        {
            wcTexture.Play();
        }
    }
    
    public void backPressed()
    {
        if ( ballsactive == true )
        {
            enableSceneParticles( currentlyplayingwith );
            
            restoreUsingSelfieItem();
            
            setPlayerTrailColorUsingIndex(backuptrailcolindex);
            
            Singleton<GameControl>.Instance.backButtonPressed(2);
        }
        else
        {
            selecttext.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSELECT);

            Singleton<UIController>.Instance.ObjectGoOff(coinButton.gameObject);
            Singleton<UIController>.Instance.ObjectGoOff(buyButton.gameObject);
            
            Singleton<UIController>.Instance.ObjectGoOff(cointext.transform.parent.gameObject);
            Singleton<UIController>.Instance.ObjectGoOff(buyText.transform.parent.gameObject);

            ballinfoText.text				= string.Empty;

            selfieButton.SetActive( true );
            selfieitemsButton.SetActive( true );

            showhideSelfieItem( false );
            
            uiSelfie.SetActive( false );
            guideeyeobj.SetActive( false );
            ballui.SetActive( true );

            ballsactive						= true;
        }
    }
    
    private static Color32[] RotateMatrix( Color32[] matrix, int n )
    {
        Color32[]	ret			= new Color32[n*n];
        
        for ( int i = 0; i < n; ++i )
        {
            for ( int j = 0; j < n; ++j )
            {
                ret[i * n + j]	= matrix[(n - j - 1) * n + i];
            }
        }
        
        return ret;
    }
    
    public void takeSelfie()
    {
        Singleton<BallAttributes>.Instance.bringbsCardOnOff( false, screenside, true );
        
        if ( camdevices.Length > 0 )
        {
            uiSelfie.SetActive( true );
            guideeyeobj.SetActive( true );
            ballui.SetActive( false );
            ballsactive				= false;
            
            Renderer	ballrenderer			= highball.GetComponent<Renderer>();
            selfietexture						= ballrenderer.material.mainTexture;
            
            wcTexture.Play();
            
            ballrenderer.material.mainTexture      = wcTexture;
        }
    }
    
    public void customizeSelfie()
    {
        Singleton<BallAttributes>.Instance.bringbsCardOnOff( false, screenside, true );
        
        selfieButton.SetActive( false );
        selfieitemsButton.SetActive( false );
        
        ballsactive				= false;
        
        setupSelfieInfo();
        
        showhideSelfieItem( true );
    }
    
    private void setupSelfieInfo()
    {
        if ( string.IsNullOrEmpty( selfiepackcodes[selfiebundleidx] ) == false )
        {
            ballnameText.text			= Singleton<GameControl>.Instance.buyScript.GetProductTitle( selfiepackcodes[selfiebundleidx] );
            ballinfoText.text			= Singleton<GameControl>.Instance.buyScript.GetProductDescription( selfiepackcodes[selfiebundleidx] );
            
            if ( selfiepacklocked[selfiebundleidx] == 1 )
            {
                buyText.text = Singleton<GameControl>.Instance.buyScript.GetProductPrice( selfiepackcodes[selfiebundleidx] );
                Singleton<UIController>.Instance.ObjectComeOn(buyText.transform.parent.gameObject);
                Singleton<UIController>.Instance.ObjectComeOn(buyButton.gameObject);

                Singleton<UIController>.Instance.ObjectComeOn(cointext.transform.parent.gameObject);
                Singleton<UIController>.Instance.ObjectComeOn(coinButton.gameObject);

                cointext.text = selfiepackcoins[selfiebundleidx].ToString();
                selecttext.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eLOCKED);
            }
            else
            {
                selecttext.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSELECT);

                Singleton<UIController>.Instance.ObjectGoOff(buyButton.gameObject);
                Singleton<UIController>.Instance.ObjectGoOff(buyText.transform.parent.gameObject);

                Singleton<UIController>.Instance.ObjectGoOff(cointext.transform.parent.gameObject);
                Singleton<UIController>.Instance.ObjectGoOff(coinButton.gameObject);
            }
        }
        else
        {
            ballnameText.text			= Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSelfieball);
            ballinfoText.text			= Singleton<SBStrings>.Instance.GetString( SBStrings.eString.eSelfieitemsfunpack );

            selecttext.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSELECT);

            Singleton<UIController>.Instance.ObjectGoOff(buyButton.gameObject);
            Singleton<UIController>.Instance.ObjectGoOff(buyText.transform.parent.gameObject);

            Singleton<UIController>.Instance.ObjectGoOff(cointext.transform.parent.gameObject);
            Singleton<UIController>.Instance.ObjectGoOff(coinButton.gameObject);
        }
    }
    
    public void selfieBundleChange( int dir )
    {
        int	oldidx		= selfiebundleidx;

        if ( dir == 0 )
        {
            --selfiebundleidx;

            if ( selfiebundleidx < 0 )
            {
                selfiebundleidx	= selfiepackcodes.Length - 1;
            }
        }
        else
        {
            ++selfiebundleidx;
            
            if ( selfiebundleidx > ( selfiepackcodes.Length - 1 ) )
            {
                selfiebundleidx	= 0;
            }
        }
            
        Debug.Log( "selfieBundleChange to bundle " + selfiebundleidx );
        
        SetupSitemButtons();

        setupSelfieInfo();
        
        if ( ( selfiepacklocked[oldidx] == 1 ) && ( selfiepacklocked[prevselfiebundleidx] == 1 ) )
        {
            selfieitemobj.SetActive( false );
        }
    }

    public void playWithBundleSelfieItem( int bidx, int sidx )
    {
        GameObject	playerobj			= Singleton<GameControl>.Instance.getPlayerObj();

        foreach ( Transform child in playerobj.transform )
        {
            if ( child.gameObject.name.Contains( "Hat" ) == true )
            {
                playerhatobj			= child.gameObject;
                playerhatobj.SetActive( true );
                
                MeshFilter	playermesh	= playerhatobj.GetComponent<MeshFilter>();
                playermesh.mesh			= bundlemeshlist[selfiebundleidx][selfieitemidx - 1];
                
                break;
            }
        }
    }
    
    public void disableSelfieItem()
    {
        GameObject	playerobj					= Singleton<GameControl>.Instance.getPlayerObj();
        
        foreach ( Transform child in playerobj.transform )
        {
            if ( child.gameObject.name.Contains( "Hat" ) == true )
            {
                playerhatobj					= child.gameObject;
                playerhatobj.SetActive( false );
                break;
            }
        }
        
        selfieitemobj.SetActive(false);
        
        selfieitemindex									= 0;
        usingselfieitemidx								= 0;
    }
    
    public void playWithBall( int idx )
    {
        currentlyplayingwith							= idx;
        
        updateDayNight( idx );

        GameObject	playerobj							= Singleton<GameControl>.Instance.getPlayerObj();

        Renderer	playerrenderer						= playerobj.GetComponent<Renderer>();
        Renderer	ballrenderer						= theballs[idx].GetComponent<Renderer>();
        
        MeshFilter	playermesh							= playerobj.GetComponent<MeshFilter>();
        MeshFilter	ballmesh							= theballs[idx].GetComponent<MeshFilter>();

        playerrenderer.sharedMaterial					= ballrenderer.sharedMaterial;
        playermesh.mesh									= ballmesh.mesh;
        
        Player	playerscript							= playerobj.GetComponent<Player>();
        
        if ( playerscript.ballparticles != null )
        {
            playerscript.ballparticles.SetActive( false );
        }

        playerscript.ballparticles						= theballparticles[idx];

        playerscript.bFlyingMode						= theballs_flying[idx];
        
        Rigidbody	rb									= playerobj.GetComponent<Rigidbody>();
        
        if ( playerscript.bFlyingMode == true )
        {
            rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }
        else
        {
            rb.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }
        
        rb.mass = Singleton<BallAttributes>.Instance.data[currentlyplayingwith].weight / 9.81f;
        
        Singleton<LevelSpawner>.Instance.SetFloorBounce( Singleton<BallAttributes>.Instance.data[currentlyplayingwith].bounce );

        Singleton<BallAttributes>.Instance.populateProgressUIStats(Singleton<BallSelection>.Instance.currentlyplayingwith);

        if ( theballparticles[idx] != null )
        {
            BallParticles	ballparticlesscript			= theballparticles[idx].GetComponent<BallParticles>();
            ballparticlesscript.attachToObject			= playerobj;
        }
        
        bool	enableparticles							= enableSceneParticles( idx );
        
        if ( enableparticles == false )
        {
            disableAllSceneParticles();
        }
    }
    
    private int spidx;
    
    private bool enableSceneParticles( int idx )
    {
        if ( theballsceneparticles[idx] != null )
        {
            if ( theballsceneparticles[idx].activeInHierarchy == false )
            {
                disableAllSceneParticles();
                spidx	= idx;
                
                spscript			= theballsceneparticles[idx].GetComponent<SceneParticles>();
                spscript.running	= true;
                
                theballsceneparticles[idx].SetActive( true );
                
                if ( theballsceneparticles[idx].name.Contains( "Snow" ) )
                {
                    currentsceneparticlestype	= 1;
                }

                spscript.ForcePlay();
            }
            
            return true;
        }
        else
        {
            if ( ( spscript != null ) && ( theballsceneparticles[spidx].activeInHierarchy == true ) )
            {
                spscript.ForceStop();
                theballsceneparticles[spidx].SetActive( false );
                spscript			= null;
            }
            
            currentsceneparticlestype	= 0;
        }
        
        return false;
    }
    
    private void disableAllSceneParticles()
    {
        foreach ( GameObject sp in sceneparticles )
        {
            if ( sp.activeInHierarchy == true )
            {
                SceneParticles	spscript	= sp.GetComponent<SceneParticles>();
                spscript.running			= false;
                
                sp.SetActive( false );
            }
        }

        currentsceneparticlestype			= 0;
    }
    
    public bool isCurrentBallSceneSnowing()
    {
        if ( currentsceneparticlestype == 1 )
        {
            return true;
        }
        
        return false;
    }
    
    private SceneParticles spscript;

    public void progressUIselectBall( int state = 0 )
    {
        if ( Singleton<GameControl>.Instance.wasSelfiePackRecommended() == true )
        {
            highballindex			= 58;
            selectedfromprogressui	= true;
            
            playWithBundleSelfieItem( selfiebundleidx, selfieitemidx );
            playWithBall(highballindex);
            
            Singleton<GameControl>.Instance.backButtonPressed(1);
        }
        else
        {
            highballindex			= Singleton<GameControl>.Instance.getRecommendedBall();
            selectedfromprogressui	= true;
            
            selectBall( state );
        }
    }
    
    public void selectBall( int state = 0 )
    {
        if ( selfieitemleftButton.activeSelf == true )
        {
            if ( state == 1 )                                                          // buy
            {
                if ( selfiepacklocked[selfiebundleidx] == 1 )
                {
                    if ( Singleton<GameControl>.Instance.buyScript.BuyConsumable( selfiepackcodes[selfiebundleidx] ) == true )
                    {
                        // store purchase
                    }
                }
            }
            else if ( state == 2 )                                                     // coins
            {
                if ( selfiepacklocked[selfiebundleidx] == 1 )
                {
                    if ( Singleton<GameControl>.Instance.coinscollected >= selfiepackcoins[selfiebundleidx] )
                    {
                        Singleton<GameControl>.Instance.deductCoins( selfiepackcoins[selfiebundleidx] );
                        
                        boughtHighlightedObject();
                    }
                    else
                    {
                        ballinfoText.text = Singleton<SBStrings>.Instance.GetString( SBStrings.eString.eNOTENOUGHCOINS );                        
                    }
                }
            }
            else                                                                        // select
            {
                selfiebundleitemchosenonballscreen();
                
                return;
            }
        }
        else
        {
            if ( state == 1 )                                                          // buy
            {
                if ( theballs_locked[highballindex] == 1 )
                {
                    if ( theballs_buy[highballindex] == 1 )                             // for purchasing with iap
                    {
                            #if UNITY_WSA

                            #else
						            if ( Singleton<GameControl>.Instance.buyScript.BuyConsumable( theballs_codes[highballindex] ) == false )
						            {
							            ballinfoText.text = Singleton<SBStrings>.Instance.GetString( SBStrings.eString.eUnabletopurchase );
						            }
                            #endif
                    }
                }
            }
            else if ( state == 2 )                                                     // coins
            {
                if ( theballs_locked[highballindex] == 1 )
                {
                    
                    if ( Singleton<GameControl>.Instance.coinscollected >= theballs_coins[highballindex] )
                    {
                        Singleton<GameControl>.Instance.deductCoins( theballs_coins[highballindex] );
                        
                        boughtHighlightedObject();
                    }
                    else
                    {
                        ballinfoText.text = Singleton<SBStrings>.Instance.GetString( SBStrings.eString.eNOTENOUGHCOINS );
                    }
                }
            }
            else                                                                        // select
            {
                if ( theballs_locked[highballindex] != 1 )
                {
                    ballChosen();
                    
                    return;
                }
            }
        }
    }
    
    private void selfiebundleitemchosenonballscreen()
    {
        if ( selfiepacklocked[selfiebundleidx] != 1 )
        {
            if ( selfiepacklocked[prevselfiebundleidx] == 1 )
            {
                ballChosen();
            }
            else
            {
                selfieButton.SetActive( true );
                selfieitemsButton.SetActive( true );

                ballsactive							= true;
                
                showhideSelfieItem( false );
                
                usingselfieitemidx					= selfieitemidx;
                usingselfiebundleidx				= selfiebundleidx;
                
                playWithBundleSelfieItem( selfiebundleidx, selfieitemidx );
            }
        }
    }
    
    private void selfiebundleitemchosenonselfiescreen()
    {
        if ( selfiepacklocked[selfiebundleidx] != 1 )
        {
            usingselfieitemidx					= selfieitemidx;
            usingselfiebundleidx				= selfiebundleidx;
            
            playWithBundleSelfieItem( selfiebundleidx, selfieitemidx );
        }
    }
    
    private void ballChosen()
    {
        playWithBall( highballindex );
        
        Singleton<LevelSpawner>.Instance.MakeScene();
        
        Singleton<GameControl>.Instance.backButtonPressed(2);
        
        if ( testballs == false )
        {
            PlayerPrefs.SetInt( "ballselected", highballindex );
        }

        Singleton<AnalyticsController>.Instance.CustomEvent_BallSelect( highball.name, trailcolors[currentrailcolindex] );
    }
    
    private int getPlayerTrailColIndex()
    {
        int			colidx				= 0;

        GameObject	playerobj			= Singleton<GameControl>.Instance.getPlayerObj();

        foreach ( Transform child in playerobj.transform )
        {
            if ( ( child.gameObject.activeSelf == true ) && ( child.gameObject.name.Contains( "Trail" ) == true ) )
            {
                return colidx;
            }
            
            ++colidx;
        }

        return -1;
    }
    
    private void setPlayerTrailColorUsingIndex( int i )
    {
        currentrailcolindex	= i;

        GameObject	playerobj	= Singleton<GameControl>.Instance.getPlayerObj();
        
        foreach ( Transform child in playerobj.transform )
        {
            if ( child.gameObject.name == "Trail" + i.ToString() )
            {
                child.gameObject.SetActive( true );
            }
            else if ( child.gameObject.name.Contains("Trail") == true )
            {
                child.gameObject.SetActive( false );
            }
        }
    }
    
    public void colorSelect( int colindex )
    {
        setPlayerTrailColorUsingIndex( colindex );
        
        LineRenderer	linerenderer		= GetComponent<LineRenderer>();

        Color	endcol;
        
        if ( colindex == 7 )
        {
            endcol	= new Color( 0.7f, 0.7f, 0.7f );
        }
        else
        {
            endcol	= new Color( trailcolors[colindex].r * 1.7f , trailcolors[colindex].g * 1.7f , trailcolors[colindex].b * 1.7f );
        }

        linerenderer.SetColors( trailcolors[colindex], endcol );
    }
    
    public bool UnlockBallByName( string ballname )
    {
        for ( int i = 0; i < theballs.Length; i++ )
        {
            if ( ballname.Contains( theballs[i].name ) )
            {
                theballs_locked[i]		= 0;
                
                if ( testballs == false )
                {
                    PlayerPrefs.SetInt( theballs[i].name, theballs_locked[i] );
                }
                
                return true;
            }
        }
        
        return false;
    }

    private void updateBallFromPrefs( int i )
    {
        if ( testballs == false )
        {
            if ( PlayerPrefs.HasKey( theballs[i].name ) == false )
            {
                PlayerPrefs.SetInt( theballs[i].name, theballs_locked[i] );
            }
            else
            {
                theballs_locked[i]= PlayerPrefs.GetInt( theballs[i].name );
            }
        }
    }
    
    public void failedtobuyHighlightedObject()
    {
        Singleton<UIController>.Instance.ShowUIPopup( Singleton<SBStrings>.Instance.GetString( SBStrings.eString.ePURCHASERETRY ), 0 );
    }
    
    public void boughtHighlightedObject()
    {
        setUI();
        
        if ( selfieitemleftButton.activeSelf == true )
        {
            unlockBundleSelfieItem( selfiebundleidx );
        }
        else
        {
            unlockBall( highballindex );
        }
    }
    
    private void setUI()
    {
        if ( ballui.activeSelf == true )
        {
            Singleton<UIController>.Instance.ObjectGoOff(coinButton.gameObject);
            Singleton<UIController>.Instance.ObjectGoOff(buyButton.gameObject);
            
            Singleton<UIController>.Instance.ObjectGoOff(cointext.transform.parent.gameObject);
            Singleton<UIController>.Instance.ObjectGoOff(buyText.transform.parent.gameObject);
            
            selecttext.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSELECT);
            
            Singleton<BallAttributes>.Instance.setLock( highballindex );
        }
        
        if ( ( uiSelfie.activeSelf == true ) && ( theballs[highballindex].name.Contains( "Selfie" ) == true ) )
        {
            if ( selfieitemleftButton.activeSelf == false )
            {
                selfieButton.SetActive( true );
                selfieitemsButton.SetActive( true );
            }
        }
    }
    
    public void unlockBall( int idx )
    {
        theballs_locked[idx]	= 0;
        
        if ( testballs == false )
        {
            PlayerPrefs.SetInt( theballs[idx].name, 0 );
        }
        
        if ( theballs[idx].name.Contains( "Selfie" ) == true )
        {
            selfieButton.SetActive( true );
            selfieitemsButton.SetActive( true );
        }
        
        setUI();
    }
    
    public void unlockBundleSelfieItem( int idx )
    {
        selfiepacklocked[idx]	= 0;
        PlayerPrefs.SetInt( "Bundle" + idx.ToString("D2"), 0 );
        
        setUI();
    }
    
    public void setupBallSettings()
    {
        for ( int i = 0; i < theballs.Length; i++ )
        {
            updateBallFromPrefs( i );
        }
        
        for ( int i = 1; i < selfiepacklocked.Length; ++i )
        {
            selfiepacklocked[i]	= PlayerPrefs.GetInt( "Bundle" + i.ToString("D2"), 1 );
        }
        
        GameObject	playerobj	= Singleton<GameControl>.Instance.getPlayerObj();
        
        foreach ( Transform child in playerobj.transform )
        {
            if ( child.gameObject.name.Contains( "Hat" ) == true )
            {
                child.gameObject.SetActive( false );
                playerhatobj		= child.gameObject;
                
                break;
            }
        }
        
        foreach ( Transform child in transform )
        {
            if ( child.gameObject.name == "Selfieball" )
            {
                foreach ( Transform child1 in child.transform )
                {
                    if ( child1.gameObject.name == "SelfieItem" )
                    {
                        selfieitemobj			= child1.gameObject;
                        
                        selfieitemrend			= selfieitemobj.GetComponent<Renderer>();
                        selfieitemmesh			= selfieitemobj.GetComponent<MeshFilter>();
                        
                        selfieitemobj.SetActive( true );
                    }
                    else if ( child1.gameObject.name == "GuideEyes" )
                    {
                        guideeyeobj				= child1.gameObject;
                        guideeyeobj.SetActive( false );
                    }
                }
            }
        }
        
        selfieitemleftButton.SetActive( false );
        selfieitemrightButton.SetActive( false );
        
        if ( selfieitemindex == 0 )
        {
            selfieitemobj.SetActive( false );
        }
        else
        {
            selfieitemobj.SetActive( true );
            selfieitemobj.transform.localPosition	= Vector3.zero;
        }
    }
    
    private void showhideSelfieItem( bool onoff )
    {
        selfieitemleftButton.SetActive( onoff );
        selfieitemrightButton.SetActive( onoff );
        
        ShowSitemButtons( onoff );
        
        if ( onoff == true )
        {
            ShowTrailButtons( false );
        }
        else
        {
            ShowTrailButtons( true );
        }
    }
    
    public void selfieFixOrientation()
    {
        int rotationAngle	= wcTexture.videoRotationAngle;
        
        if ( rotationAngle != 0 )
        {
            selfieRotationAngle		= rotationAngle;
            
            selfieUseOrientation();
        }
    }
    
    private void selfieUseOrientation()
    {
        Renderer	ballrenderer		= selfieballobj.GetComponent<Renderer>();
        
        Quaternion	rot					= Quaternion.AngleAxis( selfieRotationAngle, Vector3.back );
        
        Matrix4x4	mat					= Matrix4x4.TRS( Vector3.zero, rot, new Vector3( 1, 1, 1 ) );
        ballrenderer.material.SetMatrix( "_Rotation", mat );
        
        selfiematrix				= mat;
    }
    
    private void saveSelfiePhoto()
    {
        Texture2D	tx			= new Texture2D( wcTexture.width, wcTexture.height );
        
        tx.SetPixels( wcTexture.GetPixels() );
        tx.Apply();
        
        Renderer	ballrenderer			= highball.GetComponent<Renderer>();
        ballrenderer.material.mainTexture		= tx;
        ballrenderer.sharedMaterial.mainTexture	= tx;
        
        selfietexture						= tx;
        
        System.IO.File.WriteAllBytes( Application.persistentDataPath + "/SkillySelfie.png", tx.EncodeToPNG() );
        
        PlayerPrefs.SetFloat( "selfierotationangle", selfieRotationAngle );
    }
    
    private void loadSelfiePhoto()
    {
        if ( System.IO.File.Exists( Application.persistentDataPath + "/SkillySelfie.png" ) == true )
        {
            Renderer	ballrenderer			= selfieballobj.GetComponent<Renderer>();
            
            byte[]		imgbytes				= System.IO.File.ReadAllBytes( Application.persistentDataPath + "/SkillySelfie.png" );
            
            if ( imgbytes != null )
            {
                ( (Texture2D)ballrenderer.material.mainTexture ).LoadImage( imgbytes );
                
                selfieRotationAngle				= PlayerPrefs.GetFloat( "selfierotationangle" );
                selfieUseOrientation();
            }
        }
    }
    
    public void unlockAllTheBalls()
    {
        for ( int i = 0; i < theballs_locked.Length; i++ )
        {
            theballs_locked[i] = 0;
        }
    }
    
    public void resetAllTheBalls()
    {
        for ( int i = 0; i < theballs.Length; i++ )
        {
            PlayerPrefs.DeleteKey( theballs[i].name );
        }
    }
    
    public void unlockAllTheSelfieItems()
    {
        for ( int i = 1; i < selfiepacklocked.Length; i++ )
        {
            selfiepacklocked[i]	= 0;
        }
    }
    
    public void resetAllTheSelfieItems()
    {
        for ( int i = 1; i < selfiepacklocked.Length; i++ )
        {
            selfiepacklocked[i] = 1;
            PlayerPrefs.SetInt( "Bundle" + i.ToString("D2"), 1 );
        }
    }

    private void ShowTrailButtons( bool onoff )
    {
        for ( int i = 0; i < trailbuttons.Length; ++i )
        {
            trailbuttons[i].SetActive( onoff );
        }
    }
    
    private void ShowSitemButtons( bool onoff )
    {
        for ( int i = 0; i < sitembuttons.Length; ++i )
        {
            sitembuttons[i].SetActive( onoff );
        }
    }
    
    public void SelfieIconPressed( int idx )
    {
        prevselfiebundleidx			= selfiebundleidx;
        prevselfieitemidx			= selfieitemidx;
        
        if ( idx == 0 )                                 // switch item off
        {
            selfieitemobj.SetActive( false );
            disableSelfieItem();
        }
        else
        {
            selfieitemidx			= idx;

            selfieitemmesh.mesh		= bundlemeshlist[selfiebundleidx][selfieitemidx - 1];
            selfieitemobj.SetActive( true );
            selfieitemobj.transform.localPosition	= Vector3.zero;
            
            selfiebundleitemchosenonselfiescreen();
        }
    }
    
    public void restoreUsingSelfieItem()
    {
        if ( usingselfieitemidx == 0 )
        {
            selfieitemobj.SetActive( false );
        }
        else
        {
            selfieitemidx			= usingselfieitemidx;
            
            selfieitemmesh.mesh		= bundlemeshlist[usingselfiebundleidx][usingselfieitemidx - 1];
            selfieitemobj.SetActive( true );
            selfieitemobj.transform.localPosition	= Vector3.zero;
        }
    }

    private void SetupSitemButtons()
    {
        for ( int i = 0; i < sitembuttons.Length -1; ++i )
        {
            Image	sitemimage		= sitembuttons[i].GetComponent<Image>();
            sitemimage.sprite		= bundlespritelist[selfiebundleidx][i];
        }
    }

    private void SetupSelfieBundles()
    {
        bundlemeshlist				= new Mesh[selfiepackcodes.Length][];
        
        for ( int bundleidx = 0; bundleidx < selfiepackcodes.Length; ++bundleidx )
        {
            bundlemeshlist[bundleidx]		= Resources.LoadAll<Mesh>( "Bundles/Models/Bundle" + bundleidx.ToString("D2") );
        }
        
        bundlespritelist			= new Sprite[selfiepackcodes.Length][];
        
        for ( int bundleidx = 0; bundleidx < selfiepackcodes.Length; ++bundleidx )
        {
            bundlespritelist[bundleidx]		= Resources.LoadAll<Sprite>( "Bundles/Sprites/Bundle" + bundleidx.ToString("D2") );
        }

        SetupSitemButtons();
    }

    public int getRandomLockedBall( int coinrange )
    {
        int	idx	= -1;

        for ( int checks = 0; checks < 100; ++checks )
        {
            idx		= Random.Range( 0, theballs.Length );
            
            if ( ( theballs_locked[idx] == 1 ) && ( theballs_coins[idx] <= coinrange ) )
            {
                return idx;
            }
        }
        
        return -1;
    }
    
    public int getRandomAnyLockedBall()
    {
        int[]	rareballitems	= { 58, 40, 29, 23 };
        int[]	freeballitems	= { 60, 61, 62, 58 };
        
        int		idx				= -1;
        
        int		newballcount	= PlayerPrefs.GetInt( "newballcount" );
        
        if ( ( Random.Range( 0, 100 ) < 60 ) || ( newballcount < 5 ) )
        {
            for ( int checks = 0; checks < 100; ++checks )
            {
                idx		= freeballitems[ Random.Range( 0, freeballitems.Length ) ];
                
                if ( theballs_locked[idx] == 1 )
                {
                    ++newballcount;
                    PlayerPrefs.SetInt( "newballcount", newballcount );
                    
                    return idx;
                }
            }
        }
        
        if ( Random.Range( 0, 100 ) < 60 )
        {
            for ( int checks = 0; checks < 100; ++checks )
            {
                idx		= rareballitems[ Random.Range( 0, rareballitems.Length ) ];
                
                if ( theballs_locked[idx] == 1 )
                {
                    return idx;
                }
            }
        }
        
        for ( int checks = 0; checks < 100; ++checks )
        {
            idx		= Random.Range( 0, theballs.Length );
            
            if ( theballs_locked[idx] == 1 )
            {
                return idx;
            }
        }
        
        return -1;
    }
    
    public int getRecommendedBallToBuy()
    {
        int	idx	= -1;

        for ( int checks = 0; checks < 100; ++checks )
        {
            idx		= Random.Range( 0, theballs.Length );
            
            if ( ( theballs_locked[idx] == 1 ) && ( theballs_buy[idx] == 1 ) )
            {
                return idx;
            }
        }
        
        return -1;
    }

    public int getRecommendedBundleToBuy()
    {
        int	idx	= -1;
        
        for ( int checks = 0; checks < 100; ++checks )
        {
            idx		= Random.Range( 0, selfiepackcodes.Length );
            
            if ( selfiepacklocked[idx] == 1 )
            {
                return idx;
            }
        }
        
        return -1;
    }

    public void setSelfieItemMesh( int bidx, int idx )
    {
        selfieitemmesh.mesh		= bundlemeshlist[bidx][idx - 1];
        selfieitemobj.SetActive( true );
        selfieitemobj.transform.localPosition	= Vector3.zero;
    }
    
    public bool SelfieBallIsUnlocked()
    {
        if ( theballs_locked[58] == 0 )
        {
            return true;
        }
        
        return false;
    }

    public void setBallsActive( bool bonoff )
    {
        ballsactive			= bonoff;
    }

    public GameObject getselfieitemobj()
    {
        return selfieitemobj;
    }

    public void makeColor( int idx )
    {

    }

    public void makeBlackandWhite( int idx )
    {
    }
    
    public int getBundleMeshCount( int bundleidx )
    {
        return bundlemeshlist[bundleidx].Length;
    }

    public void setSelfieIndexes( int bundleidx, int idx )
    {
        selfiebundleidx		= bundleidx;
        selfieitemidx		= idx;
    }
    
    public int getHighlightedIndex()
    {
        return highballindex;
    }
}
