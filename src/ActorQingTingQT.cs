/*
 * Forwards trigger contacts with objects tagged Coin or MusicNote to ActorScript.identity(); other
 * triggers and all collisions are ignored.
 */
using UnityEngine;

public class ActorQingTingQT : MonoBehaviour {

    public Transform _actorMask;
    public BoxCollider _collider;

    void OnTriggerEnter(Collider hit) {
        if (hit.transform.tag == "Coin" || hit.transform.tag == "MusicNote") {
            ActorScript.identity().CallTriggerEnter(hit.gameObject);
        }
    }
    void OnCollisionEnter(Collision hit) {
    }
}
