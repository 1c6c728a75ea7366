/*
 * Moves a point with a CharacterController along one of three parallel paths read from a Map,
 * advancing waypoint by waypoint in FixedUpdate. As a CoinCreater it drops spaced coin objects and
 * switches to a random lane after every batch; as an Actor it takes its lane and waypoint from
 * init. init places the point ahead of a given transform and calls Play, which loads the first
 * path data. Entering a trigger named Start loads the next segment's paths. Hitting an object that
 * carries ShotJumpScripts either strips its box colliders or, with removeCollObj set, destroys it
 * with an explosion and counts down COUNT_OF_HIT until the point destroys itself.
 */
using UnityEngine;

public class ActorPointScript : MonoBehaviour {
    public enum PointType {
        CoinCreater, Actor
    }
    public PointType _type = PointType.CoinCreater;
    public bool removeCollObj = false;
    public bool start = false;
    public bool end = false;
    public bool move = false;
    public int index = 0;
    /// <summary>
    /// Three lanes; pathIndex picks one, and index is the waypoint within it.
    /// </summary>
    public PathScript[] path;
    public ActorScript actor;
    public CharacterController character;
    public ParticleSystemScript particleController;
    public bool createCoin = true;
    public bool autoChangePath = true;
    public bool gravity = true;
    public int pathIndex = 1;
    private int prevPathIndex = 1;
    private Transform targetTanslation;
    public bool isTurn = false;
    /// <summary>
    /// Replaced by each segment's endState, or reset to {0, 1, 2} when none is given.
    /// </summary>
    public int[] endOfPath = { 0, 1, 2 };
    private Transform selfTanslation;

    public GameObject startMap;
    public GameObject currentMapBox;
    public float movespeed = 3;
    public Vector3 moveDirectNorm = Vector3.zero;

    public Transform objectLayer;

    /// <summary>
    /// timer counts seconds of coin creation, countOfCoin counts coins since the last lane change,
    /// and totalCoin counts coins since Play.
    /// </summary>
    public float timer = 0;
    public int countOfCoin = 0;
    public int totalCoin = 0;
	public float lastCreate = 0;
	
	public GameObject _coinObj;
	public GameObject _lastCoin;
	public RoundObjectScript _round;
    /// <summary>
    /// Position of the last coin, used to keep coins DISTANCE_OF_COIN apart.
    /// </summary>
    public Vector3 _prevCoinPoint = Vector3.zero;

    public float COINT_HEIGHT = 5;
    public int COUNT_OF_COIN = 10;
    public float DISTANCE_OF_COIN = 2;
    public float FORWARD_OF_ACTOR = 10;
    public int MAX_OF_COIN = 1000;
    /// <summary>
    /// Number of destroyed objects left before the point removes itself; decremented in
    /// CallShotJumpScriptRemove.
    /// </summary>
    public int COUNT_OF_HIT = 1;
	
	public GameObject _bombEffectFX;

    void Start() {
        selfTanslation = transform;
    }

