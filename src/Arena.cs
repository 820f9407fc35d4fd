using UnityEngine;

public class Arena : MonoBehaviour {

	// number of enemies it should spawn
	public int weakSpawn;
	public int strongSpawn;
	public int rangeSpawn;

	// prefab to spawn
	public GameObject WeakPrefab;
	public GameObject StrongPrefab;
	public GameObject RangePrefab;	
	
	// bounds to spawn them within
	public float MinimumXSpawn;
	public float MinimumYSpawn;
	public float MaximumXSpawn;
	public float MaximumYSpawn;

	// object to find camera
	private GameObject game_camera;
	private FollowOther camera_script;

	// whether these gates should be active
	private bool activated = false;

	// keep track of the enemies spawned / killed. When zero
	// its defeated.
	private int numEnemiesSpawned;

	/// <summary>
	/// Arena trigger that, on first player entry, locks the camera over itself, closes its gates
	/// and spawns enemies; it reopens when every spawned enemy has been destroyed.
	/// </summary>
	void Start () {
		// find the camera
		game_camera = GameObject.Find("Main Camera");
		camera_script = game_camera.GetComponent<FollowOther>();

		// reset spawned
		numEnemiesSpawned = 0;
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Closes the gates and spawns the weak, strong and ranged enemies.
	/// </summary>
	private void raiseGates() {
		// find all the gates and close them
		DoorScript[] gates = gameObject.GetComponentsInChildren<DoorScript>();

		foreach (DoorScript gate in gates) {
			gate.RaiseGates();
		}

		spawnDefenders(WeakPrefab, weakSpawn);
		spawnDefenders(StrongPrefab, strongSpawn);
		spawnDefenders(RangePrefab, rangeSpawn);
	}

	private void spawnDefenders(GameObject prefab, int count) {
		// spawn defender
		for (int i = 0; i < count; i++) {

			// choose a location
			float rx = Random.Range(MinimumXSpawn, MaximumXSpawn);
			float ry = Random.Range(MinimumYSpawn, MaximumYSpawn);
			
			// make the defender
			GameObject obj = (GameObject)Instantiate(prefab, new Vector3(rx, ry, 0), Quaternion.identity);
			
			// register enemyDied as a destroy handler
			NotifyOnDestroy notifier = obj.AddComponent<NotifyOnDestroy>();
			// Each enemy reports its destruction back here, so the count below is decremented once
			// per spawned enemy.
			notifier.OnDestroyEvent += enemyDied;
			
			// update the above stats
			numEnemiesSpawned++;
		}
	}

	private void lowerGates() {
		// find all the gates and open them
		DoorScript[] gates = gameObject.GetComponentsInChildren<DoorScript>();
		
		foreach (DoorScript gate in gates) {
			gate.LowerGates();
		}
	}

	/// <summary>
	/// The activated flag makes this a one-shot trigger: later entries, even after the arena is
	/// beaten, do nothing.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll) {
		if(activated)
			return;

		Debug.Log(coll.gameObject.name + " Entered Arena");
		// Matching is by object name, so only an object named exactly "Player" starts the arena.
		if (coll.gameObject.name.Equals("Player")) {
			activated = true;
			Debug.Log("Entered Arena");

			// freeze the camera
			camera_script.Disable(transform.position);
			
			// spawn evil guys			
			raiseGates();
		}
	}

	// Arena defeated
	private void arenaDefeated() {
		Debug.Log("Defeated Arena");

		// lower the gates, unfreeze the camera
		lowerGates();
		camera_script.Enable();
	}

	// a enemy died
	void enemyDied() {
		// With nothing spawned this never runs, and the gates stay closed and the camera frozen.
		numEnemiesSpawned--;

		// all enemies are gone, the arena is defeated
		if(numEnemiesSpawned == 0) {
			arenaDefeated();
		}
	}
}
