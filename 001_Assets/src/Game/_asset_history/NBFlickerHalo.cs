/*
 * Makes a Halo component flicker at random: a coroutine started in Start waits, then toggles the
 * halo in a few quick bursts, looping while this component stays enabled.
 */
using UnityEngine;
using System.Collections;

public class NBFlickerHalo : MonoBehaviour
{
    private Behaviour halo;
 
    void Start()
    {
        halo = gameObject.GetComponent("Halo") as Behaviour;
		StartCoroutine(FlickerAnimation());

    }

    void Update()
    {

    }

    IEnumerator FlickerAnimation()
    {
        while (this.enabled)
        {
            float flickeringDelayEnd = 0;
            int cant_flickering = 1;
            // The integer overload of Random.Range excludes its maximum, so this wait is always 1
            // second.
            flickeringDelayEnd = Random.Range(1, 2);
            yield return new WaitForSeconds(flickeringDelayEnd);
            // Gives 0 to 3 bursts; with 0, the halo keeps its current state until the next round.
            cant_flickering = Random.Range(0, 4);
            for (int i = 0; i < cant_flickering; i++)
            {
                float flickeringDelayStart = 0;
                // Each burst goes on, off, on, each step lasting 0.01 to 0.05 seconds, so the halo
                // ends lit.
                halo.enabled = true;
                flickeringDelayStart = Random.Range(0.01f, 0.05f);
                yield return new WaitForSeconds(flickeringDelayStart);
                halo.enabled = false;
                flickeringDelayStart = Random.Range(0.01f, 0.05f);
                yield return new WaitForSeconds(flickeringDelayStart);
                halo.enabled = true;
                flickeringDelayStart = Random.Range(0.01f, 0.05f);
                yield return new WaitForSeconds(flickeringDelayStart);
            }
            yield return 0;
        }
    }
}
