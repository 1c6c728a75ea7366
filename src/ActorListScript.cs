/*
 * Runs a horizontal hero carousel. Each hero model sits DISTANCE apart along local x under this
 * transform, and the whole transform slides to -DISTANCE*index so the selected hero comes to the
 * origin. Models are built lazily, one at Start and one more each time ScrollNext passes the last
 * built one, so ActorList and ActorHandItemList grow in Actors order. ScrollNext and ScrollPrev
 * update index, the dot bar and the info box, then ScrollList starts a lerp that Update drives.
 * Update also plays timed idle, show-off and transform animations on the selected hero. Stop
 * freezes Update, and Show hides the carousel by moving it down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActorListScript : MonoBehaviour {
    /// <summary>
    /// Only the first hero is built at Start; ScrollNext builds the rest on demand.
    /// </summary>
    private const int DEFINE_COUNT_OF_ACTOR = 1;
    /// <summary>
    /// Serves as both the slide speed in units per second and the idle interval in seconds.
    /// </summary>
    private const float DEFAULT_ACTION_TIME = 5.0f;
    public ActorInforBox inforBox;
    public DocBarScript docBar;
    public List<GameObject> ActorObjs;
    public List<string> Actors;
    public List<GameObject> ActorList;
    public List<ActorAnimationScript> ActorHandItemList;
    /// <summary>
    /// prevIndex is where the current slide starts. index is the selected hero and also an index
    /// into ActorHandItemList, which must already hold that hero.
    /// </summary>
    public int prevIndex = 0;
    public int index = 0;
    public Vector3 startMarker;
    public Vector3 endMarker;
    public bool scrolled = false;
    private float startTime;
    private float journeyLength;
    public GuiButton btnPrev;
    public GuiButton btnNext;
    private float idleTime;
    public bool stop = false;
    public GameObject shader;

    /// <summary>
    /// At 5 units per second, a one-step slide of 2.5 takes 0.5 s, the same delay the info box gets
    /// on each scroll.
    /// </summary>
    private float DISTANCE = 2.5f;

    public ScrollState _scrollState = ScrollState.NULL;

    void Start() {
        docBar.Init(Actors.Count);
        ActorList = new List<GameObject>();
        ActorHandItemList = new List<ActorAnimationScript>();
        for (int i = 0; i < Actors.Count && i < DEFINE_COUNT_OF_ACTOR; i++) {
            BuildActor();
        }
        inforBox.SetInfor(ActorName());
        btnPrev.gameObject.SetActiveRecursively(false);
        // Prev starts hidden because index starts at 0; Next appears only when there is a second
        // hero.
        btnNext.gameObject.SetActiveRecursively(Actors.Count > 1);
        // auto play idle
        idleTime = Time.fixedTime;
        SoundControllerScript.identity().PlayBGMusic(2);

        // Started with zero delay so the carousel reaches the saved hero right after setup.
        StartCoroutine("AutoScrollToActor", 0.0f);
    }
    private IEnumerator AutoScrollToActor(float _delay) {
        yield return new WaitForSeconds(_delay);
        PlayerPref playerpref = PlayerPref.identity();
        // Scrolls forward once per position up to the saved hero, and each ScrollNext builds the
        // next model, so every hero up to it exists afterwards. An unknown name leaves flag at 0
        // and nothing scrolls. Only the last step is visibly slid, because each ScrollList
        // restarts the slide from the latest prevIndex.
        if (playerpref.actorName != string.Empty) {
            int flag = 0;
            for (int i = 0; i < Actors.Count; i++) {
                if (Actors[i] == playerpref.actorName) {
                    flag = i;
                    break;
                }
            }
            for (int i = 0; i < flag; i++) {
                ScrollNext();
            }
        }
    }

    void Update() {
        if (stop) { return; }
        if (scrolled) {
            // Fraction of the trip covered is elapsed seconds times 5 over the distance; for
            // example, 0.25 s over 2.5 units gives 0.5. Vector3.Lerp clamps at 1, so x ends up
            // exactly at endMarker.x and the slide stops.
            float distCovered = (Time.time - startTime) * DEFAULT_ACTION_TIME;
            float fracJourney = distCovered / journeyLength;
            transform.position = Vector3.Lerp(startMarker, endMarker, fracJourney);
            if (transform.position.x == endMarker.x) {
                scrolled = false;
                _scrollState = ScrollState.NULL;
                // On arrival every built hero faces front again and returns to Idle.
                foreach (var actor in ActorHandItemList) {
                    actor.StopAnimation();
                    actor.ChangeAngle(new Vector3(0, 180, 0), 0);
                    actor.PlayAnimation("Idle");
                }
            }
        }
        // Five seconds after idleTime, the selected hero gets an action. If Random.Range(0, 5)
        // returns 0 (one chance in five) and it has already shown off, it transforms; otherwise it
        // shows off. idleTime is then set 10 s past now, so the next action comes 15 s later.
        if (Time.fixedTime > idleTime + DEFAULT_ACTION_TIME) {
            if (!ActorHandItemList[index].IsShowoffing() && !ActorHandItemList[index].IsXChanging()) {
                ActorHandItemList[index].ChangeAngle(new Vector3(0, 180, 0), 0);
                int flag = Random.Range(0, 5);
                if (flag == 0 && ActorHandItemList[index].showOffed) {
                    ActorHandItemList[index].XChange();
                } else {
                    ActorHandItemList[index].ShowOff(-1);
                }
            }
            idleTime = Time.fixedTime + 10;
        } else {
            // Between actions, Idle is restarted whenever nothing is playing.
            if (!ActorHandItemList[index].IsPlaying() && !ActorHandItemList[index].IsXChanging() && !ActorHandItemList[index].IsPlaying("Idle")) {
                ActorHandItemList[index].ChangeAngle(new Vector3(0, 180, 0), 0);
                ActorHandItemList[index].PlayAnimation("Idle");
            }
        }
    }
    public bool BuildActor() {
        // id is the current count, so each call builds the hero right after the last one built.
        int id = ActorList.Count;
        string _actor = Actors[id];
        GameObject _actor_parent = new GameObject(_actor);
        _actor_parent.transform.parent = transform;
        _actor_parent.transform.name = _actor;
        _actor_parent.transform.localPosition = new Vector3(DISTANCE * id, 0, 0);
        // The first hero faces front at 180 degrees; later ones start turned to 270.
        _actor_parent.transform.localEulerAngles = new Vector3(0, (id == 0) ? 180 : 270, 0);
        // The model prefab must exist in Resources at Actor/<name>_Showoff.
        GameObject _actor_go = Instantiate(Resources.Load(string.Format("Actor/{0}_Showoff", _actor), typeof(GameObject))) as GameObject;
        _actor_go.transform.parent = _actor_parent.transform;
        _actor_go.transform.name = _actor + "_Showoff";
        _actor_go.transform.localPosition = Vector3.zero;
        _actor_go.transform.localEulerAngles = Vector3.zero;
        ActorAnimationScript _actor_script = _actor_go.GetComponent<ActorAnimationScript>();
        // actorListIndex equals this hero's position in ActorList, the value PlaySound compares
        // with index.
        _actor_script.actorListIndex = ActorList.Count;
        _actor_script.actorName = _actor;
        ActorList.Add(_actor_go);
        ActorHandItemList.Add(_actor_script);
        ActorList[index].animation.Play("Idle");

        // The sound controller is initialised with the first hero, before any audio source is
        // added.
        if (id == 0) {SoundControllerScript.identity().init();}
        SoundControllerScript.identity().AddSubAuido(_actor_go.audio);
        // The optional shader object is attached at the hero's hip and handed to its script.
        if (shader && _actor_script) {
            GameObject _shader = Instantiate(shader, Vector3.zero, Quaternion.identity) as GameObject;
            _shader.transform.parent = _actor_script.actorHip;
            _shader.transform.localPosition = Vector3.zero;
            _actor_script.shader = _shader.transform;
        }
        return true;
    }
    [ContextMenu("ExChangeActor")]
    public void ExChangeActor() {
        ActorHandItemList[index].XChange();
    }

    [ContextMenu("Prev")]
    public void ScrollPrev() {
        if (index - 1 >= 0) {
            prevIndex = index;
            index -= 1;
            docBar.SetFlag(index);
            inforBox.SetInfor(ActorName(), true, 0.5f);
            // RIGHT makes ScrollList turn heroes to 180 degrees; ScrollNext uses LEFT, which turns
            // them to 0.
            _scrollState = ScrollState.RIGHT;
            ScrollList();
        }
    }
    [ContextMenu("Next")]
    public void ScrollNext() {
        if (index + 1 < Actors.Count) {
            prevIndex = index;
            index += 1;
            docBar.SetFlag(index);
            // index can pass the built range by at most one, so a single BuildActor keeps the
            // lists in step.
            if (index > ActorList.Count - 1) {
                this.BuildActor();
            }
            inforBox.SetInfor(ActorName(), true, 0.5f);
            _scrollState = ScrollState.LEFT;
            ScrollList();
        }
    }

    private void ScrollList() {
        this.scrolled = true;
        // The markers are the negatives of hero positions, so moving the parent brings the hero at
        // index to the origin; going from 1 to 2 slides from -2.5 to -5.
        startMarker = new Vector3(-DISTANCE * prevIndex, 0, 0);
        endMarker = new Vector3(-DISTANCE * index, 0, 0);
        // Keep a note of the time the movement started.
        startTime = Time.time;
        // Calculate the journey length.
        journeyLength = Vector3.Distance(startMarker, endMarker);
        foreach (var actor in ActorHandItemList) {
            // The second argument is the enum's integer value: 1 for LEFT, 2 for RIGHT.
            actor.ChangeAngle(new Vector3(0, (_scrollState == ScrollState.LEFT) ? 0 : 180, 0), (int)_scrollState);
            actor.HideItem();
            actor.PlayAnimation("Run");
        }
        btnPrev.gameObject.SetActiveRecursively(index != 0);
        btnNext.gameObject.SetActiveRecursively(index < Actors.Count - 1);
        // auto stop idle
        idleTime = Time.fixedTime;
    }
    /// <summary>
    /// Previews a drag without changing index: negative x slides toward the next hero and positive
    /// x toward the previous one, both clamped to the list ends. Zero does nothing.
    /// </summary>
    public void UpdatePosition(float _pointX) {
        if (_pointX < 0) {
            this.scrolled = true;
            startMarker = new Vector3(-DISTANCE * prevIndex, 0, 0);
            endMarker = new Vector3(-DISTANCE * Mathf.Min(Actors.Count - 1, index + 1), 0, 0);
            // Keep a note of the time the movement started.
            startTime = Time.time;
            // Calculate the journey length.
            journeyLength = Vector3.Distance(startMarker, endMarker);
        } else if (_pointX > 0) {
            this.scrolled = true;
            startMarker = new Vector3(-DISTANCE * prevIndex, 0, 0);
            endMarker = new Vector3(-DISTANCE * Mathf.Max(0, index - 1), 0, 0);
            // Keep a note of the time the movement started.
            startTime = Time.time;
            // Calculate the journey length.
            journeyLength = Vector3.Distance(startMarker, endMarker);
        }
    }
    public string ActorName() {
        return Actors[index];
    }
    /// <summary>
    /// While stopped, Update returns at once, so no slide or idle action runs; every hero is reset
    /// to a front-facing Idle.
    /// </summary>
    public void Stop(bool _stop) {
        this.stop = _stop;
        if (this.stop) {
            foreach (var actor in ActorHandItemList) {
                actor.StopAnimation();
                actor.HideItem();
                actor.ChangeAngle(new Vector3(0, 180, 0), 0);
                actor.PlayAnimation("Idle");
            }
        }
    }
    /// <summary>
    /// Hiding moves the carousel 20 units down rather than disabling it; showing restores y and
    /// refreshes the info box and arrows.
    /// </summary>
    public void Show(bool _show) {
        if (_show) {
            inforBox.SetInfor(ActorName());
            Vector3 _localPosition = transform.localPosition;
            _localPosition.y = 0;
            transform.localPosition = _localPosition;
            btnPrev.gameObject.SetActiveRecursively(index != 0);
            btnNext.gameObject.SetActiveRecursively(index < Actors.Count - 1);
        } else {
            Vector3 _localPosition = transform.localPosition;
            _localPosition.y = - 20;
            transform.localPosition = _localPosition;
        }
    }
    [ContextMenu("BuildActorList")]
    public void BuildActorList() {
        Actors = new List<string>();
        foreach (var go in ActorObjs) {
            Actors.Add(go.name);
        }
    }
    public void PlayEffect(string _effect) {
        ActorHandItemList[index].BuildEffect(_effect);
    }
    /// <summary>
    /// True only for the selected hero while the carousel is not stopped.
    /// </summary>
    public bool PlaySound(int _actorListIndex) {
        return (index == _actorListIndex && !stop);
    }
    /* inner list */
    public enum ScrollState {
        NULL,
        LEFT,
        RIGHT
    }
}
