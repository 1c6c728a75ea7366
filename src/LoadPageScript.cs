/*
 * Runs a loading screen. Start registers the instance as a static singleton and starts loadLevel,
 * which waits for unused assets to unload, forces a garbage collection, spawns the player's chosen
 * actor running in place, and after delay seconds loads NextPage additively. The screen stays
 * until Delete destroys self and clears the singleton.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadPageScript : MonoBehaviour {
	public float delay;
	public GameObject self;
    public string NextPage = string.Empty;
	
    public GameObject modelPoint;
    private GameObject actor;
	
	public static LoadPageScript loadPage;

	public int SelfPageFlag = 4;
	
	// Use this for initialization
	void Start () {
        GameConfig.print("Load... "+Time.fixedTime);
		loadPage = this;
		GameData.CurrentPageFlag = SelfPageFlag;
        StartCoroutine(loadLevel());
	}
	
	public static LoadPageScript identity()
	{
		// Unity's bool test also treats a destroyed instance as missing, so identity returns null
		// then.
		if(loadPage){
			return loadPage;
		}
		return null;
	}

    IEnumerator loadLevel()
    {
        AsyncOperation unloadOperation = Resources.UnloadUnusedAssets();

        while (!unloadOperation.isDone)
            yield return unloadOperation;

        GameConfig.print("Finish clear unusedAssset's... " + Time.fixedTime);
        System.GC.Collect();
        // This second unload is started but not waited for.
        Resources.UnloadUnusedAssets();
        BuildActor();
        Invoke("Show", delay);
    }
	
	public void Show()
	{
        Application.LoadLevelAdditive(NextPage);
	}
	
	public void Delete()
	{
		Destroy(self);
		loadPage = null;
	}
    private void BuildActor()
    {
        if (actor != null)
            Destroy(actor);
        String _modelName = PlayerPref.identity().actorName;

        // Loads the prefab at the Resources path Actor/ followed by the player's actorName.
        actor = Instantiate(Resources.Load("Actor/" + _modelName, typeof(GameObject))) as GameObject;
        actor.transform.parent = modelPoint.transform;
        actor.transform.localPosition = Vector3.zero;
        actor.name = "LoadingActor";

        // When the model has a Run clip, it loops while the next scene loads.
        if (actor.animation["Run"])
        {
            actor.animation["Run"].wrapMode = WrapMode.Loop;
            actor.animation.Play("Run");
        }
    }
}