    void FixedUpdate() {
		// Nothing moves until Play has set both move and start, nor while the game is paused or
		// the linked actor is not moving.
		if (!move || !start) { return; }
		if(GameData.Pause){ return; }
        if (actor && !actor.move) { return; }

        Move();

        if (createCoin) {
            CreateCoin();
            // timer grows only while coins are being created; CreateCoin needs it 0.1 s past
            // lastCreate, so no coin drops in the first 0.1 s after Play.
            timer += Time.deltaTime;
        }
        if (autoChangePath) {
            Horizontal();
        }
    }
    public void CreateCoin() {
        // Two limits apply: at most one coin per 0.1 s of timer, and only after the point has
        // moved more than DISTANCE_OF_COIN from the previous coin.
        if (timer > lastCreate + 0.1f)
        {
            if (Vector3.Distance(selfTanslation.position, _prevCoinPoint) > DISTANCE_OF_COIN)
            {
                lastCreate = timer;
                if (_coinObj)
                {
                    totalCoin++;
                    countOfCoin++;
                    Vector3 _coinPosition = selfTanslation.position;
                    _coinPosition.y += COINT_HEIGHT;
                    // Each coin is wrapped in an empty parent under objectLayer, COINT_HEIGHT
                    // above the point, with the clone at the parent's origin.
                    GameObject _ObjectClone = Instantiate(_coinObj, Vector3.zero, Quaternion.identity) as GameObject;
                    GameObject _ObjectParent = new GameObject(_coinObj.name);
                    _ObjectParent.transform.parent = objectLayer;
                    _ObjectParent.transform.position = _coinPosition;
                    _ObjectParent.transform.name = _coinObj.name;
                    _ObjectClone.transform.parent = _ObjectParent.transform;
                    _ObjectClone.transform.localPosition = Vector3.zero;
                    _ObjectClone.transform.name = _coinObj.name;
                    // Staggers coin delays in tenths, so the third coin of a batch gets 0.3;
                    // taking the product mod 1 keeps values below 1.
                    _ObjectClone.GetComponent<CoinScript>().delay = countOfCoin * 0.1f % 1;
					
					_prevCoinPoint = selfTanslation.position;
					_lastCoin = _ObjectParent;
                }
            }
        }
    }
    public void init(GameObject _map, Transform _actor, int _index = 0, int _pathIndex = 0) {
        // Only Actor points take lane and waypoint from the caller; a CoinCreater finds its
        // waypoint in SetPathData.
        if (_type == PointType.Actor) {
            this.pathIndex = _pathIndex;
            this.index = _index;
        }
        if (!selfTanslation) {
            selfTanslation = transform;
		if(!selfTanslation){
            Debug.Log("NULL Tanslation!!!");
			}
        }
		if(!_actor){
            Debug.Log("NULL ACTOR!!!");
			}
        // _actor must be set. The point starts FORWARD_OF_ACTOR units along its forward axis, 10
        // units ahead by default.
        selfTanslation.position = _actor.position + (_actor.forward * FORWARD_OF_ACTOR);
        startMap = _map;
        Play();
    }
    [ContextMenu("Stop")]
    public void Stop() {
        this.character.enabled = false;
        this.move = false;
        this.start = false;
        this.particleController.Stop();
    }
    [ContextMenu("Play")]
    public void Play() {
        // Without startMap the call does nothing and the point stays stopped.
        if (startMap) {
            this.character.enabled = true;
            Map map = startMap.GetComponent<Map>();
            PathData _pathData = map.GetPathData();
            this.SetPathData(_pathData.map, true, _pathData.p0, _pathData.p1, _pathData.p2, _pathData.endState);
            this.start = true;
            this.move = true;
            // A CoinCreater restarts its counters and particles on each Play; an Actor point
            // starts its round object instead.
            if(_type == PointType.CoinCreater) {
                totalCoin = 0;
                countOfCoin = 0;
                timer = 0;
                lastCreate = 0;
                particleController.Play();
            } else if (_type == PointType.Actor && _round) {
                _round.Play();
            }
        }
    }
    public void SetPathData(GameObject _mapBox, bool _isFirst, PathScript _p0, PathScript _p1, PathScript _p2, int[] _endState = null) {
        this.currentMapBox = _mapBox;
        if (currentMapBox) {
            Map map = currentMapBox.GetComponent<Map>();
            objectLayer = map.objectLayer;
            isTurn = map.LockJump;
        }
        this.path = new PathScript[3];
        this.path[0] = _p0;
        this.path[1] = _p1;
        this.path[2] = _p2;
        // Only the first segment of a CoinCreater uses the nearest waypoint. An Actor keeps the
        // index from init, and later segments start at waypoint 0.
        if (_isFirst && _type == PointType.CoinCreater) {
            index = DistPoint();
        } else if (_isFirst && _type == PointType.Actor) {
            index = index;
        } else {
            index = 0;
        }
        if (_endState != null) {
            this.endOfPath = _endState;
        } else {
            this.endOfPath = new int[] { 0, 1, 2 };
        }
    }
    /// <summary>
    /// Linear nearest search on the current lane. Using &lt;= makes the later of equally near
    /// waypoints win, waypoints more than 1000 away are never chosen, and the result is 0 when all
    /// are that far. Past the 1001st waypoint, Stop is called on every step.
    /// </summary>
    public int DistPoint() {
        int _index = 0;
        float _dist = 1000;
        for (int i = 0; i < this.path[this.pathIndex].Count(); i++) {
            Vector3 compairPoint = this.path[this.pathIndex].getWay(i);
            float _DST = Vector3.Distance(selfTanslation.position, compairPoint);
            if (_DST <= _dist) {
                _dist = _DST;
                _index = i;
            }
            if (i > 1000) {
                this.Stop();
            }
        }
        return _index;
    }
    public void Horizontal() {
        // After COUNT_OF_COIN coins the counter resets and a lane from 0 to 2 is drawn, which may
        // be the same lane.
        if (countOfCoin >= COUNT_OF_COIN) {
            countOfCoin = 0;
            pathIndex = Random.Range(0, 3);
        }
    }

