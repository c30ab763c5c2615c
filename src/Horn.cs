/*
 * Plays the attached AudioSource while the pointer is held on this UI element and stops it on
 * release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Horn : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {
	

	public void OnPointerDown (PointerEventData data) {
        GetComponent<AudioSource>().Play();
	}
    public void OnPointerUp(PointerEventData data)
    {
        GetComponent<AudioSource>().Stop();
    }
}
