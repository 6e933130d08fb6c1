/*
 * Aims this object at the current target, moving on to the next target when the current one is
 * deactivated, and hides itself once it passes the last one.
 */
using UnityEngine;

public class PointerBehavior : MonoBehaviour {
    public GameObject[] targets;
    private int currentTargetIndex;

	void Update () {
        if(!targets[currentTargetIndex].activeSelf){
            currentTargetIndex ++;
        }
        if(currentTargetIndex < targets.Length){
            transform.LookAt(targets[currentTargetIndex].transform.position);
        }else{
            gameObject.SetActive(false);
        }
	}
}
