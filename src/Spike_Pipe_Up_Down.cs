/*
 * Replays this object's Animation, then waits delayTime seconds, in a loop that never ends, from
 * one coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class Spike_Pipe_Up_Down : MonoBehaviour {

    public float delayTime;

    void Start()
    {
        StartCoroutine(AnimateSpikesCo());
    }

    private IEnumerator AnimateSpikesCo()
    {
        while (true)
        {
            GetComponent<Animation>().Play();
            yield return new WaitForSeconds(delayTime);
        }
    }
}