    void Move() {
        if (this.character && this.path[pathIndex]) {
            Vector3 endWay = this.path[pathIndex].getWay(index);
            // Arrival uses horizontal distance only, so height changes along the path do not delay
            // the switch to the next waypoint.
            float _distanceToTarget = Vector3.Distance(new Vector3(endWay.x, 0, endWay.z), new Vector3(transform.position.x, 0, transform.position.z));
            if (_distanceToTarget <= 1f) {
                // The last waypoint is held, and the point keeps steering toward it until a Start
                // trigger loads new paths.
                if (index + 1 < this.path[pathIndex].Count()) {
                    index++;
                }
                endWay = this.path[pathIndex].getWay(index);
                this.gravity = this.path[pathIndex].isInGround(index);
            }
            Vector3 _offset = endWay - this.transform.position;
            this.moveDirectNorm = _offset.normalized;
            this.targetTanslation = this.path[pathIndex].getTransation(index);
            // Step is the direction scaled by GameData.GameSpeed, the frame step and movespeed;
            // speed 1 with movespeed 3 gives 3 units per second.
            this.character.Move(this.moveDirectNorm * GameData.GameSpeed * Time.deltaTime * movespeed);
            selfTanslation.LookAt(targetTanslation.position);
        }
    }
    /// <summary>
    /// Shifts the lane by vale unless a CollidBody lies within 3.5 units along transform.right
    /// times vale, so vale -1 casts to the left. The lane before the shift is kept in
    /// prevPathIndex.
    /// </summary>
    bool AddPathIndex(int vale) {
        RaycastHit _hit = new RaycastHit();
        if (Physics.Raycast(transform.position, transform.right * vale, out _hit, 3.5f)) {
            if (_hit.transform.tag == "CollidBody") {
                return false;
            }
        }
        this.prevPathIndex = pathIndex;
        pathIndex += vale;
        return true;
    }
    void OnTriggerEnter(Collider hit) {
        string _name = hit.transform.name;
        string _tag = hit.transform.tag;
        if (_name == "Start") {
            // The Start trigger's map box is its grandparent; its path data replaces the current
            // lanes, starting at waypoint 0.
            currentMapBox = hit.transform.parent.parent.gameObject;
            Map map = currentMapBox.GetComponent<Map>();
            PathData _pathData = map.GetPathData();
            this.SetPathData(_pathData.map, false, _pathData.p0, _pathData.p1, _pathData.p2, _pathData.endState);
        }
        if (_name == "End") {
        }
        if (_tag == "Coin") {
        } else if (_tag == "Item_Box") {
        } else if (_tag == "CollidHead") {
            if (removeCollObj) { 
                RemoveAllCollisonEffect(hit.gameObject, true);
            } else {
                RemoveAllCollisonEffect(hit.gameObject);
            }
        }
    }
    void OnControllerColliderHit(ControllerColliderHit hit) {
        // Body, head and object hits are handled the same way as a CollidHead trigger.
        if (hit.gameObject.tag == "CollidBody" || hit.gameObject.tag == "CollidHead" || hit.gameObject.tag == "CollidObject") {
            if (removeCollObj) {
                RemoveAllCollisonEffect(hit.gameObject, true);
            } else {
                RemoveAllCollisonEffect(hit.gameObject);
            }
        } else if (hit.gameObject.tag == "Plane") {
        }
    }
    Vector3 GetVectorWithOutY(Vector3 vector) {
        return new Vector3(vector.x, 0, vector.z);
    }
    Vector3 GetRotateWithX(Vector3 vector) {
        return new Vector3(vector.x, 0, 0);
    }
    public bool IsStarted() {
        return this.move && this.start;
    }
    void DeleteCollObject(GameObject _hit) {
        RemoveAllCollisonEffect(_hit, true);
    }
    [ContextMenu("Test_RemoveAllCollisonEffect")]
    public void Test_RemoveAllCollisonEffect() {
        RemoveAllCollisonEffect(transform.gameObject);
    }
    /// <summary>
    /// _i limits the parent walk in hasUpward to 100 levels and is reset for each removal.
    /// </summary>
    public void RemoveAllCollisonEffect(GameObject _hit, bool _delete = false) {
        _i = 0;
        // Checks the hit object itself first, then its ancestors, until one carries
        // ShotJumpScripts.
        if (!CallShotJumpScriptRemove(_hit.transform, _delete)) {
            hasUpward(_hit.transform, _delete);
        }
    }
    private void hasUpward(Transform _transform, bool _delete = false) {
        _i++;
        if (_i > 100) {
            return;
        }
        if (_transform.parent) {
            if (CallShotJumpScriptRemove(_transform, _delete)) {
                return;
            } else {
                hasUpward(_transform.parent, _delete);
            }
        }
    }
    private bool CallShotJumpScriptRemove(Transform _transform, bool _delete = false) {
        ShotJumpScripts _script = _transform.GetComponent<ShotJumpScripts>();
        if (_script) {
            if (_delete) {
				BuildBombEffectFX(this.transform.position);
                // In delete mode the parent of the scripted object is destroyed, so the script
                // must sit one level below the object to remove. With COUNT_OF_HIT at its default
                // of 1, the first such hit also stops and destroys this point.
                Destroy(_transform.parent.gameObject);
                if(--COUNT_OF_HIT == 0) {
                    start = false;
                    Destroy(transform.gameObject);
                }
            } else {
                // Otherwise the obstacle only loses its box colliders and stays in place.
                _script.RemoveAllBoxCollider();
            }
            return true;
        }
        return false;
    }
	private void BuildBombEffectFX(Vector3 _position) {
		if(_bombEffectFX) {
            GameObject _ObjectClone = Instantiate(_bombEffectFX, Vector3.zero, Quaternion.identity) as GameObject;
            _ObjectClone.transform.position = _position;
            _ObjectClone.transform.name = "TestBomb";
		}
	}
    /// <summary>
    /// Recursion depth counter shared by RemoveAllCollisonEffect and hasUpward.
    /// </summary>
    int _i = 0;
}
