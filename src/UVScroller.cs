/*
 * Scrolls a renderer's main texture offset over level time while play is set, and starts playing
 * at Start when ActorScript.identity() returns an actor with move set.
 */
using UnityEngine;

public class UVScroller : MonoBehaviour {
	public Renderer meshRenderer;
	public float uscrollSpeed = 0.1f;
	public float vscrollSpeed;
	public bool play;
	public int num = -1;
	
	void Start () {
		if (!meshRenderer) {
			meshRenderer = renderer;
		}
		if (meshRenderer.material.shader.isSupported) {
			Camera.main.depthTextureMode |= DepthTextureMode.Depth;
		}
		ActorScript a = ActorScript.identity();
		if (a && a.move) {
			play = true;
		}
	}

	void Update () {
		if (play) {
			// Repeat wraps each offset into [0,1), so 12 s at speed 0.1 gives 1.2, wrapped to 0.2.
			Vector2 offset = new Vector2(Mathf.Repeat(Time.timeSinceLevelLoad * uscrollSpeed, 1), Mathf.Repeat(Time.timeSinceLevelLoad * vscrollSpeed, 1));
			// -1 targets the renderer's material; other values pick that slot in materials, and
			// indexes past the end are skipped.
			if (num == -1) {
				meshRenderer.material.SetTextureOffset("_MainTex", offset);
			}
			else if (num <= meshRenderer.materials.Length - 1) {
				meshRenderer.materials[num].SetTextureOffset("_MainTex", offset);
			}
		}
	}
	
	public void Play() {
		play = true;
	}

	public void Stop() {
		play = false;
	}
}
