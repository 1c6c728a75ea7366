/*
 * Empty Unity component; its Start method runs once but performs no work.
 */
using UnityEngine;

public class TestLoadingScript : MonoBehaviour {

	void Start ()
	{
	
	}
}
