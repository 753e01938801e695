/*
 * At start, moves the object and its children to the Invisible layer. If randomize is set, it also
 * shifts child positions in world space by a random offset inside a sphere, skipping the children
 * the current mode names.
 */
using UnityEngine;

public class SplineRandomizePositions : MonoBehaviour {

    public bool randomize;
    private int childs;
    public bool toOutside;
    float variation = 5.0f;

    void Start()
    {
        childs = transform.childCount;
        GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), gameObject);

        if (randomize)
        {
            // toOutside picks the set. Inward leaves Sphere01 and Sphere02 in place and moves
            // Sphere12 within 0.5 units. Outward leaves Sphere00 in place and moves Sphere10
            // within 3 units. Every other child moves within variation, 5 units.
            if (!toOutside)
            {
                for (int i = 0; i < childs; i++)
                {
                    if (transform.GetChild(i).name == "Sphere01" || transform.GetChild(i).name == "Sphere02")
                        continue;
                    if (transform.GetChild(i).name == "Sphere12")
                        transform.GetChild(i).transform.position = (Random.insideUnitSphere * 0.5f) + transform.GetChild(i).transform.position;
                    else
                        transform.GetChild(i).transform.position = (Random.insideUnitSphere * variation) + transform.GetChild(i).transform.position;
                }
            }
            else
            {
                for (int i = 0; i < childs; i++)
                {
                    if (transform.GetChild(i).name == "Sphere00")
                        continue;
                    if (transform.GetChild(i).name == "Sphere10")
                        transform.GetChild(i).transform.position = (Random.insideUnitSphere * 3.0f) + transform.GetChild(i).transform.position;
                    else
                        transform.GetChild(i).transform.position = (Random.insideUnitSphere * variation) + transform.GetChild(i).transform.position;
                }
            }
        }
    }
}
