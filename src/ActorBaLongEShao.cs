/*
 * Holds one inspector-assigned Transform, _actorMask, and has no behaviour of its own.
 */
using UnityEngine;

public class ActorBaLongEShao : MonoBehaviour {
				
		public Transform _actorMask;
		
	
}
