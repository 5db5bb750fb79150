/*
 * Builds a three-lane course ahead of the camera and keeps extending it. The course is made of
 * floors, ramps with walls, side buildings, cross sections with traffic, obstacle stages, coins,
 * power-ups, asteroids and sky lanes. Start loads one template instance of every numbered
 * resource, measures it and parks it out of view; spawners then Instantiate copies of those
 * templates and advance per-kind z cursors. Every spawned object is recorded in six parallel lists
 * (object, kind, renderer, mesh, half size, box extents) that must stay index-aligned. Once
 * MonitorSpawns flags readiness, SpawnLevel retires objects that have passed the camera and
 * respawns floors each frame, and levelSpawnUpdate keeps buildings and the running sequence filled
 * out to the far clip plane. chooseNextSequence alternates ramp-and-wall runs with
 * difficulty-chosen stages, each introduced by a cross section.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class LevelSpawner : Singleton<LevelSpawner> {

	// Declaring the Enum
	enum ramptype
	{
		/// <summary>
		/// Values 1 to 3 follow the order short, medium, long; spawnRampandWall maps the ints it
		/// draws for nextramptospawn onto these same three kinds.
		/// </summary>
		SHORT = 1,
		MEDIUM = 2,
		LONG = 3,
	}

	/// <summary>
	/// Values index respawnCounts, which Start sizes to (int)LAST, so any kind used as an index
	/// must stay below LAST. SpawnLevel reads the kind back from spawnTypePool to decide whether a
	/// passed object is removed, or, for ASTEROID and SKYLANE, kept and recycled in place.
	/// </summary>
	enum objtype {
		FLOOR = 1,
		LEFTBUILDING = 2,
		RIGHTBUILDING = 3,
		CROSSSECTION = 4,
		SCENERY = 5,
		RAMP = 6,
		WALL = 7,
		COIN = 8,
		VEHICLE = 9,
		TUNNEL = 10,
		DUCKROLL = 11,
		DUCKSHOOT = 12,
		HOOPS = 13,
		BALLSANDTUBES = 14,
		CURVEDPIPES = 15,
		MEGATRAPS = 16,
		BOMBS = 17,
		ASTEROID = 18,
		SKYLANE = 19,
		LAST = 20,
	}

	/// <summary>
	/// Stage kinds listed in stype and returned by getCurrentStageType, which uses LAST to mean no
	/// stage has been chosen yet. RAMPANDWALL is the run chooseNextSequence falls back to between
	/// stages.
	/// </summary>
	public enum seqtype {
		RAMPANDWALL = 1,
		TUNNEL= 2,
		DUCKROLL = 3,
		DUCKSHOOT = 4,
		HOOPS = 5,
		BALLSANDTUBES = 6,
		CURVEDPIPES = 7,
		MEGATRAPS = 8,
		BOMBS = 9,
		LAST = 10
	}

	/// <summary>
	/// Stages in difficulty order. chooseNextSequence reads the entry at difficulty / 2, and its
	/// flprefaboverrides table holds one prefab override per entry here, so both arrays must keep the
	/// same length and order.
	/// </summary>
	seqtype [] stype = {	seqtype.TUNNEL,
							seqtype.TUNNEL,
							seqtype.DUCKROLL,
							seqtype.HOOPS,
							seqtype.BALLSANDTUBES,
							seqtype.TUNNEL,
							seqtype.HOOPS,
							seqtype.DUCKSHOOT,
							seqtype.TUNNEL,
							seqtype.BALLSANDTUBES,
							seqtype.CURVEDPIPES,
							seqtype.MEGATRAPS,
							seqtype.BOMBS
                        };

	/// <summary>
	/// Visibility switches read while spawning: buildings, walls (which gate every sequence),
	/// asteroids and sky lanes are skipped when false. vehiclesVisible both suppresses
	/// cross-section traffic and makes spawnFloor draw a random floor instead of the queued one.
	/// </summary>
	public bool vehiclesVisible = true;
	public bool wallsVisible = true;
	public bool buildingsVisible = true;
	public bool asteroidsVisible = true;
	public bool skylanesVisible = true;

	[SerializeField]
	public Light dirlight;

	/// <summary>
	/// Indexed by wall prefab number minus one in spawnWall after the wall's children are set up,
	/// so each array needs an entry for every wall number that can be chosen, up to numwalls.
	/// </summary>
	public float[] shortramp2wallgap;
	public float[] mediumramp2wallgap;
	public float[] longramp2wallgap;

	/// <summary>
	/// Distance added to the ramp cursor before each ramp is placed, picked by the ramp's length,
	/// so it sets the space between the previous wall and the next ramp.
	/// </summary>
	public float shortwall2rampgap = 80f;
	public float mediumwall2rampgap = 80f;
	public float longwall2rampgap = 80f;
	/// <summary>
	/// crosssectiongap spaces a cross section from the buildings before it and is added again to
	/// both building cursors after it; buildinggap is the spacing between consecutive side
	/// buildings.
	/// </summary>
	public float crosssectiongap = 20f;
	public float buildinggap = 8f;
	/// <summary>
	/// spawnAsteroids and spawnSkyLanes loop from 1 while below these counts, so a value of 32
	/// yields 31 objects.
	/// </summary>
	public int asteroidcount = 32;
	public int skylanecount = 32;

	//make these public as we need them in the aitweaker script
	public int numfloors = 1;
	/// <summary>
	/// How many numbered resources of each kind initAllPrefabs loads, e.g. numwalls 6 loads WL01 to
	/// WL06. Spawners pick n with Random.Range(1, count + 1) and index [n - 1], so a count of zero
	/// leaves nothing to index.
	/// </summary>
	public int numwalls = 1;
	public int numshortramps = 1;
	public int numlongramps = 1;
	public int nummediumramps = 1;
	public int numsmallbuilds = 1;
	public int nummediumbuilds = 1;
	public int numlargebuilds = 1;
	public int numtallbuilds = 1;
	public int numcrosssections = 1;
	public int numlargevehicles = 1;
	public int nummediumvehicles = 1;
	public int numsmallvehicles = 1;
	public int numtunnels = 1;
	public int numducks = 1;
	public int numhoops = 1;
	public int numbnts = 1;
	public int numcps = 1;
	public int nummts = 1;
	public int numbombs = 1;
	public int numasteroids = 1;
	public int numskylanes = 1;

	/// <summary>
	/// Placement cursors: floorpos steps 128 per floor, the two building cursors advance per side,
	/// nextramppos carries ramps, walls, tunnels and every stage, and nextvehiclepos carries
	/// cross-section traffic. The building cursors start 18 units to each side of the centre.
	/// </summary>
	Vector3 floorpos = Vector3.zero;
	Vector3 nextbuildingleftpos = new Vector3(-18f,0,0);
	Vector3 nextbuildingrightpos = new Vector3(18f,0,0);
	Vector3 nextramppos = new Vector3(0,0,0);
	Vector3 coinpos = new Vector3(0,0,0);
	Vector3 nextvehiclepos = Vector3.zero;

	/// <summary>
	/// Floor number (1-based) used by spawnFloor until floors pass the latest cross section;
	/// queuedfloorprefabindex is the number queueNewFloor chose for floors beyond it.
	/// </summary>
	int floorprefabindex = 1;
	int queuedfloorprefabindex = 1;

	/// <summary>
	/// Remaining batches per kind for the running sequence, indexed by (int)objtype. spawnSequence
	/// decrements before testing, so a count of n yields n batches including the one
	/// chooseNextSequence spawns itself; -1 marks kinds not in play.
	/// </summary>
	int [] respawnCounts;

	/// <summary>
	/// Template instances, one per numbered resource, loaded by initAllPrefabs and parked far back;
	/// spawners Instantiate copies of them. Index n - 1 holds resource number n, and the
	/// single-item lists hold the coin and each power-up.
	/// </summary>
	List<GameObject> floorprefabs;
	List<GameObject> wallprefabs;
	List<GameObject> tunnelprefabs;
	List<GameObject> duckprefabs;
	List<GameObject> hoopprefabs;
	List<GameObject> bntprefabs;
	List<GameObject> cpprefabs;
	List<GameObject> mtprefabs;
	List<GameObject> bombprefabs;
	List<GameObject> shortrampprefabs;
	List<GameObject> mediumrampprefabs;
	List<GameObject> longrampprefabs;
	List<GameObject> smallbuildprefabs;
	List<GameObject> mediumbuildprefabs;
	List<GameObject> largebuildprefabs;
	List<GameObject> tallbuildprefabs;
	List<GameObject> crosssectionprefabs;
	List<GameObject> smallvehicleprefabs;
	List<GameObject> mediumvehicleprefabs;
	List<GameObject> largevehicleprefabs;
    List<GameObject> coinprefab;
	List<GameObject> jumperprefab;
	List<GameObject> twisterprefab;
	List<GameObject> ghostprefab;
	List<GameObject> reverseprefab;
	List<GameObject> slowprefab;
	List<GameObject> timeprefab;
	List<GameObject> reviveprefab;
	List<GameObject> healthprefab;
	List<GameObject> shieldprefab;
	List<GameObject> asteroidprefabs;
	List<GameObject> skylaneprefabs;

	/// <summary>
	/// Per-template half sizes from CalculateHalfSize, index-aligned with the matching template
	/// list; spawners copy the entry into spawnHS so checkSpawn can tell when a copy is fully
	/// behind the camera.
	/// </summary>
	List<float> floorprefabsHS;
	List<float> wallprefabsHS;
	List<float> tunnelprefabsHS;
	List<float> duckprefabsHS;
	List<float> hoopprefabsHS;
	List<float> bntprefabsHS;
	List<float> cpprefabsHS;
	List<float> mtprefabsHS;
	List<float> bombprefabsHS;
	List<float> shortrampprefabsHS;
	List<float> mediumrampprefabsHS;
	List<float> longrampprefabsHS;
	List<float> smallbuildprefabsHS;
	List<float> mediumbuildprefabsHS;
	List<float> largebuildprefabsHS;
	List<float> tallbuildprefabsHS;
	List<float> crosssectionprefabsHS;
	List<float> smallvehicleprefabsHS;
	List<float> mediumvehicleprefabsHS;
	List<float> largevehicleprefabsHS;
	List<float> asteroidprefabsHS;
	List<float> skylaneprefabsHS;

	
	/// <summary>
	/// Per-template box-collider extents from GetBoxColliderExtents, index-aligned with the
	/// template lists; a zero vector marks a template without a BoxCollider, which sends the
	/// FromPool size helpers to mesh, renderer or scale instead.
	/// </summary>
	List<Vector3> floorprefabsBC;
	List<Vector3> wallprefabsBC;
	List<Vector3> tunnelprefabsBC;
	List<Vector3> duckprefabsBC;
	List<Vector3> hoopprefabsBC;
	List<Vector3> bntprefabsBC;
	List<Vector3> cpprefabsBC;
	List<Vector3> mtprefabsBC;
	List<Vector3> bombprefabsBC;
	List<Vector3> shortrampprefabsBC;
	List<Vector3> mediumrampprefabsBC;
	List<Vector3> longrampprefabsBC;
	List<Vector3> smallbuildprefabsBC;
	List<Vector3> mediumbuildprefabsBC;
	List<Vector3> largebuildprefabsBC;
	List<Vector3> tallbuildprefabsBC;
	List<Vector3> crosssectionprefabsBC;
	List<Vector3> smallvehicleprefabsBC;
	List<Vector3> mediumvehicleprefabsBC;
	List<Vector3> largevehicleprefabsBC;
	List<Vector3> asteroidprefabsBC;
	List<Vector3> skylaneprefabsBC;


	/// <summary>
	/// Six parallel lists describing each live spawned object; entry i of every list belongs to
	/// spawnPool[i]. spawnThisTypeAt and the add...ToPoolByObj helpers fill the first four, and
	/// callers must add the spawnHS and spawnBC entries themselves, so one missed Add shifts every
	/// later index.
	/// </summary>
	List<GameObject> spawnPool;
	List<objtype> spawnTypePool; //this is a list that will help determine what type of object to spawn again
	List<Renderer> spawnRenderer;
	List<Mesh> spawnMesh;
	List<float> spawnHS; //position half height
	List<Vector3> spawnBC; //position box collider

	/// <summary>
	/// Quarter turns about Y used when measuring templates and when orienting buildings: left
	/// buildings get rotminus90, right buildings rot90.
	/// </summary>
	Vector3 rot90 = new Vector3 (0,90,0);
	Vector3 rotminus90 = new Vector3 (0,-90,0);
	/// <summary>
	/// Half depth of the last building on each side, added into the next step so buildings of
	/// different depths keep buildinggap between their faces.
	/// </summary>
	float prevbuildingleftscz = 0f;
	float prevbuildingrightscz = 0f;
	/// <summary>
	/// Serves as a retry bound for random re-draws, as the number of ducks, bombs and coins per
	/// batch, and as the two-digit naming threshold in initAllPrefabs. FROMCOINPOOLSIZE is the 0 to
	/// 99 range for percentage rolls.
	/// </summary>
	const int FROMPOOLSIZE = 10;
	const int FROMCOINPOOLSIZE = 100;
	/// <summary>
	/// Set by MonitorSpawns at the end of the frame in which the scene was built and cleared by
	/// CleanScene; SpawnLevel does nothing until it is true.
	/// </summary>
	bool bReadyToSpawn = false;
	/// <summary>
	/// Raised when a cross section is placed and lowered by checkSpawn when crossSectionObject
	/// passes behind the camera.
	/// </summary>
	bool bCrossSectionActive = false;
	/// <summary>
	/// Lanes are numbered 1 to 3 (x -2, 0, 2 for ramps and walls); nextramptospawn is 1, 2 or 3 for
	/// a short, medium or long ramp next.
	/// </summary>
	int nextlanetospawn = 0;
	int nextramptospawn = 0;
	/// <summary>
	/// Most recent cross section; spawnFloor compares floorpos to its z to decide when to switch to
	/// the queued floor.
	/// </summary>
	GameObject crossSectionObject = null;
	/// <summary>
	/// Templates are moved to this z so they sit well behind the starting camera, away from the
	/// course.
	/// </summary>
	const float SAFEZ = -2000.0f; //for spawning far away
	Vector3 pcscratchvec = Vector3.zero; //used for positionCollider

	/// <summary>
	/// Cached in Start from Camera.main; the far clip distance ahead of the camera is the spawning
	/// horizon for buildings and sequences.
	/// </summary>
	Transform cameraTransform;
	float cameraFarClipPlane;
	/// <summary>
	/// Scale given to the StarterWall02Arrows_Middle child for ramps in lane 3; the negative x
	/// mirrors it.
	/// </summary>
	Vector3 wl02flipscale;

	bool bPrefabsReady = false; //will be true when prefab spawning is complete

	/// <summary>
	/// False until preparePrefabs has built the first scene; MakeScene and CleanScene leave it
	/// unchanged.
	/// </summary>
	public bool prefabsAreReady()
	{
		return bPrefabsReady;
	}

	/// <summary>
	/// Running sequence and its index into stype (-1 before the first stage). sequenceprefabindex
	/// is the prefab number chosen for the stage and is read by the tunnel, hoop, tube, pipe and
	/// trap spawners.
	/// </summary>
	seqtype currentSequence = seqtype.RAMPANDWALL; 
	int currentseqindex = -1;
	int sequenceprefabindex = -1; //this is used to override the flprefaboverride

	/// <summary>
	/// Started from Start; after the first frame ends it warms shaders and builds the opening scene
	/// with floors starting at z 32, while MakeScene's rebuilds start them at 0. It spawns sky
	/// lanes, three floors, buildings (not in trial mode), the opening ramps and asteroids.
	/// Buildings come before ramps because spawnStartRamps can reach chooseNextSequence, whose
	/// cross section reads the building cursors.
	/// </summary>
	IEnumerator preparePrefabs()
	{
		yield return new WaitForEndOfFrame(); //We need to wait for application to fully load and ready to display before calling these next lines

		Shader.WarmupAllShaders ();

		Debug.Log ("preparePrefabs");

		floorpos = new Vector3 (0, 0, 32);
		prevbuildingleftscz = 0f;
		nextbuildingleftpos = new Vector3 (-18f, 0, 0);
		prevbuildingrightscz = 0f;
		nextbuildingrightpos = new Vector3 (18f, 0, 0);
		nextramppos = new Vector3 (0, 0, 0);
		if (skylanesVisible) {
			spawnSkyLanes ();
		}
		spawnFloor (true);
		if (buildingsVisible && !Singleton<GameControl>.Instance.getIsTrialMode ()) {
			spawnStartBuildings ();
		}
		if (wallsVisible) {
			spawnStartRamps ();
		}
		if (asteroidsVisible) {
			spawnAsteroids ();
		}

		bPrefabsReady = true;
	}

	/// <summary>
	/// Marks every kind inactive with -1 and gives RAMP a count of 1, so the first spawnSequence
	/// call after a reset decrements it to 0 and goes straight to chooseNextSequence. Also forgets
	/// the current stage and its prefab number.
	/// </summary>
	void setuprespawnCounts()
	{
		for (int i = 0; i < respawnCounts.Length; i++) {
			respawnCounts [i] = -1;
		}
		respawnCounts [(int)objtype.RAMP] = 1;
		currentSequence = seqtype.RAMPANDWALL;
		currentseqindex = -1;
		sequenceprefabindex = -1;
	}

	void Awake () {
	}

	/// <summary>
	/// Rebuilds the course from scratch: CleanScene destroys and forgets every spawned object, the
	/// same spawners as preparePrefabs run again, and MonitorSpawns is restarted so SpawnLevel
	/// waits for the end of the frame before resuming.
	/// </summary>
	public void MakeScene()
	{
		CleanScene ();
		if (skylanesVisible) {
			spawnSkyLanes ();
		}
		spawnFloor (true);
		if (buildingsVisible && !Singleton<GameControl>.Instance.getIsTrialMode ()) {
			spawnStartBuildings ();
		}
		if (wallsVisible) {
			spawnStartRamps ();
		}
		if (asteroidsVisible) {
			spawnAsteroids ();
		}
		StartCoroutine ("MonitorSpawns");
	}

	/// <summary>
	/// Clears bReadyToSpawn so SpawnLevel idles until MonitorSpawns runs again, resets the cursors,
	/// destroys every spawned copy and empties all six parallel lists. Templates are not in
	/// spawnPool, so they survive.
	/// </summary>
	public void CleanScene()
	{
		bReadyToSpawn = false;
		bCrossSectionActive = false;

		floorpos = Vector3.zero;
		prevbuildingleftscz = 0f;
		nextbuildingleftpos = new Vector3 (-18f, 0, 0);
		prevbuildingrightscz = 0f;
		nextbuildingrightpos = new Vector3 (18f, 0, 0);
		nextramppos = new Vector3 (0, 0, 0);

		// MonitorSpawns is only ever started by name, which is what lets it be stopped by name
		// here.
		StopCoroutine ("MonitorSpawns");

		for (int i = 0; i < spawnPool.Count; i++) {
			Destroy (spawnPool [i]);
		}

		// With RAMP back at 1, the first spawnSequence call after a rebuild starts a fresh stage
		// choice.
		setuprespawnCounts ();
		spawnPool.Clear();
		spawnTypePool.Clear();
		spawnMesh.Clear();
		spawnRenderer.Clear();
		spawnHS.Clear ();
		spawnBC.Clear ();
	}

	/// <summary>
	/// Templates must exist before any spawner runs, and the lists and respawnCounts must exist
	/// before the coroutines and setuprespawnCounts use them. Both coroutines yield to the end of
	/// the frame first, so setuprespawnCounts still runs before preparePrefabs spawns anything.
	/// </summary>
	void Start () {
		wl02flipscale = new Vector3 (-2f, 2f, 1f);
		cameraTransform = Camera.main.transform;
		cameraFarClipPlane = Camera.main.farClipPlane;
		initAllPrefabs ();
		respawnCounts = new int[(int)objtype.LAST];
		spawnPool = new List<GameObject> ();
		spawnTypePool = new List<objtype> ();
		spawnRenderer = new List<Renderer> ();
		spawnMesh = new List<Mesh> ();
		spawnHS = new List<float> ();
		spawnBC = new List<Vector3> ();
		StartCoroutine (preparePrefabs());
		StartCoroutine ("MonitorSpawns");
		setuprespawnCounts ();
	}

	/// <summary>
	/// SpawnLevel returns at once until bReadyToSpawn is set.
	/// </summary>
	void Update()
	{
		SpawnLevel ();
	}

	/// <summary>
	/// Sky-lane lane switching: repositionSkyLane adds frame time to skylanetimer and, once it
	/// passes skylanetime seconds, moves skylanelane (0 to 2) to a different lane.
	/// </summary>
	float skylanetimer = 0f;
	float skylanetime = 1f;
	int skylanelane = 0;

	/// <summary>
	/// Loads every numbered resource for each kind, instantiates one template per resource, records
	/// its box extents and half size in the matching BC and HS lists, then moves it to SAFEZ.
	/// Measuring happens before the move, and the three lists of a kind share indices. Numbers
	/// below FROMPOOLSIZE are zero-padded, so floor 3 loads Prefabs/Floors/FL03 and floor 12 loads
	/// FL12.
	/// </summary>
	void initAllPrefabs()
	{
		floorprefabs = new List<GameObject> ();
		wallprefabs = new List<GameObject> ();
		shortrampprefabs = new List<GameObject> ();
		mediumrampprefabs = new List<GameObject> ();
		longrampprefabs = new List<GameObject> ();
		smallbuildprefabs = new List<GameObject> ();
		mediumbuildprefabs = new List<GameObject> ();
		largebuildprefabs = new List<GameObject> ();
		tallbuildprefabs = new List<GameObject> ();
		crosssectionprefabs = new List<GameObject> ();
		smallvehicleprefabs = new List<GameObject>();
		mediumvehicleprefabs = new List<GameObject>();
		largevehicleprefabs = new List<GameObject>();
		tunnelprefabs = new List<GameObject> ();
		duckprefabs = new List<GameObject> ();
		hoopprefabs = new List<GameObject> ();
		bntprefabs = new List<GameObject> ();
		cpprefabs = new List<GameObject> ();
		mtprefabs = new List<GameObject> ();
		bombprefabs = new List<GameObject> ();
		asteroidprefabs = new List<GameObject> ();
		skylaneprefabs = new List<GameObject> ();

		floorprefabsHS = new List<float> ();
		wallprefabsHS = new List<float> ();
		shortrampprefabsHS = new List<float> ();
		mediumrampprefabsHS = new List<float> ();
		longrampprefabsHS = new List<float> ();
		smallbuildprefabsHS = new List<float> ();
		mediumbuildprefabsHS = new List<float> ();
		largebuildprefabsHS = new List<float> ();
		tallbuildprefabsHS = new List<float> ();
		crosssectionprefabsHS = new List<float> ();
		smallvehicleprefabsHS = new List<float> ();
		mediumvehicleprefabsHS = new List<float> ();
		largevehicleprefabsHS = new List<float> ();
		tunnelprefabsHS = new List<float> ();
		duckprefabsHS = new List<float> ();
		hoopprefabsHS = new List<float> ();
		bntprefabsHS = new List<float> ();
		cpprefabsHS = new List<float> ();
		mtprefabsHS = new List<float> ();
		bombprefabsHS = new List<float> ();
		asteroidprefabsHS = new List<float> ();
		skylaneprefabsHS = new List<float> ();

		floorprefabsBC = new List<Vector3> ();
		wallprefabsBC = new List<Vector3> ();
		shortrampprefabsBC = new List<Vector3> ();
		mediumrampprefabsBC = new List<Vector3> ();
		longrampprefabsBC = new List<Vector3> ();
		smallbuildprefabsBC = new List<Vector3> ();
		mediumbuildprefabsBC = new List<Vector3> ();
		largebuildprefabsBC = new List<Vector3> ();
		tallbuildprefabsBC = new List<Vector3> ();
		crosssectionprefabsBC = new List<Vector3> ();
		smallvehicleprefabsBC = new List<Vector3>();
		mediumvehicleprefabsBC = new List<Vector3>();
		largevehicleprefabsBC = new List<Vector3>();
		tunnelprefabsBC = new List<Vector3> ();
		duckprefabsBC = new List<Vector3> ();
		hoopprefabsBC = new List<Vector3> ();
		bntprefabsBC = new List<Vector3> ();
		cpprefabsBC = new List<Vector3> ();
		mtprefabsBC = new List<Vector3> ();
		bombprefabsBC = new List<Vector3> ();
		asteroidprefabsBC = new List<Vector3> ();
		skylaneprefabsBC = new List<Vector3> ();

		coinprefab = new List<GameObject>();
		jumperprefab = new List<GameObject>();
		twisterprefab = new List<GameObject>();
		ghostprefab = new List<GameObject>();
		reverseprefab = new List<GameObject>();
		slowprefab = new List<GameObject>();
		timeprefab = new List<GameObject>();
		reviveprefab = new List<GameObject>();
		healthprefab = new List<GameObject>();
		shieldprefab = new List<GameObject>();

		for (int i = 1; i < numfloors + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Floors/" + "FL" + i.ToString("D2");
			} else {
				s = "Prefabs/Floors/" + "FL" + i.ToString();
			}
			floorprefabs.Add((GameObject)Instantiate (Resources.Load (s)));
			floorprefabsBC.Add (GetBoxColliderExtents(floorprefabs [floorprefabs.Count - 1]));
			floorprefabsHS.Add (CalculateHalfSize(floorprefabs[floorprefabs.Count -1]));
			Vector3 tvec = floorprefabs [floorprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			floorprefabs [floorprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numwalls + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Walls/" + "WL" + i.ToString("D2");
			} else {
				s = "Prefabs/Walls/" + "WL" + i.ToString();
			}
			wallprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			wallprefabsBC.Add (GetBoxColliderExtents(wallprefabs [wallprefabs.Count - 1]));
			wallprefabsHS.Add (CalculateHalfSize(wallprefabs[wallprefabs.Count -1]));
			Vector3 tvec = wallprefabs [wallprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			wallprefabs [wallprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numshortramps + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Ramps/Short/" + "SR" + i.ToString("D2");
			} else {
				s = "Prefabs/Ramps/Short/" + "SR" + i.ToString();
			}
			shortrampprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			shortrampprefabsBC.Add (GetBoxColliderExtents(shortrampprefabs [shortrampprefabs.Count - 1]));
			shortrampprefabsHS.Add (CalculateHalfSize(shortrampprefabs[shortrampprefabs.Count -1]));
			Vector3 tvec = shortrampprefabs [shortrampprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			shortrampprefabs [shortrampprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < nummediumramps + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Ramps/Medium/" + "MR" + i.ToString("D2");
			} else {
				s = "Prefabs/Ramps/Medium/" + "MR" + i.ToString();
			}
			mediumrampprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			mediumrampprefabsBC.Add (GetBoxColliderExtents(mediumrampprefabs [mediumrampprefabs.Count - 1]));
			mediumrampprefabsHS.Add (CalculateHalfSize(mediumrampprefabs[mediumrampprefabs.Count -1]));
			Vector3 tvec = mediumrampprefabs [mediumrampprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			mediumrampprefabs [mediumrampprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numlongramps + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Ramps/Long/" + "LR" + i.ToString("D2");
			} else {
				s = "Prefabs/Ramps/Long/" + "LR" + i.ToString();
			}
			longrampprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			longrampprefabsBC.Add (GetBoxColliderExtents(longrampprefabs [longrampprefabs.Count - 1]));
			longrampprefabsHS.Add (CalculateHalfSize(longrampprefabs[longrampprefabs.Count -1]));
			Vector3 tvec = longrampprefabs [longrampprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			longrampprefabs [longrampprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numsmallbuilds + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/SideBuildings/Small/" + "SB" + i.ToString("D2");
			} else {
				s = "Prefabs/SideBuildings/Small/" + "SB" + i.ToString();
			}
			smallbuildprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			smallbuildprefabsBC.Add (GetBoxColliderExtents(smallbuildprefabs [smallbuildprefabs.Count - 1]));
			smallbuildprefabsHS.Add (CalculateHalfSize(smallbuildprefabs[smallbuildprefabs.Count -1]));
			Vector3 tvec = smallbuildprefabs [smallbuildprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			smallbuildprefabs [smallbuildprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < nummediumbuilds + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/SideBuildings/Medium/" + "MB" + i.ToString("D2");
			} else {
				s = "Prefabs/SideBuildings/Medium/" + "MB" + i.ToString();
			}
			mediumbuildprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			mediumbuildprefabsBC.Add (GetBoxColliderExtents(mediumbuildprefabs [mediumbuildprefabs.Count - 1]));
			mediumbuildprefabsHS.Add (CalculateHalfSize(mediumbuildprefabs[mediumbuildprefabs.Count -1]));
			Vector3 tvec = mediumbuildprefabs [mediumbuildprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			mediumbuildprefabs [mediumbuildprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numlargebuilds + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/SideBuildings/Large/" + "LB" + i.ToString("D2");
			} else {
				s = "Prefabs/SideBuildings/Large/" + "LB" + i.ToString();
			}
			largebuildprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			largebuildprefabsBC.Add (GetBoxColliderExtents(largebuildprefabs [largebuildprefabs.Count - 1]));
			largebuildprefabsHS.Add (CalculateHalfSize(largebuildprefabs[largebuildprefabs.Count -1]));
			Vector3 tvec = largebuildprefabs [largebuildprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			largebuildprefabs [largebuildprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numtallbuilds + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/SideBuildings/Tall/" + "TB" + i.ToString("D2");
			} else {
				s = "Prefabs/SideBuildings/Tall/" + "TB" + i.ToString();
			}
			tallbuildprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			tallbuildprefabsBC.Add (GetBoxColliderExtents(tallbuildprefabs [tallbuildprefabs.Count - 1]));
			tallbuildprefabsHS.Add (CalculateHalfSize(tallbuildprefabs[tallbuildprefabs.Count -1]));
			Vector3 tvec = tallbuildprefabs [tallbuildprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			tallbuildprefabs [tallbuildprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numcrosssections + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/CrossSections/" + "CS" + i.ToString("D2");
			} else {
				s = "Prefabs/CrossSections/" + "CS" + i.ToString();
			}
			crosssectionprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			crosssectionprefabsBC.Add (GetBoxColliderExtents(crosssectionprefabs [crosssectionprefabs.Count - 1]));
			crosssectionprefabsHS.Add (CalculateHalfSize(crosssectionprefabs[crosssectionprefabs.Count -1]));
			Vector3 tvec = crosssectionprefabs [crosssectionprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			crosssectionprefabs [crosssectionprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numsmallvehicles + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Vehicles/Small/" + "SV" + i.ToString("D2");
			} else {
				s = "Prefabs/Vehicles/Small/" + "SV" + i.ToString();
			}
			smallvehicleprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			smallvehicleprefabsBC.Add (GetBoxColliderExtents(smallvehicleprefabs [smallvehicleprefabs.Count - 1]));
			smallvehicleprefabsHS.Add (CalculateHalfSize(smallvehicleprefabs[smallvehicleprefabs.Count -1]));
			Vector3 tvec = smallvehicleprefabs [smallvehicleprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			smallvehicleprefabs [smallvehicleprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < nummediumvehicles + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Vehicles/Medium/" + "MV" + i.ToString("D2");
			} else {
				s = "Prefabs/Vehicles/Medium/" + "MV" + i.ToString();
			}
			mediumvehicleprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			mediumvehicleprefabsBC.Add (GetBoxColliderExtents(mediumvehicleprefabs [mediumvehicleprefabs.Count - 1]));
			mediumvehicleprefabsHS.Add (CalculateHalfSize(mediumvehicleprefabs[mediumvehicleprefabs.Count -1]));
			Vector3 tvec = mediumvehicleprefabs [mediumvehicleprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			mediumvehicleprefabs [mediumvehicleprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numlargevehicles + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Vehicles/Large/" + "LV" + i.ToString("D2");
			} else {
				s = "Prefabs/Vehicles/Large/" + "LV" + i.ToString();
			}
			largevehicleprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			largevehicleprefabsBC.Add (GetBoxColliderExtents(largevehicleprefabs [largevehicleprefabs.Count - 1]));
			largevehicleprefabsHS.Add (CalculateHalfSize(largevehicleprefabs[largevehicleprefabs.Count -1]));
			Vector3 tvec = largevehicleprefabs [largevehicleprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			largevehicleprefabs [largevehicleprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numtunnels + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Tunnels/" + "TN" + i.ToString("D2");
			} else {
				s = "Prefabs/Tunnels/" + "TN" + i.ToString();
			}
			tunnelprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			tunnelprefabsBC.Add (GetBoxColliderExtents(tunnelprefabs [tunnelprefabs.Count - 1]));
			tunnelprefabsHS.Add (CalculateHalfSize(tunnelprefabs[tunnelprefabs.Count -1]));
			Vector3 tvec = tunnelprefabs [tunnelprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			tunnelprefabs [tunnelprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numducks + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Ducks/" + "DK" + i.ToString("D2");
			} else {
				s = "Prefabs/Ducks/" + "DK" + i.ToString();
			}
			duckprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			duckprefabsBC.Add (GetBoxColliderExtents(duckprefabs [duckprefabs.Count - 1]));
			duckprefabsHS.Add (CalculateHalfSize(duckprefabs[duckprefabs.Count -1]));
			Vector3 tvec = duckprefabs [duckprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			duckprefabs [duckprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numhoops + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Hoops/" + "HO" + i.ToString("D2");
			} else {
				s = "Prefabs/Hoops/" + "HO" + i.ToString();
			}
			hoopprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			hoopprefabsBC.Add (GetBoxColliderExtents(hoopprefabs [hoopprefabs.Count - 1]));
			hoopprefabsHS.Add (CalculateHalfSize(hoopprefabs[hoopprefabs.Count -1]));
			Vector3 tvec = hoopprefabs [hoopprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			hoopprefabs [hoopprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numbnts + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/BallsnTubes/" + "BT" + i.ToString("D2");
			} else {
				s = "Prefabs/BallsnTubes/" + "BT" + i.ToString();
			}
			bntprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			bntprefabsBC.Add (GetBoxColliderExtents(bntprefabs [bntprefabs.Count - 1]));
			bntprefabsHS.Add (CalculateHalfSize(bntprefabs[bntprefabs.Count -1]));
			Vector3 tvec = bntprefabs [bntprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			bntprefabs [bntprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numcps + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/CurvedPipes/" + "CP" + i.ToString("D2");
			} else {
				s = "Prefabs/CurvedPipes/" + "CP" + i.ToString();
			}
			cpprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			cpprefabsBC.Add (GetBoxColliderExtents(cpprefabs [cpprefabs.Count - 1]));
			cpprefabsHS.Add (CalculateHalfSize(cpprefabs[cpprefabs.Count -1]));
			Vector3 tvec = cpprefabs [cpprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			cpprefabs [cpprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < nummts + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/MegaTraps/" + "MT" + i.ToString("D2");
			} else {
				s = "Prefabs/MegaTraps/" + "MT" + i.ToString();
			}
			mtprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			mtprefabsBC.Add (GetBoxColliderExtents(mtprefabs [mtprefabs.Count - 1]));
			mtprefabsHS.Add (CalculateHalfSize(mtprefabs[mtprefabs.Count -1]));
			Vector3 tvec = mtprefabs [mtprefabs.Count - 1].transform.position;
			// Mega trap templates are parked at -4000 instead of SAFEZ.
			tvec.z = -4000f;
			mtprefabs [mtprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numbombs + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Bombs/" + "BO" + i.ToString("D2");
			} else {
				s = "Prefabs/Bombs/" + "BO" + i.ToString();
			}
			bombprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			bombprefabsBC.Add (GetBoxColliderExtents(bombprefabs [bombprefabs.Count - 1]));
			bombprefabsHS.Add (CalculateHalfSize(bombprefabs[bombprefabs.Count -1]));
			Vector3 tvec = bombprefabs [bombprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			bombprefabs [bombprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numasteroids + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/Asteroids/" + "AS" + i.ToString("D2");
			} else {
				s = "Prefabs/Asteroids/" + "AS" + i.ToString();
			}
			asteroidprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			asteroidprefabsBC.Add (GetBoxColliderExtents(asteroidprefabs [asteroidprefabs.Count - 1]));
			asteroidprefabsHS.Add (CalculateHalfSize(asteroidprefabs[asteroidprefabs.Count -1]));
			Vector3 tvec = asteroidprefabs [asteroidprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			asteroidprefabs [asteroidprefabs.Count - 1].transform.position = tvec;
		}
		for (int i = 1; i < numskylanes + 1; i++) {
			string s;
			if (i < FROMPOOLSIZE) {
				s = "Prefabs/SkyLanes/" + "SL" + i.ToString("D2");
			} else {
				s = "Prefabs/SkyLanes/" + "SL" + i.ToString();
			}
			skylaneprefabs.Add ((GameObject)Instantiate (Resources.Load (s)));
			skylaneprefabsBC.Add (GetBoxColliderExtents(skylaneprefabs [skylaneprefabs.Count - 1]));
			skylaneprefabsHS.Add (CalculateHalfSize(skylaneprefabs[skylaneprefabs.Count -1]));
			Vector3 tvec = skylaneprefabs [skylaneprefabs.Count - 1].transform.position;
			tvec.z = SAFEZ;
			skylaneprefabs [skylaneprefabs.Count - 1].transform.position = tvec;
		}

		//coins and power ups
		coinprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Coin")));
		// Coin and power-up templates are single instances left at their prefab positions and are
		// not measured; spawnCoins records zero half size and extents for their copies.
		jumperprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Jumper")));
		twisterprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Twister")));
		ghostprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Ghost_Item")));
		reverseprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Reverse_Item")));
		slowprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Slow_Item")));
		timeprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Time_Item")));
		reviveprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Revive_Item")));
		healthprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Health")));
		shieldprefab.Add ((GameObject)Instantiate (Resources.Load ("Prefabs/Other/Shield")));
	}
		
	/// <summary>
	/// Returns the world-bounds size of the object's BoxCollider taken while the object is turned
	/// 90 degrees about Y, with x and z each reduced by twice the collider centre on the other
	/// axis; the object is turned back afterwards. A bounds x of 10 with centre z of 1 gives x = 8.
	/// Returns zero without a BoxCollider.
	/// </summary>
	Vector3 GetBoxColliderExtents(GameObject gobj)
	{
		BoxCollider bc = gobj.GetComponent<BoxCollider>();
		if (bc != null) {
			//We need to temporarily flip these prefabs backwards because something about building its dimensions needs to be considered by the building's orientation
			gobj.transform.Rotate (rot90);
			BoxCollider bc1 = gobj.GetComponent<BoxCollider>();
			Vector3 extents = bc1.bounds.size;
			extents.x = bc1.bounds.size.x - ((bc1.center.z) * 2);
			extents.z = bc1.bounds.size.z - ((bc1.center.x) * 2);
			gobj.transform.Rotate (rotminus90);
			return extents;
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Merges the bounds of every collider on the object and its children and returns the z half
	/// extent, e.g. colliders spanning z 0 to 128 give 64. Without any collider it returns the full
	/// y size from getSizeY.
	/// </summary>
	float CalculateHalfSize(GameObject gobj)
	{
		float retval = 0f;
		Collider col = gobj.GetComponentInChildren<Collider>();
		if (col) {
			Bounds bounds = col.bounds;
			Collider[] colliders = gobj.GetComponentsInChildren<Collider>();
			if (colliders.Length > 0) {
				foreach (Collider child in colliders) {
					bounds.Encapsulate (child.bounds);
				}
				retval = bounds.extents.z;
			} else {
				retval = getSizeY(gobj);
			}
		} else {
			retval = getSizeY(gobj);
		}
		return retval;
	}

	/// <summary>
	/// Each pooled object that checkSpawn reports as passed is dropped from all six lists at the
	/// same index, except asteroids and sky lanes, which checkSpawn hands to their reposition
	/// methods and which keep their slot. Dropped floors are replaced through reSpawn, then
	/// levelSpawnUpdate extends the course.
	/// </summary>
	private void SpawnLevel()
	{
		if (!bReadyToSpawn) {
			return;
		}

		for (int i = 0; i < spawnPool.Count; i++)
		{
			if (checkSpawn (i)) {
				// The kind is read before RemoveAt so reSpawn still knows what was removed.
				objtype oref = spawnTypePool [i];
				if (oref != objtype.ASTEROID && oref != objtype.SKYLANE) {
					spawnPool.RemoveAt (i);
					spawnTypePool.RemoveAt (i);
					spawnMesh.RemoveAt (i);
					spawnRenderer.RemoveAt (i);
					spawnHS.RemoveAt (i);
					spawnBC.RemoveAt (i);
					reSpawn (oref);
				}
			}
		}
		levelSpawnUpdate ();
	}


	/// <summary>
	/// Started by name from Start and MakeScene; waits until the end of the frame in which the
	/// scene was built, then lets SpawnLevel run.
	/// </summary>
	IEnumerator MonitorSpawns()
	{
		yield return new WaitForEndOfFrame(); //this gives time to setup the current spawns. There is a TIMING issue that might be coming into play here.
		
		bReadyToSpawn = true;
	}

	/// <summary>
	/// Object i has passed once its z is more than its half size hs behind the camera z: camera at
	/// 1000 and hs 64 means z below 936. Passed asteroids and sky lanes are repositioned and
	/// everything else is destroyed, leaving list cleanup to the caller. hs comes from spawnHS when
	/// pool and spawnHS have the same length, otherwise it is recomputed from the object's
	/// colliders.
	/// </summary>
	bool checkSpawn(int i)
	{
		GameObject tgobj = spawnPool [i];
		float hs;
		if (spawnPool.Count != spawnHS.Count) {
			Collider col = tgobj.GetComponentInChildren<Collider>();
			if (col) {
				Bounds bounds = col.bounds;
				Collider[] colliders = tgobj.GetComponentsInChildren<Collider>();
				if (colliders.Length > 0) {
					foreach (Collider child in colliders) {
						bounds.Encapsulate (child.bounds);
					}
					hs = bounds.extents.z;
				} else {
					hs = getSizeYFromPool (i, tgobj); //INCORRECT
				}
			} else {
				hs = getSizeYFromPool (i, tgobj); //INCORRECT
			}
		} else {
			hs = spawnHS [i];
		}
		if (tgobj.transform.position.z < cameraTransform.position.z - hs) {
			// The cross-section flag drops only when that exact object is the one passing.
			if (bCrossSectionActive && tgobj == crossSectionObject) {
				bCrossSectionActive = false;
			}
			objtype oref = spawnTypePool [i];
			if (oref == objtype.ASTEROID) {
				repositionAsteroid (i);
			} else if (oref == objtype.SKYLANE) {
				repositionSkyLane (i);
			} else {
				Destroy (tgobj);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the z size from the first source found: a Mesh, the Renderer's world bounds, or the
	/// transform's local scale.
	/// </summary>
	float getSizeZ(GameObject obj)
	{
		Mesh mesh = obj.GetComponent<Mesh>();
		Renderer rend = null;
		if (mesh == null) {
			rend = obj.GetComponent<Renderer> ();
		}
		if (mesh != null) {
			return mesh.bounds.size.z;
		}
		if (rend != null) {
			return rend.bounds.size.z;
		}
		return obj.transform.localScale.z;
	}

	/// <summary>
	/// Same fallback order as getSizeZ for y, except that a renderer under 0.1 tall yields the
	/// local scale y instead.
	/// </summary>
	float getSizeY(GameObject obj)
	{
		Mesh mesh = obj.GetComponent<Mesh>();
		Renderer rend = null;
		if (mesh == null) {
			rend = obj.GetComponent<Renderer> ();
		}
		if (mesh != null) {
			return mesh.bounds.size.y;
		}
		if (rend != null) {
			if (rend.bounds.size.y < 0.1) {
				return obj.transform.localScale.y;
			}
			return rend.bounds.size.y;
		}
		return obj.transform.localScale.y;
	}

	/// <summary>
	/// Same fallback order as getSizeZ, for x.
	/// </summary>
	float getSizeX(GameObject obj)
	{
		Mesh mesh = obj.GetComponent<Mesh>();
		Renderer rend = null;
		if (mesh == null) {
			rend = obj.GetComponent<Renderer> ();
		}
		if (mesh != null) {
			return mesh.bounds.size.x;
		}
		if (rend != null) {
			return rend.bounds.size.x;
		}
		return obj.transform.localScale.x;
	}

	/// <summary>
	/// Pool-index form of getSizeZ: uses the stored spawnBC[i] extents when their length exceeds
	/// 0.1, else the stored mesh and renderer, else local scale. spawnBC must already hold entry i,
	/// which is why the building spawners add BC before calling addBuildingToPoolByObj.
	/// </summary>
	float getSizeZFromPool(int i, GameObject obj)
	{
		Mesh mesh = spawnMesh[i];
		Renderer rend = null;
		Vector3 bcExtents = spawnBC [i]; //see if we have the BC from box collider saved
		if (bcExtents.magnitude > 0.1f) {
			return bcExtents.z;
		}
		if (mesh == null) {
			rend = spawnRenderer [i]; 
		}
		if (mesh != null) {
			return mesh.bounds.size.z;
		}
		if (rend != null) {
			return rend.bounds.size.z;
		}
		return obj.transform.localScale.z;
	}

	/// <summary>
	/// Pool-index form of getSizeY; it does not read spawnBC, so it works before the object's BC
	/// entry exists, as in addBuildingToPoolByObj for cross sections.
	/// </summary>
	float getSizeYFromPool(int i, GameObject obj)
	{
		Mesh mesh = spawnMesh[i];
		Renderer rend = null;
		if (mesh == null) {
			rend = spawnRenderer [i]; 
		}
		if (mesh != null) {
			return mesh.bounds.size.y;
		}
		if (rend != null) {
			if (rend.bounds.size.y < 0.1) {
				return obj.transform.localScale.y;
			}
			return rend.bounds.size.y;
		}
		return obj.transform.localScale.y;
	}

	/// <summary>
	/// Pool-index form of getSizeX with the same spawnBC-first rule as getSizeZFromPool.
	/// </summary>
	float getSizeXFromPool(int i, GameObject obj)
	{
		Mesh mesh = spawnMesh[i];
		Renderer rend = null;
		Vector3 bcExtents = spawnBC [i]; //see if we have the BC from box collider saved
		if (bcExtents.magnitude > 0.1f) {
			return bcExtents.x;
		}
		if (mesh == null) {
			rend = spawnRenderer [i]; 
		}
		if (mesh != null) {
			return mesh.bounds.size.x;
		}
		if (rend != null) {
			return rend.bounds.size.x;
		}
		return obj.transform.localScale.x;
	}

	/// <summary>
	/// Nothing is added above altitude 800. Otherwise each side gets at most one building per frame
	/// while its cursor is less than the far clip distance ahead of the camera, and spawnSequence
	/// extends the ramp cursor under the same test.
	/// </summary>
	void levelSpawnUpdate()
	{
		//The game spawns until 800m in. At that point, its no longer needed to spawn anything.
		if (Singleton<GameControl>.Instance.getAltitude () > 800) {
			return;
		}
		if (buildingsVisible) {
			float z1 = nextbuildingleftpos.z - cameraTransform.position.z;
			if (z1 < cameraFarClipPlane) {
				spawnBuilding (1);
			}

			float z2 = nextbuildingrightpos.z - cameraTransform.position.z;
			if (z2 < cameraFarClipPlane) {
				spawnBuilding (2);
			}

		}
		if (wallsVisible) {
			spawnSequence ();
		}
	}

	/// <summary>
	/// When the ramp cursor is within far-clip range, the running sequence's count is decremented;
	/// while it is still positive one more batch is spawned, and at zero chooseNextSequence picks
	/// and starts the next stage. A tunnel count of 3 gives the first tunnel from
	/// chooseNextSequence plus two from here.
	/// </summary>
	void spawnSequence()
	{
		float z = nextramppos.z - cameraTransform.position.z;
		if (z < cameraFarClipPlane) {
			if (currentSequence == seqtype.RAMPANDWALL) {
				respawnCounts [(int)objtype.RAMP]--;
				if (respawnCounts [(int)objtype.RAMP] > 0) {
					spawnRampandWall (-1);
				} else {
					chooseNextSequence ();
				}
			} else if (currentSequence == seqtype.TUNNEL) {
				respawnCounts [(int)objtype.TUNNEL]--;
				if (respawnCounts [(int)objtype.TUNNEL] > 0) {
					spawnTunnel();
				} else {
					chooseNextSequence ();
				}
			} else if (currentSequence == seqtype.DUCKROLL) {
				respawnCounts [(int)objtype.DUCKROLL]--;
				if (respawnCounts [(int)objtype.DUCKROLL] > 0) {
					spawnDuckRoll();
				} else {
					chooseNextSequence ();
				}
			} else if (currentSequence == seqtype.DUCKSHOOT) {
				respawnCounts [(int)objtype.DUCKSHOOT]--;
				if (respawnCounts [(int)objtype.DUCKSHOOT] > 0) {
					spawnDuckShoot ();
				} else {
					chooseNextSequence ();
				}
			} else if (currentSequence == seqtype.HOOPS) {
				respawnCounts [(int)objtype.HOOPS]--;
				if (respawnCounts [(int)objtype.HOOPS] > 0) {
					spawnHoop();
				} else {
					chooseNextSequence ();
				}
			} else if (currentSequence == seqtype.BALLSANDTUBES) {
				respawnCounts [(int)objtype.BALLSANDTUBES]--;
				if (respawnCounts [(int)objtype.BALLSANDTUBES] > 0) {
					spawnBallnTube();
				} else {
					chooseNextSequence ();
				}
			} else if (currentSequence == seqtype.CURVEDPIPES) {
				respawnCounts [(int)objtype.CURVEDPIPES]--;
				if (respawnCounts [(int)objtype.CURVEDPIPES] > 0) {
					spawnCurvedPipe();
				} else {
					chooseNextSequence ();
				}
			} else if (currentSequence == seqtype.MEGATRAPS) {
				respawnCounts [(int)objtype.MEGATRAPS]--;
				if (respawnCounts [(int)objtype.MEGATRAPS] > 0) {
					spawnMegaTrap();
				} else {
					chooseNextSequence ();
				}
			} else if (currentSequence == seqtype.BOMBS) {
				respawnCounts [(int)objtype.BOMBS]--;
				if (respawnCounts [(int)objtype.BOMBS] > 0) {
					spawnBomb();
				} else {
					chooseNextSequence ();
				}
			}
		}
	}

	/// <summary>
	/// Only floors are rebuilt when they pass; other kinds are replaced through the sequence and
	/// building cursors.
	/// </summary>
	void reSpawn(objtype spawntype)
	{
		if (spawntype == objtype.FLOOR) {
			spawnFloor (false);
		}
	}

	/// <summary>
	/// Number of entries in stype, the range of indices getNextStage can return besides -1.
	/// </summary>
	public int getNumberOfStages()
	{
		return stype.Length;
	}

	/// <summary>
	/// Returns the current index into stype, or -1 before the first stage and after a reset.
	/// </summary>
	public int getNextStage()
	{
		return currentseqindex; //this is poorly named. it should be the current index
	}

	/// <summary>
	/// Stage type at the current index, or LAST while no stage has been chosen.
	/// </summary>
	public seqtype getCurrentStageType()
	{
		if (currentseqindex != -1) {
			return stype [currentseqindex];
		}
		return seqtype.LAST;
	}

	/// <summary>
	/// Ends the current run and starts the next: it queues a floor, places a cross section with
	/// traffic, then picks a stage. After a ramp-and-wall run the stage is stype[difficulty / 2],
	/// or a random entry when that is past the end; when difficulty / 2 is in range and equals the
	/// previous index, every try repeats it and another ramp-and-wall run starts instead. After any
	/// other stage the next run is ramp-and-wall.
	/// </summary>
	void chooseNextSequence()
	{
		//originally this file was written such that all flprefaboverrides needed to case switch through
		//this moves to a data driven approach, one entry per stype entry
		int [] flprefaboverrides = { 	1, //TUNNEL - 1 is a long tunnel
			2, //TUNNEL
			-1, //DUCKROLL
			2, //HOOPS
			2, //BALLSANDTUBES
			4, //TUNNEL
			1, //HOOPS
			-1, //DUCKSHOOT
			3, //TUNNEL
			1, //BALLSANDTUBES
			1, //CURVEDPIPES
			1, //MEGATRAPS
			1}; //BOMBS 

		// Kept outside the loop because the switch below also uses it to pick the flprefaboverrides
		// entry.
		seqtype nextseqtype = seqtype.RAMPANDWALL;
		int stypeindex = 0; 
		// Queued before the cross section so spawnFloor switches to the new floor once floors pass
		// the cross section's z.
		queueNewFloor ();
		// The cross section also moves the ramp cursor to its own z, so the stage spawned below
		// starts after it.
		spawnCrossSection ();
		if (currentSequence == seqtype.RAMPANDWALL) {
			for (int i = 0; i < FROMPOOLSIZE; i++) { //this will guarantee no infinite loops

				// Difficulty 7 gives index 3: stype[3] is HOOPS and flprefaboverrides[3] is 2,
				// which selects the eBURNINGHOOPSEASY prompt below.
				stypeindex = Singleton<GameControl>.Instance.getDifficulty () / 2;
				//the following is if we have required more sequences than exist as an enum
				if (stypeindex >= stype.Length) {
					// With 13 stages, difficulty 26 or more lands here, so high difficulties cycle
					// through random stages.
					stypeindex = UnityEngine.Random.Range (0, stype.Length);
				}
				if (stypeindex != currentseqindex) {
					nextseqtype = stype [stypeindex];
					currentseqindex = stypeindex;
					break;
				}
			}
		} else {
			//this else statement is if we would like to give the player some runaway space between hard sequences
		}
		// Set before the trial override below, which changes only nextseqtype and stypeindex.
		currentSequence = nextseqtype;

		//debug - enable trial
		if (Singleton<GameControl> .Instance.getIsTrialMode ()) {
			// Trial mode plays the stage at the trial index and uses that index for the
			// flprefaboverrides lookup as well.
			nextseqtype = stype [Singleton<GameControl>.Instance.getTrialIndex ()];
			stypeindex = Singleton<GameControl>.Instance.getTrialIndex ();
		}

		// Each case sets the prefab number and batch count, moves the ramp cursor forward to leave
		// run-up space, spawns the first batch and shows a prompt.
		switch (nextseqtype)
		{
		case seqtype.RAMPANDWALL: 
			sequenceprefabindex = -1;
			// Random.Range with ints excludes the maximum, so a run has 6 to 9 ramp-and-wall
			// pairs.
			respawnCounts [(int)objtype.RAMP] = Random.Range (6, FROMPOOLSIZE);
			spawnRampandWall (sequenceprefabindex);
			Singleton<GameControl>.Instance.setTriggerText ("SKILLY BALL");
			break;
		case seqtype.TUNNEL:
			sequenceprefabindex = flprefaboverrides[stypeindex];
			// 3 to 5 tunnels in total; trial mode lays four at once instead of one and still
			// leaves the count for spawnSequence.
			respawnCounts [(int)objtype.TUNNEL] = Random.Range (3, 6);
			// Run-up before the first piece: 200 for tunnels, 60 for duck and bomb stages, 100 for
			// hoop, tube, pipe and trap stages.
			nextramppos.z += 200;
			if (Singleton<GameControl>.Instance.getIsTrialMode ()) {
				for (int i = 0; i < 4; i++) {
					spawnTunnel ();
				}
			} else {
				spawnTunnel ();
			}

			if (sequenceprefabindex == 1) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eTWOLANESCLOSED));
			} else if (sequenceprefabindex == 2) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eAHEAD80to95mph));
			} else if (sequenceprefabindex == 3) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eAHEAD80to110mph));
			} else if (sequenceprefabindex == 4) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eAHEAD80to110mph));
			}
			break;
		case seqtype.DUCKSHOOT:
			Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSHOOTBADDIESPROTECTGOODIES));
			Singleton<GameControl>.Instance.cueFiring (true);
			sequenceprefabindex = Random.Range (1, numducks + 1);
			// A count of 1 makes the batch spawned here the whole stage; the next spawnSequence
			// call moves on.
			respawnCounts [(int)objtype.DUCKSHOOT] = 1;
			nextramppos.z += 60;
			spawnDuckShoot ();
			break;
		case seqtype.DUCKROLL:
			Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eHITBADDIESAVOIDGOODIES));
			sequenceprefabindex = Random.Range (1, numducks + 1);
			respawnCounts [(int)objtype.DUCKROLL] = 1; 
			nextramppos.z += 60;
			spawnDuckRoll ();
			break;
		case seqtype.HOOPS:
			// The hoop, tube, pipe and trap spawners index their template with this number minus
			// one, so the table entry for those stages must be 1 or more.
			sequenceprefabindex = flprefaboverrides[stypeindex];
			if (sequenceprefabindex == 2) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eBURNINGHOOPSEASY));
			} else if (sequenceprefabindex == 1) {
				Singleton<GameControl> .Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eBURNINGHOOPSTRICKY));
			}
			respawnCounts [(int)objtype.HOOPS] = 1; 
			nextramppos.z += 100;
			spawnHoop();
			break;
		case seqtype.BALLSANDTUBES:
			sequenceprefabindex = flprefaboverrides[stypeindex];
			if (sequenceprefabindex == 1) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eGETTHEBALLINTHETUBETRICKY));
			} else if (sequenceprefabindex == 2) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eGETTHEBALLINTHETUBEEASY));
			}
			respawnCounts [(int)objtype.BALLSANDTUBES] = 1;
			nextramppos.z += 100;
			spawnBallnTube();
			break;
		case seqtype.CURVEDPIPES:
			sequenceprefabindex = flprefaboverrides[stypeindex];
			if (sequenceprefabindex == 1) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eGETTHROUGHTHEFREAKYPIPE));				}
			respawnCounts [(int)objtype.CURVEDPIPES] = 1;
			nextramppos.z += 100;
			spawnCurvedPipe();
			break;
		case seqtype.MEGATRAPS:
			sequenceprefabindex = flprefaboverrides[stypeindex];
			if (sequenceprefabindex == 1) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eGETTHEBALLINATRAP));
			}
			respawnCounts [(int)objtype.MEGATRAPS] = 1;
			nextramppos.z += 100;
			spawnMegaTrap();
			break;
		case seqtype.BOMBS:
			sequenceprefabindex = flprefaboverrides[stypeindex];
			if (sequenceprefabindex == 1) {
				Singleton<GameControl>.Instance.setTriggerText (Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eDEFUSETHEBOMBS));
			}
			respawnCounts [(int)objtype.BOMBS] = 1;
			nextramppos.z += 60;
			spawnBomb();
			break;
		}
	}

	/// <summary>
	/// The first ramp is medium or long in the centre lane. Outside trial mode ten pairs are laid,
	/// five with wall prefab 1 and five with wall prefab 2; prefab 1 keeps each following ramp
	/// medium or long in the centre lane. Trial mode instead starts a stage at once.
	/// </summary>
	private void spawnStartRamps()
	{
		nextramptospawn = Random.Range (2, 4);
		nextlanetospawn = 2;

		if (Singleton<GameControl> .Instance.getIsTrialMode ()) {
			chooseNextSequence ();
		} else {
			//start with a few of the first wall piece
			spawnRampandWall (1);
			spawnRampandWall (1);
			spawnRampandWall (1);
			spawnRampandWall (1);
			spawnRampandWall (1);
			//the last wall piece is always an opening
			spawnRampandWall (2);
			spawnRampandWall (2);
			spawnRampandWall (2);
			spawnRampandWall (2);
			spawnRampandWall (2);
		}
	}

	/// <summary>
	/// Lays one ramp and its wall using the length and lane chosen on the previous call, then
	/// chooses the length and lane for the next pair and puts pickups in that lane just past the
	/// wall. prefabindex is passed to spawnWall as the wall number; -1 lets spawnWall pick by
	/// difficulty.
	/// </summary>
	void spawnRampandWall(int prefabindex = -1)
	{
		//without the wallpiece, the ramp is useless
		switch (nextramptospawn) {
		case 1:
			spawnShortRamp (nextlanetospawn, false);
			spawnWall (nextlanetospawn, ramptype.SHORT, prefabindex);
			break;
		case 2:
			spawnMediumRamp (nextlanetospawn, false);
			spawnWall (nextlanetospawn, ramptype.MEDIUM, prefabindex);
			break;
		case 3:
			spawnLongRamp (nextlanetospawn, false);
			spawnWall (nextlanetospawn, ramptype.LONG, prefabindex);
			break;
		}
		//Choose the lane that will have no pattern spikes
		nextlanetospawn = Random.Range (1, 4);
		if (prefabindex == 1) { //if we're spawning the tunnels, still keep the lanes controlled, it is a different sequence
			nextramptospawn = Random.Range (2, 4); //use always medium and long ramps
			nextlanetospawn = 2; //force to center lane
		} else {
			// Outside the opening pairs the next ramp may be any of the three lengths, in any
			// lane.
			nextramptospawn = Random.Range (1, 4);
		}
		//Spawn Coins
		switch (nextramptospawn) {
		case 1:
			spawnCoins (nextlanetospawn, ramptype.SHORT);
			break;
		case 2:
			spawnCoins (nextlanetospawn, ramptype.MEDIUM);
			break;
		case 3:
			spawnCoins (nextlanetospawn, ramptype.LONG);
			break;
		}
	}

	/// <summary>
	/// Seeds the building rows at startup, five on the left and six on the right; onawake true
	/// skips the clamp that pushes later buildings beyond the far clip plane, so these fill the
	/// view from the start.
	/// </summary>
	private void spawnStartBuildings()
	{
		//5 onseach side so it stays a constant stream
		spawnBuilding (1,true);
		spawnBuilding (1,true);
		spawnBuilding (1,true);
		spawnBuilding (1,true);
		spawnBuilding (1,true);
		spawnBuilding (2,true);
		spawnBuilding (2,true);
		spawnBuilding (2,true);
		spawnBuilding (2,true);
		spawnBuilding (2,true);
		spawnBuilding (2,true);
	}

	/// <summary>
	/// Random.Range(1, 5) picks one of the four building sizes; side 1 is the left row and any
	/// other value the right.
	/// </summary>
	void spawnBuilding(int side, bool onawake = false)
	{
		float gap = buildinggap;
		int tpbi = Random.Range (1, 5);
		if (side == 1) {
			switch (tpbi) {
			case 1:
				spawnSmallBuilding (1, gap, onawake);
				break;
			case 2:
				spawnMediumBuilding (1, gap, onawake);
				break;
			case 3:
				spawnLargeBuilding (1, gap, onawake);
				break;
			case 4:
				spawnTallBuilding (1, gap, onawake);
				break;
			}
		} else {
			switch (tpbi) {
			case 1:
				spawnSmallBuilding (2, gap, onawake);
				break;
			case 2:
				spawnMediumBuilding (2, gap, onawake);
				break;
			case 3:
				spawnLargeBuilding (2, gap, onawake);
				break;
			case 4:
				spawnTallBuilding (2, gap, onawake);
				break;
			}
		}
	}

	/// <summary>
	/// Instantiates a copy of obj at pos, activates it, and appends it to spawnPool, spawnTypePool,
	/// spawnRenderer and spawnMesh, returning its pool index, or -1 when nothing was created. The
	/// caller must then add spawnBC and spawnHS entries to keep the lists aligned.
	/// </summary>
	int spawnThisTypeAt(GameObject obj, objtype otype, Vector3 pos, bool usepoolifenabled = true)
	{
		GameObject gobj = null;

		gobj = Instantiate (obj);
		if (gobj != null) {
			spawnPool.Add (gobj);
			int i = spawnPool.Count - 1;
			if (!spawnPool [i].activeSelf) {
				spawnPool [i].SetActive (true);
			}
			spawnTypePool.Add (otype);
			spawnPool [i].transform.position = pos;
			spawnRenderer.Add (spawnPool [i].GetComponent<Renderer> ());
			spawnMesh.Add (spawnPool [i].GetComponent<Mesh> ());
			return i;
		}
		Debug.Log ("Failed to spawn " + otype);
		return -1;
	}

	/// <summary>
	/// Picks the floor number for floors beyond the next cross section; snowing ball scenes use
	/// floor 2.
	/// </summary>
	void queueNewFloor()
	{
		queuedfloorprefabindex = Random.Range (1, numfloors + 1);
		if (Singleton<BallSelection>.Instance.isCurrentBallSceneSnowing ()) {
			queuedfloorprefabindex = 2;
		}
	}

	/// <summary>
	/// Places floors 128 apart from floorpos: three at startup, then one per call. Later floors
	/// switch to the queued number once floorpos is beyond the current cross section, and to a
	/// random number when vehicles are hidden. Snowing scenes start from floor 2 before those rules
	/// apply.
	/// </summary>
	void spawnFloor(bool onawake)
	{
		int tpfpi = floorprefabindex;
		if (Singleton<BallSelection>.Instance.isCurrentBallSceneSnowing ()) {
			tpfpi = 2;
		}
		if (onawake) {
			
			// Each floor's template BC and HS are appended right after spawnThisTypeAt so the six
			// lists line up.
			spawnThisTypeAt (floorprefabs [tpfpi - 1], objtype.FLOOR, floorpos);
            spawnBC.Add(floorprefabsBC[tpfpi - 1]);
            spawnHS.Add(floorprefabsHS[tpfpi - 1]);
			floorpos.z += 128;
			spawnThisTypeAt (floorprefabs [tpfpi - 1], objtype.FLOOR, floorpos);
            spawnBC.Add(floorprefabsBC[tpfpi - 1]);
            spawnHS.Add(floorprefabsHS[tpfpi - 1]);
			floorpos.z += 128;
			spawnThisTypeAt (floorprefabs [tpfpi - 1], objtype.FLOOR, floorpos);
            spawnBC.Add(floorprefabsBC[tpfpi - 1]);
            spawnHS.Add(floorprefabsHS[tpfpi - 1]);
			floorpos.z += 128;
		} else {
			//once past the cross section, switch to the queued floor
			if (crossSectionObject != null) {
				if (floorpos.z > crossSectionObject.transform.position.z) {
					tpfpi = queuedfloorprefabindex;
				}
			}
			//handle the optional visibility of vehicles
			//if the vehicles are turned off, switch to the stock floor
			if (!vehiclesVisible) {
				tpfpi = Random.Range (1, numfloors + 1);
			}
			spawnThisTypeAt (floorprefabs [tpfpi - 1], objtype.FLOOR, floorpos);
            spawnBC.Add(floorprefabsBC[tpfpi - 1]);
            spawnHS.Add(floorprefabsHS[tpfpi - 1]);
			floorpos.z += 128; //floorstep
		}
	}

	/// <summary>
	/// Instantiates a ramp, records it as RAMP, sets the ramp cursor x to the lane (-2, 0, 2 for
	/// lanes 1 to 3) and y to the copy's own y, advances z by the wall-to-ramp gap for its length
	/// and moves the copy there. Callers add the BC and HS entries afterwards.
	/// </summary>
	void addRampToPoolByObj(GameObject prefabobj, int lane, ramptype rtype, bool onawake)
	{
		GameObject gobj = Instantiate (prefabobj);
		spawnPool.Add (gobj);
		int i = spawnPool.Count - 1;
		switch (lane) {
		case 1:
			spawnTypePool.Add (objtype.RAMP);
			nextramppos.x = -2;
			break;
		case 2:
			spawnTypePool.Add (objtype.RAMP);
			nextramppos.x = 0;
			break;
		case 3:
			spawnTypePool.Add (objtype.RAMP);
			nextramppos.x = 2;
			break;
		}
		nextramppos.y = spawnPool [i].transform.position.y;
		spawnRenderer.Add (spawnPool [i].GetComponent<Renderer> ());
		spawnMesh.Add (spawnPool [i].GetComponent<Mesh> ());
		switch (rtype) {
		case ramptype.SHORT:
			nextramppos.z += shortwall2rampgap;
			break;
		case ramptype.MEDIUM:
			nextramppos.z += mediumwall2rampgap;
			break;
		case ramptype.LONG:
			nextramppos.z += longwall2rampgap;
			break;
		}

		spawnPool [i].transform.position = nextramppos;
	}

	/// <summary>
	/// A random short ramp; its template's extents and half size are appended right after so they
	/// match the new pool entry.
	/// </summary>
	void spawnShortRamp(int lane, bool onawake)
	{
		int tsri = Random.Range (1, numshortramps + 1);
		addRampToPoolByObj (shortrampprefabs [tsri - 1], lane, ramptype.SHORT, onawake);
		spawnBC.Add(shortrampprefabsBC[tsri - 1]);
		spawnHS.Add (shortrampprefabsHS [tsri - 1]);
	}

	void spawnMediumRamp(int lane, bool onawake)
	{
		int tmri = Random.Range (1, nummediumramps + 1);
		addRampToPoolByObj (mediumrampprefabs [tmri - 1], lane, ramptype.MEDIUM, onawake);
		spawnBC.Add(mediumrampprefabsBC[tmri - 1]);
		spawnHS.Add (mediumrampprefabsHS [tmri - 1]);
	}

	void spawnLongRamp(int lane, bool onawake)
	{
		int tlri = Random.Range (1, numlongramps + 1);
		addRampToPoolByObj (longrampprefabs [tlri - 1], lane, ramptype.LONG, onawake);
		spawnBC.Add(longrampprefabsBC[tlri - 1]);
		spawnHS.Add (longrampprefabsHS [tlri - 1]);
	}

	/// <summary>
	/// Chooses the lane of the opening in the wall, re-drawing while it equals lane; ten re-draws
	/// bound the loop, and if every draw hits lane the result equals lane.
	/// </summary>
	int getExitHole(int lane)
	{
		int retval = Random.Range (1, 4); //The program will spawn a wall piece unless the next lane is set.
		for (int i = 0; i < FROMPOOLSIZE; i++) { //this will guarantee no infinite loops
			if (retval == lane) { //This method will dictate the lane to have no block or be clear of obstruction
				retval = Random.Range (1, 4);
			}
		}
		return retval;
	}

	/// <summary>
	/// Instantiates the wall for a ramp of length rtype in lane and sets up its named children. The
	/// wall number is flprefaboverride when positive, else 3 to 6, replaced by a random valid
	/// number when above numwalls. Spikes appear when difficulty / 2 is above 1 and a roll from 10
	/// × (difficulty / 2) to 99 reaches 70: difficulty 8 rolls 40 to 99, a one-in-two chance. Last,
	/// the wall is placed after the ramp-to-wall gap for its number.
	/// </summary>
	void spawnWall(int lane, ramptype rtype, int flprefaboverride = -1)
	{
		
		Vector2 tvec = Vector2.zero;
		GameObject gobj;
		int di = Singleton<GameControl>.Instance.getDifficulty () / 2;
		int twli = 1;
		if (flprefaboverride > 0) {
			twli = flprefaboverride;
		} else if (di >= 0) {
			twli = Random.Range (3, 7);
		}
		if (twli > numwalls) {
			twli = Random.Range (1, numwalls + 1);
		}

		gobj = Instantiate (wallprefabs [twli - 1]);
		spawnPool.Add (gobj);
		int i = spawnPool.Count - 1;
		spawnBC.Add (wallprefabsBC [twli - 1]);
		spawnHS.Add (wallprefabsHS [twli - 1]);
		spawnTypePool.Add (objtype.WALL);
		spawnRenderer.Add (spawnPool [i].GetComponent<Renderer> ());
		spawnMesh.Add (spawnPool [i].GetComponent<Mesh> ());
		// The wall stays centred; lanes are expressed by moving child colliders and hiding
		// children.
		nextramppos.x = 0f;
		nextramppos.y = spawnPool [i].transform.position.y;
		int tdi = (int)(10.0f * di);
		bool bspikes = false;
		int tdice = Random.Range (tdi, FROMCOINPOOLSIZE);
		if (di > 1 && tdice >= 70.0f) {
			bspikes = true;
		}

		int openlane;
		openlane = getExitHole (lane);
		//wall prefab and wall2 prefab are identical except wall2 also includes inner spikes
		foreach (Transform child in spawnPool [i].transform) {
			// Children are matched by exact name; colliders named wlbcn and cambcn move to the
			// opening lane at x -2, 0 or 2, at centre heights 1 and 0.5.
			if (child.gameObject.name == "wlbcn") {
				switch (openlane) {
				case 1:
					tvec.x = -2;
					tvec.y = 1;
					break;
				case 2:
					tvec.x = 0;
					tvec.y = 1;
					break;
				case 3:
					tvec.x = 2;
					tvec.y = 1;
					break;
				}
				positionCollider (child.gameObject, tvec.x, tvec.y);
			}
			if (child.gameObject.name == "cambcn") {
				switch (openlane) {
				case 1:
					tvec.x = -2;
					tvec.y = 0.5f;
					break;
				case 2:
					tvec.x = 0;
					tvec.y = 0.5f;
					break;
				case 3:
					tvec.x = 2;
					tvec.y = 0.5f;
					break;
				}
				positionCollider (child.gameObject, tvec.x, tvec.y);
			}
			if (bspikes) {
				if (child.gameObject.name.Contains ("Spike")) {
					wallSetupSpike (child.gameObject, twli, rtype, i, lane);
				}
			}
			// The level1 child numbered after the opening lane (level11, level12, level13 for
			// lanes 1 to 3) is hidden.
			switch (openlane) {
			case 1: 
				if (child.gameObject.name == "level11") {
					child.gameObject.SetActive (false);
				}
				break;
			case 2: 
				if (child.gameObject.name == "level12") {
					child.gameObject.SetActive (false);
				}
				break;
			case 3: 
				if (child.gameObject.name == "level13") {
					child.gameObject.SetActive (false);
				}
				break;
			}
			// Arrow children follow the ramp lane: lane 2 hides the middle arrow, lane 3 mirrors
			// it with wl02flipscale and hides the right arrow, lane 1 hides the left arrow.
			if (child.gameObject.name == "StarterWall02Arrows_Middle") {
				switch (lane) {
				case 1:
					break;
				case 2:
					child.gameObject.SetActive (false);
					break;
				case 3:
					child.gameObject.transform.localScale = wl02flipscale;
					break;
				}
			} else if (child.gameObject.name == "StarterWall02Arrows_Right") {
				switch (lane) {
				case 1:
					break;
				case 2:
					break;
				case 3:
					child.gameObject.SetActive (false);
					break;
				}
			} else if (child.gameObject.name == "StarterWall02Arrows_Left") {
				switch (lane) {
				case 1:
					child.gameObject.SetActive (false);
					break;
				case 2:
					break;
				case 3:
					break;
				}
			}



			// For each ramp length and lane, the matching level child (level2x, level3x, level4x
			// for short, medium, long, x being the lane) goes to wallSetupSuccessHole, and the
			// other named colliders are centred on the ramp lane at heights that mostly grow with
			// ramp length; long ramps hide bangbc and cambcy instead.
			switch (rtype) {
			case ramptype.SHORT: 
				switch (lane) {
				case 1: 
					if (child.gameObject.name == "level21") { //transition from ramp 1 to wall 3
						wallSetupSuccessHole (child.gameObject, twli, rtype, i);
					} else if (child.gameObject.name == "wlbcy") {
						positionCollider (child.gameObject, -2f, 3.5f);
					} else if (child.gameObject.name == "wlbcywl02") {
						positionCollider (child.gameObject, -2f, 3.5f);
					} else if (child.gameObject.name == "skimbc") {
						positionCollider (child.gameObject, -2f, 10f);
					} else if (child.gameObject.name == "bangbc") {
						positionCollider (child.gameObject, -2f, 25f);
					} else if (child.gameObject.name == "cambcy") {
						positionCollider (child.gameObject, -2f, 1.5f);
					}
					break;
				case 2: 
					if (child.gameObject.name == "level22") { //transition from ramp 2 to wall 4
						wallSetupSuccessHole (child.gameObject, twli, rtype, i);
					} else if (child.gameObject.name == "wlbcy") {
						positionCollider (child.gameObject, 0f, 3.5f);
					} else if (child.gameObject.name == "wlbcywl02") {
						positionCollider (child.gameObject, 0f, 3.5f);
					} else if (child.gameObject.name == "skimbc") {
						positionCollider (child.gameObject, 0f, 10f);
					} else if (child.gameObject.name == "bangbc") {
						positionCollider (child.gameObject, 0f, 25f);
					} else if (child.gameObject.name == "cambcy") {
						positionCollider (child.gameObject, 0f, 1.5f);
					}
					break;
				case 3: 
					if (child.gameObject.name == "level23") { //transition from ramp 3 to wall 5
						wallSetupSuccessHole (child.gameObject, twli, rtype, i);
					} else if (child.gameObject.name == "wlbcy") {
						positionCollider (child.gameObject, 2f, 3.5f);
					} else if (child.gameObject.name == "wlbcywl02") {
						positionCollider (child.gameObject, 2f, 3.5f);
					} else if (child.gameObject.name == "skimbc") {
						positionCollider (child.gameObject, 2f, 10f);
					} else if (child.gameObject.name == "bangbc") {
						positionCollider (child.gameObject, 2f, 25f);
					} else if (child.gameObject.name == "cambcy") {
						positionCollider (child.gameObject, 2f, 1.5f);
					}
					break;
				}
				break;
			case ramptype.MEDIUM: 
				switch (lane) {
				case 1: 
					if (child.gameObject.name == "level31") { //transition from ramp 1 to wall 3
						wallSetupSuccessHole (child.gameObject, twli, rtype, i);
					} else if (child.gameObject.name == "wlbcy") {
						positionCollider (child.gameObject, -2f, 6f);
					} else if (child.gameObject.name == "wlbcywl02") {
						positionCollider (child.gameObject, -2f, 3.5f);
					} else if (child.gameObject.name == "skimbc") {
						positionCollider (child.gameObject, -2f, 25f);
					} else if (child.gameObject.name == "bangbc") {
						positionCollider (child.gameObject, -2f, 35f);
					} else if (child.gameObject.name == "cambcy") {
						positionCollider (child.gameObject, -2f, 3f);
					}
					break;
				case 2: 
					if (child.gameObject.name == "level32") { //transition from ramp 2 to wall 4
						wallSetupSuccessHole (child.gameObject, twli, rtype, i);
					} else if (child.gameObject.name == "wlbcy") {
						positionCollider (child.gameObject, 0f, 6f);
					} else if (child.gameObject.name == "wlbcywl02") {
						positionCollider (child.gameObject, 0f, 3.5f);
					} else if (child.gameObject.name == "skimbc") {
						positionCollider (child.gameObject, 0f, 25f);
					} else if (child.gameObject.name == "bangbc") {
						positionCollider (child.gameObject, 0f, 35f);
					} else if (child.gameObject.name == "cambcy") {
						positionCollider (child.gameObject, 0f, 3f);
					}
					break;
				case 3: 
					if (child.gameObject.name == "level33") { //transition from ramp 3 to wall 5
						wallSetupSuccessHole (child.gameObject, twli, rtype, i);
					} else if (child.gameObject.name == "wlbcy") {
						positionCollider (child.gameObject, 2f, 6f);
					} else if (child.gameObject.name == "wlbcywl02") {
						positionCollider (child.gameObject, 2f, 3.5f);
					} else if (child.gameObject.name == "skimbc") {
						positionCollider (child.gameObject, 2f, 25f);
					} else if (child.gameObject.name == "bangbc") {
						positionCollider (child.gameObject, 2f, 35f);
					} else if (child.gameObject.name == "cambcy") {
						positionCollider (child.gameObject, 2f, 3f);
					}
					break;
				}
				break;
			case ramptype.LONG: 
				switch (lane) {
				case 1: 
					if (child.gameObject.name == "level41") { //transition from ramp 1 to wall 3
						wallSetupSuccessHole (child.gameObject, twli, rtype, i);
					} else if (child.gameObject.name == "wlbcy") {
						positionCollider (child.gameObject, -2f, 8f);
					} else if (child.gameObject.name == "wlbcywl02") {
						positionCollider (child.gameObject, -2f, 3.5f);
					} else if (child.gameObject.name == "skimbc") {
						positionCollider (child.gameObject, -2f, 35f);
					} else if (child.gameObject.name == "bangbc") {
						child.gameObject.SetActive (false);
					} else if (child.gameObject.name == "cambcy") {
						child.gameObject.SetActive (false);
					}
					break;
				case 2: 
					if (child.gameObject.name == "level42") { //transition from ramp 2 to wall 4
						wallSetupSuccessHole (child.gameObject, twli, rtype, i);
					} else if (child.gameObject.name == "wlbcy") {
						positionCollider (child.gameObject, 0f, 8f);
					} else if (child.gameObject.name == "wlbcywl02") {
						positionCollider (child.gameObject, 0f, 3.5f);
					} else if (child.gameObject.name == "skimbc") {
						positionCollider (child.gameObject, 0f, 35f);
					} else if (child.gameObject.name == "bangbc") {
						child.gameObject.SetActive (false);
					} else if (child.gameObject.name == "cambcy") {
						child.gameObject.SetActive (false);
					}
					break;
				case 3: 
					if (child.gameObject.name == "level43") { //transition from ramp 3 to wall 5
						wallSetupSuccessHole (child.gameObject, twli, rtype, i);
					} else if (child.gameObject.name == "wlbcy") {
						positionCollider (child.gameObject, 2f, 8f);
					} else if (child.gameObject.name == "wlbcywl02") {
						positionCollider (child.gameObject, 2f, 3.5f);
					} else if (child.gameObject.name == "skimbc") {
						positionCollider (child.gameObject, 2f, 35f);
					} else if (child.gameObject.name == "bangbc") {
						child.gameObject.SetActive (false);
					} else if (child.gameObject.name == "cambcy") {
						child.gameObject.SetActive (false);
					}
					break;
				}
				break;
			}
		}
		// Indexing by twli - 1 is why each ramp2wallgap array needs an entry for every wall number
		// in use.
		switch (rtype) {
		case ramptype.SHORT:
			nextramppos.z += shortramp2wallgap [twli - 1];
			break;
		case ramptype.MEDIUM:
			nextramppos.z += mediumramp2wallgap [twli - 1];
			break;
		case ramptype.LONG:
			nextramppos.z += longramp2wallgap [twli - 1];
			break;
		}
		spawnPool [i].transform.position = nextramppos;
	}

	/// <summary>
	/// Moves a BoxCollider's centre to local x and y while keeping its z; obj must carry a
	/// BoxCollider.
	/// </summary>
	void positionCollider(GameObject obj, float x, float y)
	{
		BoxCollider bc = obj.GetComponent<BoxCollider> ();
		pcscratchvec.x = x; 
		pcscratchvec.y = y; 
		pcscratchvec.z = bc.center.z; 
		bc.center = pcscratchvec;
	}

	/// <summary>
	/// Places a spike child one unit before its own z at the ramp lane's x (-4 + 2 × lane gives -2,
	/// 0, 2) and shows it. Short ramps raise names containing 2 to height 6; medium ramps raise
	/// names containing 1 to 3.5, or else containing 2 to 8; long ramps move none. Spikes that
	/// match nothing keep their prefab state.
	/// </summary>
	void wallSetupSpike(GameObject wallpiece, int flprefabnumber, ramptype rtype, int spawni, int lane)
	{
		bool brepos = false;
		Vector3 pos = Vector3.zero;
		pos.x = -4 + lane * 2;
		pos.z = wallpiece.transform.position.z - 1;
		switch (rtype) {
		case ramptype.SHORT:
			if (wallpiece.name.Contains ("2")) {
				pos.y = 6f;
				brepos = true;
			}
			break;
		case ramptype.MEDIUM:
			if (wallpiece.name.Contains ("1")) {
				pos.y = 3.5f;
				brepos = true;
			} else if (wallpiece.name.Contains ("2")) {
				pos.y = 8f;
				brepos = true;
			}
			break;
		}
		if (brepos) {
			wallpiece.transform.position = pos;
			wallpiece.SetActive (true);
		}
	}

	/// <summary>
	/// Always hides the given level child. Only on wall prefab 2, a crack child is moved to that
	/// child's position and shown: Crack1 for medium and long ramps, Crack2 for short ones.
	/// </summary>
	void wallSetupSuccessHole(GameObject wallpiece, int flprefabnumber, ramptype rtype, int spawni)
	{
		wallpiece.SetActive (false); //regardless
		if (flprefabnumber == 2) {
			foreach (Transform child in spawnPool [spawni].transform) {
				if (rtype == ramptype.LONG || rtype == ramptype.MEDIUM) { //for LONG wall, spawn 1 or 2
					if (child.gameObject.name == "Crack1") {
						child.gameObject.transform.position = wallpiece.transform.position;
						child.gameObject.SetActive (true);
					}
				} else {
					if (child.gameObject.name == "Crack2") {
						child.gameObject.transform.position = wallpiece.transform.position;
						child.gameObject.SetActive (true);
					}
				}
			}
		}
	}

	//Tunnel has 2 version of prefab with the whole in a different spot.
	//Using the SpikeControl, we can make the tunnel prefabs slightly different
	//expanding on the tunnel sequence
	void spawnTunnel()
	{
		// Uses the stage's prefab number when set, else a random tunnel. The cursor moves 140 for
		// tunnel 1 and 220 for others before placement, and a lane is drawn that differs from the
		// previous one when ten draws allow. Tunnel 1 hides the blkln child for that lane (lane 2
		// hides blkln2) and slides the wlbcy_t1 collider to x 0, 2 or 4; tunnel 3 shifts the whole
		// tunnel to the lane's x.
		GameObject gobj;
		Vector2 tvec = Vector2.zero;
		int ttni = Random.Range (1, numtunnels + 1);
		if (sequenceprefabindex > 0) {
			ttni = sequenceprefabindex;
		}

		gobj = Instantiate (tunnelprefabs [ttni - 1]);
		spawnPool.Add (gobj);
		int i = spawnPool.Count - 1;
		spawnBC.Add (tunnelprefabsBC [ttni - 1]);
		spawnHS.Add (tunnelprefabsHS [ttni - 1]);

		spawnTypePool.Add (objtype.TUNNEL);
		spawnRenderer.Add (spawnPool [i].GetComponent<Renderer> ());
		spawnMesh.Add (spawnPool [i].GetComponent<Mesh> ());

		nextramppos.x = 0f;
		nextramppos.y = spawnPool [i].transform.position.y;
		if (sequenceprefabindex == 1) { //longer tunnels
			nextramppos.z += 140;
		} else {
			nextramppos.z += 220;
		}

		int prevLane = nextlanetospawn;
		for (int i1 = 0; i1 < FROMPOOLSIZE; i1++) {
			nextlanetospawn = Random.Range (1, 4);
			if (nextlanetospawn != prevLane) {
				break;
			}
		}
		if (sequenceprefabindex == 1) { //long tunnels
			string blackLaneObj = "blkln" + nextlanetospawn.ToString ();

			//wlbcy_t01 must match nextlanetospawn
			foreach (Transform child in spawnPool [i].transform) {
				if (child.gameObject.name == blackLaneObj) {
					child.gameObject.SetActive (false);
				} else if (child.gameObject.name == "wlbcy_t1") {
					BoxCollider bc = child.GetComponent<BoxCollider> ();
					// The Vector2 round trip keeps the centre's x and y; converting back to
					// Vector3 sets its z to 0.
					tvec = (Vector2)bc.center;
					switch (nextlanetospawn) {
					case 1:
						tvec.x = 0;
						break;
					case 2:
						tvec.x = 2;
						break;
					case 3:
						tvec.x = 4;
						break;
					}
					bc.center = tvec;
				}
			}
		} else if (sequenceprefabindex == 3) {
			switch (nextlanetospawn) {
			case 1:
				nextramppos.x = -2;
				break;
			case 2:
				nextramppos.x = 0;
				break;
			case 3:
				nextramppos.x = 2;
				break;
			}
		}

		spawnPool [i].transform.position = nextramppos;
	}

	/// <summary>
	/// Lays ten ducks, each with a random template and lane (x -1.5, 0, 1.5), stepping 20 + 4j
	/// ahead: 24, 28 and so on to 60, so the batch spans 420 units plus 20 after it.
	/// </summary>
	void spawnDuckRoll()
	{
		int tdki = Random.Range (1, numducks + 1);
		nextramppos.x = 0;
		nextramppos.y = 0.02f;
		for (int j = 1; j <= FROMPOOLSIZE; j++) {
			tdki = Random.Range (1, numducks + 1);
			nextlanetospawn = Random.Range (1, 4);
			switch (nextlanetospawn) {
			case 1:
				nextramppos.x = -1.5f;
				break;
			case 2:
				nextramppos.x = 0;
				break;
			case 3:
				nextramppos.x = 1.5f;
				break;
			}
			nextramppos.z += 20 + (j * 4);
			spawnThisTypeAt (duckprefabs [tdki - 1], objtype.DUCKROLL, nextramppos);
			spawnBC.Add (duckprefabsBC [tdki - 1]);
			spawnHS.Add (duckprefabsHS [tdki - 1]);
		}
		// spawnPool's last entry is the final duck because spawnThisTypeAt appends; only it is
		// marked as the last one.
		GameObject gobj = spawnPool [spawnPool.Count - 1];
		DuckShoot duckref = gobj.GetComponent<DuckShoot> ();
		if (duckref != null) {
			duckref.SetIsLastOne ();
		}
		nextramppos.z += 20;
	}

	/// <summary>
	/// Same layout as spawnDuckRoll, but each duck is made collidable, and the one marked last is
	/// the final duck when it has a DuckShoot component.
	/// </summary>
	void spawnDuckShoot()
	{
		int tdki = Random.Range (1, numducks + 1);
		DuckShoot duckref = null;
		nextramppos.x = 0;
		nextramppos.y = 0.02f;
		for (int j = 1; j <= FROMPOOLSIZE; j++) {
			tdki = Random.Range (1, numducks + 1);
			nextlanetospawn = Random.Range (1, 4);
			switch (nextlanetospawn) {
			case 1:
				nextramppos.x = -1.5f;
				break;
			case 2:
				nextramppos.x = 0;
				break;
			case 3:
				nextramppos.x = 1.5f;
				break;
			}
			nextramppos.z += 20 + (j * 4);
			spawnThisTypeAt (duckprefabs [tdki - 1], objtype.DUCKSHOOT, nextramppos);
			spawnBC.Add (duckprefabsBC [tdki - 1]);
			spawnHS.Add (duckprefabsHS [tdki - 1]);
			GameObject gobj = spawnPool [spawnPool.Count - 1];
			duckref = gobj.GetComponent<DuckShoot> ();
			if (duckref != null) {
				duckref.SetIsCollidable ();
			}
		}
		if (duckref != null) {
			duckref.SetIsLastOne ();
		}
		nextramppos.z += 20;
	}

	/// <summary>
	/// Six copies of hoop template sequenceprefabindex in the centre, stepping 44, 48 and so on to
	/// 64 for 324 units, plus 20 after.
	/// </summary>
	void spawnHoop()
	{
		int j = sequenceprefabindex;
		nextramppos.x = 0;
		nextramppos.y = 0.02f;
		for (int i = 1; i <= 6; i++) {
			nextramppos.z += (20 * 2) + (i * 4);
			spawnThisTypeAt (hoopprefabs [j - 1], objtype.HOOPS, nextramppos);
			spawnBC.Add (hoopprefabsBC [j - 1]);
			spawnHS.Add (hoopprefabsHS [j - 1]);
		}
		nextramppos.z += 20;
	}

	/// <summary>
	/// Six copies in the centre, stepping 84 to 104 for 564 units plus 20; spawnCurvedPipe and
	/// spawnMegaTrap use the same spacing with their own template lists and heights.
	/// </summary>
	void spawnBallnTube()
	{
		int j = sequenceprefabindex;
		nextramppos.x = 0;
		nextramppos.y = 0.02f;
		for (int i = 1; i <= 6; i++) {
			nextramppos.z += (20 * 4) + (i * 4);
			spawnThisTypeAt (bntprefabs [j - 1], objtype.BALLSANDTUBES, nextramppos);
			spawnBC.Add (bntprefabsBC [j - 1]);
			spawnHS.Add (bntprefabsHS [j - 1]);
		}
		nextramppos.z += 20;
	}

	void spawnCurvedPipe()
	{
		int j = sequenceprefabindex;
		nextramppos.x = 0;
		nextramppos.y = 0;
		for (int i = 1; i <= 6; i++) {
			nextramppos.z += (20 * 4) + (i * 4);
			spawnThisTypeAt (cpprefabs [j - 1], objtype.CURVEDPIPES, nextramppos);
			spawnBC.Add (cpprefabsBC [j - 1]);
			spawnHS.Add (cpprefabsHS [j - 1]);
		}
		nextramppos.z += 20;
	}

	void spawnMegaTrap()
	{
		int j = sequenceprefabindex;
		nextramppos.x = 0;
		nextramppos.y = 0.48f;
		for (int i = 1; i <= 6; i++) {
			nextramppos.z += (20 * 4) + (i * 4);
			spawnThisTypeAt (mtprefabs [j - 1], objtype.MEGATRAPS, nextramppos);
			spawnBC.Add (mtprefabsBC [j - 1]);
			spawnHS.Add (mtprefabsHS [j - 1]);
		}
		nextramppos.z += 20;
	}

	/// <summary>
	/// Ten bombs with random templates and lanes (x -2, 0, 2), stepping 24 to 60 like the ducks.
	/// Three named child colliders are re-centred per lane, using each child's current world y as
	/// the centre y. Every bomb's fuse line is enabled, and the final bomb is marked as the last
	/// one.
	/// </summary>
	void spawnBomb()
	{
		Vector2 tvec = Vector2.zero;
		int j = Random.Range (1, numbombs + 1);
		nextramppos.x = 0;
		nextramppos.y = 0.5f;
        int spawni;
        for (int i = 1; i <= FROMPOOLSIZE; i++) {
			j = Random.Range (1, numbombs + 1);
			nextlanetospawn = Random.Range (1, 4);
			switch (nextlanetospawn) {
			case 1:
				nextramppos.x = -2;
				break;
			case 2:
				nextramppos.x = 0;
				break;
			case 3:
				nextramppos.x = 2;
				break;
			}
			nextramppos.z += 20 + (i * 4);
            spawni = spawnThisTypeAt (bombprefabs [j - 1], objtype.BOMBS, nextramppos);
			// Matching is by exact child name; other children keep their prefab colliders.
			foreach (Transform child in spawnPool [spawni].transform) {
				if (child.gameObject.name == "wlbcn_bp1") {
					tvec.y = child.gameObject.transform.position.y;
					switch (nextlanetospawn) {
					case 1:
						tvec.x = 0;
						break;
					case 2:
						tvec.x = -2;
						break;
					case 3:
						tvec.x = 0;
						break;
					}
					positionCollider (child.gameObject, tvec.x, tvec.y);
				} else if (child.gameObject.name == "wlbcn_bp3") {
					tvec.y = child.gameObject.transform.position.y;
					switch (nextlanetospawn) {
					case 1:
						tvec.x = 2;
						break;
					case 2:
						tvec.x = 2;
						break;
					case 3:
						tvec.x = -2;
						break;
					}
					positionCollider (child.gameObject, tvec.x, tvec.y);
				} else if (child.gameObject.name == "wlbcn_bp2") {
					tvec.y = child.gameObject.transform.position.y;
					switch (nextlanetospawn) {
					case 1:
						tvec.x = -2;
						break;
					case 2:
						tvec.x = 0;
						break;
					case 3:
						tvec.x = 2;
						break;
					}
					positionCollider (child.gameObject, tvec.x, tvec.y);
				}
			}
			spawnBC.Add (bombprefabsBC [j - 1]);
			spawnHS.Add (bombprefabsHS [j - 1]);

            Bombfuse bf = spawnPool [spawnPool.Count - 1].GetComponentInChildren<Bombfuse> ();
			if (bf != null) {
				bf.enableFuselinerender ();
			}
		}
        Bombfuse bflast = spawnPool [spawnPool.Count - 1].GetComponentInChildren<Bombfuse> ();
        if (bflast != null) {
            bflast.SetIsLastOne();
        }
        nextramppos.z += 20;
	}

	/// <summary>
	/// Places pickups in lane (x -2, 0, 2) measured from the ramp cursor, which here sits on the
	/// wall just laid. One time in five a single power-up goes 40 ahead at height 1; otherwise ten
	/// coins go 24 to 60 ahead at height 0.5. Each pickup gets zero half size and extents, so
	/// checkSpawn removes it as soon as its z is behind the camera.
	/// </summary>
	void spawnCoins(int lane, ramptype rtype)
	{
		switch (lane) {
		case 1:
			coinpos.x = -2;
			break;
		case 2:
			coinpos.x = 0;
			break;
		case 3:
			coinpos.x = 2;
			break;
		}
		coinpos.y = 0.5f;

		bool randomPowerup = false;
		if (Random.Range (0, FROMCOINPOOLSIZE) < 20) { //20% of the time
			randomPowerup = true;
		}

		if (randomPowerup) {
			// Items 0 to 8 map to jumper, twister, ghost, reverse, slow, time, revive, health and
			// shield; below difficulty 2 only jumper, twister, time and shield can appear.
			int itempick = Random.Range (0, 9);
			if (Singleton<GameControl> .Instance.getDifficulty () < 2) { //Disallow some powerups
				int[] easyitems = { 0, 1, 5, 8 };
				itempick = easyitems [Random.Range (0, easyitems.Length)];
			}
			switch (itempick) {
			case 0:
				coinpos.z = nextramppos.z + 20 + 20;
				coinpos.y = 1.0f;
				spawnThisTypeAt (jumperprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
                break;
			case 1:
				coinpos.z = nextramppos.z + 20 + 20;
				coinpos.y = 1.0f;
				spawnThisTypeAt (twisterprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
                break;
			case 2:
				coinpos.z = nextramppos.z + 20 + 20;
				coinpos.y = 1.0f;
				spawnThisTypeAt (ghostprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
                break;
			case 3:
				coinpos.z = nextramppos.z + 20 + 20;
				coinpos.y = 1.0f;
				spawnThisTypeAt (reverseprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
				break;
			case 4:
				coinpos.z = nextramppos.z + 20 + 20;
				coinpos.y = 1.0f;
				spawnThisTypeAt (slowprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
				break;
			case 5:
				coinpos.z = nextramppos.z + 20 + 20;
				coinpos.y = 1.0f;
				spawnThisTypeAt (timeprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
				break;
			case 6:
				coinpos.z = nextramppos.z + 20 + 20;
				coinpos.y = 1.0f;
				spawnThisTypeAt (reviveprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
				break;
			case 7:
				coinpos.z = nextramppos.z + 20 + 20;
				coinpos.y = 1.0f;
				spawnThisTypeAt (healthprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
                break;
			case 8:
				coinpos.z = nextramppos.z + 20 + 20;
				coinpos.y = 1.0f;
				spawnThisTypeAt (shieldprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
                break;
            }

		} else {
			for (int j = 1; j <= FROMPOOLSIZE; j++) {
				coinpos.z = nextramppos.z + 20 + (j * 4);
				spawnThisTypeAt (coinprefab [0], objtype.COIN, coinpos, false);
                spawnHS.Add (0f);
                spawnBC.Add (Vector3.zero);
			}
		}
	}
		
	/// <summary>
	/// Sides 1 and 2 turn the copy a quarter turn, take depth d and width w from the FromPool
	/// helpers, set x to 3 + w/2 out from the centre, and advance z by d/2 + previous half depth +
	/// gap: previous half 5, d 12, gap 8 adds 19. Side 3 places a cross section on x 0. For sides 1
	/// and 2 the caller must have added spawnBC first.
	/// </summary>
	GameObject addBuildingToPoolByObj(GameObject prefabobj,int side, float gapsize, bool onawake)
	{
		GameObject gobj;
		int i = 0;
		if (side == 1) {
			gobj = Instantiate (prefabobj);
			spawnPool.Add (gobj);
			i = spawnPool.Count - 1;
			spawnTypePool.Add (objtype.LEFTBUILDING);
			spawnRenderer.Add (spawnPool [i].GetComponent<Renderer> ());
			spawnMesh.Add (spawnPool [i].GetComponent<Mesh> ());
			spawnPool [i].transform.Rotate (rotminus90);
			float d = getSizeZFromPool (i, spawnPool [i]);
			float w = getSizeXFromPool (i, spawnPool [i]);
			if (w < 0.1f) {
				Debug.Log ("WHY");
				Debug.Log ("SPAWNPOOL SIZE = " + spawnPool.Count + " spawnHS SIZE = " + spawnHS.Count + " spawnBC SIZE = " + spawnBC.Count);
			}
			nextbuildingleftpos.x = -(3 + (w * 0.5f));
			nextbuildingleftpos.y = spawnPool [i].transform.position.y;
			nextbuildingleftpos.z += ((d * 0.5f) + prevbuildingleftscz + gapsize);
			if (!onawake) {
				// Outside startup a building is clamped to at least the far clip distance plus its
				// half depth ahead of the camera, so it starts outside the rendered range.
				if (nextbuildingleftpos.z < (cameraTransform.position.z + (cameraFarClipPlane + (d * 0.5f)))) {
					nextbuildingleftpos.z = (cameraTransform.position.z + (cameraFarClipPlane + (d * 0.5f)));
				}
			}
			spawnPool [i].transform.position = nextbuildingleftpos;
			prevbuildingleftscz = d * 0.5f;
		} else if (side == 2) {
			gobj = Instantiate (prefabobj);
			spawnPool.Add (gobj);
			i = spawnPool.Count - 1;
			spawnTypePool.Add (objtype.RIGHTBUILDING);
			spawnRenderer.Add (spawnPool [i].GetComponent<Renderer> ());
			spawnMesh.Add (spawnPool [i].GetComponent<Mesh> ());
			spawnPool [i].transform.Rotate (rot90);
			float d = getSizeZFromPool (i, spawnPool [i]);
			float w = getSizeXFromPool (i, spawnPool [i]);
			if (w < 0.1f) {
				Debug.Log ("WHY");
				Debug.Log ("SPAWNPOOL SIZE = " + spawnPool.Count + " spawnHS SIZE = " + spawnHS.Count + " spawnBC SIZE = " + spawnBC.Count);
			}
			nextbuildingrightpos.x = 3 + (w * 0.5f);
			nextbuildingrightpos.y = spawnPool [i].transform.position.y;
			nextbuildingrightpos.z += ((d * 0.5f) + prevbuildingrightscz + gapsize);
			if (!onawake) {
				if (nextbuildingrightpos.z < (cameraTransform.position.z + (cameraFarClipPlane + (d * 0.5f)))) {
					nextbuildingrightpos.z = (cameraTransform.position.z + (cameraFarClipPlane + (d * 0.5f)));
				}
			}
			spawnPool [i].transform.position = nextbuildingrightpos;
			prevbuildingrightscz = d * 0.5f;
		} else if (side == 3) {
			gobj = Instantiate (prefabobj);
			spawnPool.Add (gobj);
			i = spawnPool.Count - 1;
			spawnTypePool.Add (objtype.CROSSSECTION);
			spawnRenderer.Add (spawnPool [i].GetComponent<Renderer> ());
			spawnMesh.Add (spawnPool [i].GetComponent<Mesh> ());
			float y = getSizeYFromPool (i, spawnPool [i]);
			nextbuildingleftpos.x = 0;
			nextbuildingrightpos.x = 0;
			if (nextbuildingleftpos.z > nextbuildingrightpos.z) {
				nextbuildingleftpos.y = spawnPool [i].transform.position.y;
				nextbuildingleftpos.z += (y * 0.5f) + prevbuildingleftscz + gapsize;
				nextbuildingrightpos.y = nextbuildingleftpos.y;
				nextbuildingrightpos.z = nextbuildingleftpos.z;
				spawnPool [i].transform.position = nextbuildingleftpos;
			} else {
				nextbuildingrightpos.y = spawnPool [i].transform.position.y;
				nextbuildingrightpos.z += (y * 0.5f) + prevbuildingrightscz + gapsize;
				nextbuildingleftpos.y = nextbuildingrightpos.y;
				nextbuildingleftpos.z = nextbuildingrightpos.z;
				spawnPool [i].transform.position = nextbuildingrightpos;
			}
			prevbuildingrightscz = y * 0.5f;
			prevbuildingleftscz = y * 0.5f;
		}
		return spawnPool [i];
	}

	/// <summary>
	/// spawnBC and spawnHS are appended before addBuildingToPoolByObj adds the pool entry, so the
	/// FromPool size helpers find this building's extents at the new index.
	/// </summary>
	void spawnSmallBuilding(int side, float gapsize, bool onawake)
	{
		int tsbi = Random.Range (1, numsmallbuilds + 1);
		spawnBC.Add (smallbuildprefabsBC [tsbi - 1]);
		spawnHS.Add (smallbuildprefabsHS [tsbi - 1]);
		addBuildingToPoolByObj (smallbuildprefabs [tsbi - 1], side, gapsize, onawake);
	}

	void spawnMediumBuilding(int side, float gapsize, bool onawake)
	{
		int tmbi = Random.Range (1, nummediumbuilds + 1);
		spawnBC.Add (mediumbuildprefabsBC [tmbi - 1]);
		spawnHS.Add (mediumbuildprefabsHS [tmbi - 1]);
		addBuildingToPoolByObj (mediumbuildprefabs [tmbi - 1], side, gapsize, onawake);
	}

	void spawnLargeBuilding(int side, float gapsize, bool onawake)
	{
		int tlbi = Random.Range (1, numlargebuilds + 1);
		spawnBC.Add (largebuildprefabsBC [tlbi - 1]);
		spawnHS.Add (largebuildprefabsHS [tlbi - 1]);
		addBuildingToPoolByObj (largebuildprefabs [tlbi - 1], side, gapsize, onawake);
	}

	void spawnTallBuilding(int side, float gapsize, bool onawake)
	{
		int ttbi = Random.Range (1, numtallbuilds + 1);
		spawnBC.Add (tallbuildprefabsBC [ttbi - 1]);
		spawnHS.Add (tallbuildprefabsHS [ttbi - 1]);
		addBuildingToPoolByObj (tallbuildprefabs [ttbi - 1], side, gapsize, onawake);
	}

	/// <summary>
	/// Appends a vehicle at nextvehiclepos, keeping the template's x and y, then steps the vehicle
	/// cursor by gap.
	/// </summary>
	GameObject addVehicleToPoolByObj(GameObject prefabobj,GameObject insideobj, float gap)
	{
		GameObject gobj;
		int i = 0;

		gobj = Instantiate (prefabobj);
		spawnPool.Add (gobj);
		i = spawnPool.Count - 1;
		spawnTypePool.Add (objtype.VEHICLE);
		spawnRenderer.Add (spawnPool [i].GetComponent<Renderer> ());
		spawnMesh.Add (spawnPool [i].GetComponent<Mesh> ());
		nextvehiclepos.x = spawnPool [i].transform.position.x;
		nextvehiclepos.y = spawnPool [i].transform.position.y;
		spawnPool [i].transform.position = nextvehiclepos;
		nextvehiclepos.z += gap;

		return spawnPool [i];
	}

	/// <summary>
	/// Places a random cross section after both building rows and the ramps, then optionally fills
	/// it with traffic. With height y and n drawn from 8 to 11, vehicles start 4 past the cross
	/// section's near edge and step y / n, n - 1 of them: y 120 and n 10 gives gap 12 and nine
	/// vehicles.
	/// </summary>
	void spawnCrossSection()
	{
		int tcsi = Random.Range (1, numcrosssections + 1);
		// Hidden buildings leave their cursors behind the course: the cross section follows the ramps.
		nextbuildingleftpos.z = Mathf.Max (nextbuildingleftpos.z, nextramppos.z);
		nextbuildingrightpos.z = Mathf.Max (nextbuildingrightpos.z, nextramppos.z);
		crossSectionObject = addBuildingToPoolByObj (crosssectionprefabs [tcsi - 1], 3, crosssectiongap, false);
        spawnBC.Add (crosssectionprefabsBC [tcsi - 1]);
		spawnHS.Add (crosssectionprefabsHS [tcsi - 1]);
		float y = getSizeYFromPool (spawnPool.Count - 1, crossSectionObject); //a slight delay in switching properly between floors, and the crosssection needs this spawn
		int numappearingvehicles = Random.Range (8, 12); //was, from 5 to 10
		Vector3 tvec = Vector3.zero;
		tvec.z = crossSectionObject.transform.position.z - (y * 0.5f) + 4f; //ADDED 4f for space between cross section and vehicles
		nextvehiclepos = tvec;
		float gap = y / numappearingvehicles;
		if (vehiclesVisible) {
			int tvtype;
			for (int j = 1; j < numappearingvehicles; j++) {
				tvtype = Random.Range (1, 4);
				switch (tvtype) {
				case 1:
					tcsi = Random.Range (1, numsmallvehicles + 1);
					addVehicleToPoolByObj (smallvehicleprefabs [tcsi - 1], crossSectionObject, gap);
                    spawnBC.Add (smallvehicleprefabsBC [tcsi - 1]);
                    spawnHS.Add (smallvehicleprefabsHS [tcsi - 1]);
					break;
				case 2:
					tcsi = Random.Range (1, nummediumvehicles + 1);
					addVehicleToPoolByObj (mediumvehicleprefabs [tcsi - 1], crossSectionObject, gap);
                    spawnBC.Add (mediumvehicleprefabsBC [tcsi - 1]);
                    spawnHS.Add (mediumvehicleprefabsHS [tcsi - 1]);
					break;
				case 3:
					tcsi = Random.Range (1, numlargevehicles + 1);
					addVehicleToPoolByObj (largevehicleprefabs [tcsi - 1], crossSectionObject, gap);
                    spawnBC.Add (largevehicleprefabsBC [tcsi - 1]);
                    spawnHS.Add (largevehicleprefabsHS [tcsi - 1]);
					break;
				}
			}
		}

		// nextbuildingleftpos.z equals the cross section's z here because side 3 synced both
		// cursors to it.
		nextramppos.z = nextbuildingleftpos.z;
		nextbuildingleftpos.z += crosssectiongap;
		nextbuildingrightpos.z += crosssectiongap;
		bCrossSectionActive = true;
	}
	/// <summary>
	/// Sets mat as the shared material of every found scene object whose name contains name, then
	/// of the building templates in each list whose code (SB, MB, LB, TB) appears in name, so later
	/// copies use it too. Each matched object needs a Renderer.
	/// </summary>
	public void changeBuildingMaterial(string name, Material mat)
	{
		GameObject[] arr = FindObjectsOfType<GameObject>();
		foreach (GameObject gobj in arr) {
			if (gobj.name.Contains (name)) {
				changeMaterial (gobj, mat, name);
			}
		}
		//The following are needed because the the game object hierarchies in memory do not actually change
		if (name.Contains ("SB")) {
			foreach (GameObject gobj in smallbuildprefabs) {
				changeMaterial (gobj, mat, name);
			}
		}
		if (name.Contains ("MB")) {
			foreach (GameObject gobj in mediumbuildprefabs) {
				changeMaterial (gobj, mat, name);
			}
		}
		if (name.Contains ("LB")) {
			foreach (GameObject gobj in largebuildprefabs) {
				changeMaterial (gobj, mat, name);
			}
		}
		if (name.Contains ("TB")) {
			foreach (GameObject gobj in tallbuildprefabs) {
				changeMaterial (gobj, mat, name);
			}
		}

	}

	/// <summary>
	/// Changes only objects whose own name contains name, so non-matching templates in a list are
	/// left alone.
	/// </summary>
	void changeMaterial(GameObject go, Material mat, string name)
	{
		if (go.name.Contains (name)) {
			Renderer rend = go.GetComponent<Renderer>();
			rend.sharedMaterial = mat;
		}
	}

	/// <summary>
	/// Uses the colour for the camera background and fog, and its clamped channels for ambient sky
	/// light. When the average of r, g and b is above 0.9, e.g. pure white averaging 1, ambient
	/// becomes grey 0.5 and background and fog switch to a fixed colour.
	/// </summary>
	public void changeBackgroundColor(Color newcolor)
	{
		Camera.main.backgroundColor = newcolor;
		RenderSettings.fogColor = newcolor;
		float avgbrightness = (newcolor.r + newcolor.g + newcolor.b) / 3;
		float r = Mathf.Clamp (newcolor.r, 0f, 1f);
		float g = Mathf.Clamp (newcolor.g, 0f, 1f);
		float b = Mathf.Clamp (newcolor.b, 0f, 1f);
		if (avgbrightness > 0.9f) {
			r = 0.5f;
			g = 0.5f;
			b = 0.5f;
			Camera.main.backgroundColor = new Color (0.429f, 0.753f, 0.886f);
			RenderSettings.fogColor = Camera.main.backgroundColor;
		}
		RenderSettings.ambientSkyColor = new Color (r, g, b);
	}

	/// <summary>
	/// Walks back from the next floor position in 128 steps, at most eight, until it is below inz,
	/// then returns that floor's centre at +64. For floorpos 800 and inz 500: 800, 672, 544, then
	/// 416 stops, returning 480.
	/// </summary>
	public float getFloorPosStartZ(float inz)
	{
		//Simple mod here in case the first floor piece is before the camera
		float tempfloorpos = floorpos.z;
		for (int i = 8; i > 0; i--) {
			if (tempfloorpos < inz) {
				break;
			}
			tempfloorpos -= 128f;
		}
		return tempfloorpos + 64f;
	}

	/// <summary>
	/// Spawns asteroidcount - 1 asteroids.
	/// </summary>
	void spawnAsteroids()
	{
		if (asteroidsVisible) {
			for (int i = 1; i < asteroidcount; i++) {
				spawnAsteroid ();
			}
		}
	}

	/// <summary>
	/// Random template at x -128 to 128, height 250 to 800, and 0 to 200 beyond the far clip plane;
	/// float Random.Range includes both ends.
	/// </summary>
	void spawnAsteroid()
	{
		if (asteroidsVisible) {
			int tindex = Random.Range (1, numasteroids + 1);
			float tx = Random.Range (-128f, 128f);
			float ty = Random.Range (250f, 800f);
			float tz = Random.Range (0f, 200f);
			Vector3 tvec = Vector3.zero;
			tvec.x = tx;
			tvec.y = ty;
			tvec.z = Camera.main.transform.position.z + Camera.main.farClipPlane + tz;
			spawnThisTypeAt (asteroidprefabs [tindex - 1], objtype.ASTEROID, tvec);
			spawnBC.Add (asteroidprefabsBC [tindex - 1]);
			spawnHS.Add (asteroidprefabsHS [tindex - 1]);
		}
	}

	/// <summary>
	/// Moves asteroid i ahead of the camera at the player's height plus or minus 50 so it can be
	/// seen again. While the game has not started, is on hold or is in trial mode it stays where it
	/// is, and SpawnLevel still keeps it in the pool.
	/// </summary>
	void repositionAsteroid(int i)
	{
		if (!Singleton<GameControl>.Instance.started || Singleton<GameControl>.Instance.isOnHold() || Singleton<GameControl> .Instance.getIsTrialMode()) {
			return;
		}
		if (asteroidsVisible) {
			GameObject gobj = spawnPool [i];
			float tx = Random.Range (-128f, 128f);
			float ty = Singleton<GameControl>.Instance.getPlayerObj ().transform.position.y + Random.Range (-50f, 50f);
			float tz = Random.Range (0f, 200f);
			Vector3 tvec = Vector3.zero;
			tvec.x = tx;
			tvec.y = ty;
			tvec.z = Camera.main.transform.position.z + Camera.main.farClipPlane + tz;
			gobj.transform.position = tvec;
		}
	}

	/// <summary>
	/// Lays skylanecount - 1 sky lanes 8 apart beyond the far clip plane, set aside at x -1000 and
	/// height 250.
	/// </summary>
	void spawnSkyLanes()
	{
		if (skylanesVisible) {
			for (int i = 1; i < skylanecount; i++) {
				spawnSkyLane (i);
			}
		}
	}

	void spawnSkyLane(int i)
	{
		if (skylanesVisible) {
			int tindex = Random.Range (1, numskylanes + 1);
			float tx = -1000;
			float ty = 250;
			float tz = i * 8;
			Vector3 tvec = Vector3.zero;
			tvec.x = tx;
			tvec.y = ty;
			tvec.z = Camera.main.transform.position.z + Camera.main.farClipPlane + tz;
			spawnThisTypeAt (skylaneprefabs [tindex - 1], objtype.SKYLANE, tvec);
			spawnBC.Add (skylaneprefabsBC [tindex - 1]);
			spawnHS.Add (skylaneprefabsHS [tindex - 1]);
		}
	}

	/// <summary>
	/// Moves sky lane i ahead of the camera by i × 8, where i is its pool index, at the player's
	/// height (set to 250 while altitude is below 250) in the shared lane skylanelane (x -2, 0, 2).
	/// The lane changes once skylanetimer passes skylanetime, to a different one when ten draws
	/// allow. When the camera is below the player the lane goes to x -1000. The same started, hold
	/// and trial guard as for asteroids applies.
	/// </summary>
	void repositionSkyLane(int i)
	{
		if (!Singleton<GameControl>.Instance.started || Singleton<GameControl>.Instance.isOnHold() || Singleton<GameControl> .Instance.getIsTrialMode()) {
			return;
		}
		if (skylanesVisible) {
			GameObject gobj = spawnPool [i];
			float tx = 0;
			float ty = Singleton<GameControl>.Instance.getPlayerObj ().transform.position.y;
			float tz = i * 8;

			skylanetimer = skylanetimer + Time.deltaTime;
			if (skylanetimer > skylanetime) {
				int temprnd = 1;
				skylanetimer = 0;
				//ensure that a new lane is spawned
				for (int i1 = 0; i1 < FROMPOOLSIZE; i1++) {
					temprnd = Random.Range (0, 3);
					if (temprnd != skylanelane) {
						break;
					}
				}
				skylanelane = temprnd;
			}
			switch (skylanelane) {
			case 0:
				tx = -2;
				break;
			case 1:
				tx = 0;
				break;
			case 2:
				tx = 2;
				break;
			}
			if (Singleton<GameControl>.Instance.getAltitude () < 250) {
				ty = 250f;
			}

			if (Camera.main.transform.position.y < Singleton<GameControl>.Instance.getPlayerObj ().transform.position.y) {
				tx = -1000;
			}

			Vector3 tvec = Vector3.zero;
			tvec.x = tx;
			tvec.y = ty;
			tvec.z = Camera.main.transform.position.z + Camera.main.farClipPlane + tz;
			gobj.transform.position = tvec;
		}
	}

	void spawnBump()
	{

	}

	void spawnTrampoline()
	{

	}

	/// <summary>
	/// Changes pooled objects whose names contain SV, MV or LV: true makes their BoxCollider solid,
	/// false turns it into a trigger. Each match needs a BoxCollider.
	/// </summary>
	public void SetVehicleCollision(bool onoff)
	{
		BoxCollider bc = null;
		foreach (GameObject go in spawnPool) {
			if (go.name.Contains ("SV") || go.name.Contains ("MV") || go.name.Contains ("LV")) {
				bc = go.GetComponent<BoxCollider> ();
				if (onoff) {
					bc.isTrigger = false;
				} else {
					bc.isTrigger = true;
				}
			}
		}
	}

	/// <summary>
	/// Sets bounciness on the MeshCollider material of floor templates 0 to numfloors - 1 and of
	/// every object tagged Floor; each of them needs a MeshCollider.
	/// </summary>
	public void SetFloorBounce(float bouncevalue)
	{
		MeshCollider fmc;
		//set for control prefabs in pool
		for (int i = 0; i < numfloors; i++) {
			fmc = floorprefabs [i].GetComponent<MeshCollider> ();
			fmc.material.bounciness = bouncevalue;
		}
		//set for saftey's sake
		GameObject[] tmparr = GameObject.FindGameObjectsWithTag("Floor");
		foreach (GameObject tmpgo in tmparr) {
			fmc = tmpgo.GetComponent<MeshCollider> ();
			fmc.material.bounciness = bouncevalue;
		}
	}

}
