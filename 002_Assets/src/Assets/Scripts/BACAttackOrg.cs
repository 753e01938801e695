/*
 * Damages nearby objects from the Cell object's SetOrgLifePropertie list. Once that list has
 * entries, it is copied to an array a single time and a once-per-second loop starts. Each listed
 * object within 50 units of this one gets its DamageOrganelleEffect.receiveDamage set and loses
 * one OrganelleLife.lifePoint per tick.
 */
using UnityEngine;
using System.Collections;

public class BACAttackOrg : MonoBehaviour {

    SetOrgLifePropertie setOrgLifePropertie;
    bool startInflictDamage = false;
    GameObject[] organelleToAttack;
    bool listDone = false;

    float inflictRadius = 50f;
    

    // Use this for initialization
    void Start()
    {
        setOrgLifePropertie = GameObject.Find("Cell").GetComponent(typeof(SetOrgLifePropertie)) as SetOrgLifePropertie;
    }

    // Update is called once per frame
    void Update()
    {
        if(setOrgLifePropertie.gameObjectsRelateds.Count > 0 && !listDone)
        {
            // The array is taken only once, so objects added to the list later are never attacked.
            organelleToAttack = setOrgLifePropertie.gameObjectsRelateds.ToArray(typeof(GameObject)) as GameObject[];
            listDone = true;
            
        }

        if(!listDone)
        {
            return;
        }
        else
        {
            if(!startInflictDamage)
            {
                StartCoroutine(InflictDamage());
                // The flag keeps later frames from starting a second damage loop.
                startInflictDamage = true;
            }
        }

        
    }

    IEnumerator InflictDamage()
    {

        while (true)
        {
            for (int i = 0; i < organelleToAttack.Length; i++)
            {
                // The test is strict, so a target exactly 50 units away is skipped.
                if(Vector3.Distance(transform.position, organelleToAttack[i].transform.position) < inflictRadius)
                {
                    OrganelleLife organelleLife = organelleToAttack[i].GetComponent(typeof(OrganelleLife)) as OrganelleLife;
                    DamageOrganelleEffect damageOrganelleEffect = organelleToAttack[i].GetComponent(typeof(DamageOrganelleEffect)) as DamageOrganelleEffect;

                    damageOrganelleEffect.receiveDamage = true;
                    // A target keeps losing a point each second while it stays in range; nothing
                    // here stops at zero.
                    organelleLife.lifePoint -= 1;
                }
                
            }
            yield return new WaitForSeconds(1);
        }
        


    }

    
}
