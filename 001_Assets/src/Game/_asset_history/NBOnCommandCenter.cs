/*
 * Disables itself once its object comes within distanceToCommandCenter (25 units by default) of
 * the object named CommandCenter, which is looked up once in Start.
 */
using UnityEngine;
public class NBOnCommandCenter : MonoBehaviour
{
    CCSetInit ccSetInit;
    float currentDistance;
    public float distanceToCommandCenter = 25f;

    // Use this for initialization
    void Start()
    {
		ccSetInit = GameObject.Find ("CommandCenter").GetComponent (typeof(CCSetInit)) as CCSetInit;
    }

    // Update is called once per frame
    void Update()
    {
        currentDistance = Vector3.Distance(gameObject.transform.position, ccSetInit.transform.position);
		if(currentDistance <= distanceToCommandCenter) 
		{
			this.enabled = false;
		}
    }
}
