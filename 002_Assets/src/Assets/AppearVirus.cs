/*
 * Spawns a wave of virus objects one at a time whenever startAppear is set. Update starts the
 * StartInvasion coroutine and clears the flag. For each virus, the coroutine clones the path
 * prefab and places the virus beyond the path's first point. It then gives the cloned path to the
 * virus's VIRMoveSmoothInit and SplineController and waits a random delay. After the last virus it
 * sets endOleada on the OleadasVirusControll found on the VirusesGO object.
 */
using UnityEngine;
using System.Collections;

public class AppearVirus : MonoBehaviour
{
    public bool startAppear;
    public GameObject virus;
    public GameObject pathWay;
    public GameObject inversePathWay;
    public int quantity = 25;
    public float maxDelay = 3.0f;
    public float minDelay = 1.0f;
    public float pathDuration = 120;
    public int virLifePoints = 50;
    public int oleadaIndex = 0;
    private GameObject virusParent;
    private GameObject wayParents;

    // Use this for initialization
    void Start()
    {
         // Both parents are looked up once by name and every clone is reparented under them; if
         // either is missing, Find returns null and the reparenting in StartInvasion fails.
         virusParent = GameObject.Find("Viruses_1");
         wayParents = GameObject.Find("WaysVirus");
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared right after the coroutine starts, so one set of startAppear gives
        // one wave; setting it again while a wave is running starts a second wave in parallel.
        if (startAppear) { 
            StartCoroutine(StartInvasion(virus, pathWay, quantity, maxDelay, minDelay, pathDuration, virLifePoints, oleadaIndex));
            startAppear = false;
        }
    }

    /// <summary>
    /// The numeric settings are copied into parameters when the coroutine starts, so changing the
    /// fields mid-wave does not change a wave that is already running.
    /// </summary>
    IEnumerator StartInvasion(GameObject virusLocal, GameObject pathWayLocal, int quantityLocal, float maxDelayLocal, float minDelayLocal, float pathDurationLocal, int virLifePointsLocal, int indexOleadaLocal)
    {   
        // The inverse path is read from the template path, not from each clone, so every virus of
        // the wave gets the same pathWayInverse.
        SplinePathInverseRelated splinePathInverseRelated = pathWayLocal.GetComponent(typeof(SplinePathInverseRelated)) as SplinePathInverseRelated;
        while (quantityLocal > 0)
        {   

            // Decrementing first makes the names count down to zero; e.g. quantity 25 gives
            // virus(clone)_24 through virus(clone)_0.
            quantityLocal--;
            GameObject clonePath = Instantiate(pathWayLocal, pathWayLocal.transform.position, pathWayLocal.transform.rotation) as GameObject;
            GameObject firstPoint = (GameObject)clonePath.transform.FindChild("Sphere00").gameObject;
            GameObject secondPoint = (GameObject)clonePath.transform.FindChild("Sphere01").gameObject;
            // The virus appears 100 units beyond Sphere00 on the side away from Sphere01, so it
            // starts off the path and has to travel to it.
            GameObject cloneVirus = Instantiate(virusLocal, firstPoint.transform.position + (firstPoint.transform.position - secondPoint.transform.position).normalized * 100, firstPoint.transform.rotation) as GameObject;

            SplineController splineController = cloneVirus.GetComponent(typeof(SplineController)) as SplineController;
            VIRMoveSmoothInit virMoveSmoothInit = cloneVirus.GetComponent(typeof(VIRMoveSmoothInit)) as VIRMoveSmoothInit;
            VIRMultiply virMultiply = cloneVirus.GetComponent(typeof(VIRMultiply)) as VIRMultiply;
            VIROleadaIndex virOleadaIndex = cloneVirus.GetComponent(typeof(VIROleadaIndex)) as VIROleadaIndex;

			// VIRMoveSmoothInit glides the virus to the first point and then enables the spline
			// components itself, so spline movement begins only after arrival.
			virMoveSmoothInit.goToFollow = firstPoint.transform.position;
			virMoveSmoothInit.firstPos = firstPoint;
			virMoveSmoothInit.enabled = true;
			
            splineController.SplineRoot = clonePath;
			splineController.Duration = pathDurationLocal;
			splineController.multiStart = true;
            virMultiply.pathWayInverse = splinePathInverseRelated.wayRelated;
            virOleadaIndex.oleadaIndex = indexOleadaLocal;
            BGProperties bgProperties = cloneVirus.GetComponent(typeof(BGProperties)) as BGProperties;
            bgProperties.lifePoints = virLifePointsLocal;
           
            clonePath.transform.parent = wayParents.transform;
            cloneVirus.transform.parent = virusParent.transform;
            cloneVirus.tag = "badGuyTag";
            cloneVirus.name = "virus(clone)_" + quantityLocal;
            GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys") ,cloneVirus);
            GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), clonePath);
            
            // With the default range this waits between 1 and 3 seconds; the last virus is also
            // followed by a wait before endOleada is set.
            float delay = UnityEngine.Random.Range(minDelayLocal, maxDelayLocal);
            yield return new WaitForSeconds(delay);
			

        }

        // endOleada marks the end of spawning, not the death of the wave's viruses.
        OleadasVirusControll oleadasVirusControll = GameObject.Find("VirusesGO").GetComponent(typeof(OleadasVirusControll)) as OleadasVirusControll;

		oleadasVirusControll.endOleada = true;

    }
}
