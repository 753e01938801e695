/*
 * Drains the health and toxin-resistance values on HealthGO's HealthProperties at a rate set by
 * how many attackers are active. One coroutine recounts the attackers once per second: objects
 * tagged badGuyTag whose familyIndex is 2 and whose BACAttackCell has latched imAttackNow. A
 * second coroutine reads that shared count once per second and subtracts from both values, so a
 * damage tick may use a count up to a second old.
 */
using UnityEngine;
using System.Collections;

public class AttackBacteriaFormula : MonoBehaviour
{
    GameObject[] bacteriasUnderAttack;
    int totalBacteriasUnderAttack = 0;

    int damage = 3;

    // Use this for initialization
    void Start()
    {
        // StartCoroutine runs each body up to its first yield immediately, so the count is already
        // set when DamageFormula first reads it.
        StartCoroutine(CheckBacterias());
        StartCoroutine(DamageFormula());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator CheckBacterias()
    {
        int totalLocal = 0;
        while (true)
        {
            totalLocal = 0;
            bacteriasUnderAttack = GameObject.FindGameObjectsWithTag("badGuyTag");
            for (int i = 0; i < bacteriasUnderAttack.Length; i++)
            {

                // Every tagged object needs BGProperties, and family-2 ones also need
                // BACAttackCell, or the member access below throws.
                BGProperties bgProperties = bacteriasUnderAttack[i].GetComponent(typeof(BGProperties)) as BGProperties;
                if (bgProperties.familyIndex == 2)
                {
                    BACAttackCell bacAttackCell = bacteriasUnderAttack[i].GetComponent(typeof(BACAttackCell)) as BACAttackCell;
                    if (bacAttackCell.imAttackNow)
                    {
                        totalLocal++;
                    }
                }


            }
            // Assigned once after the loop, so DamageFormula never reads a half-finished count.
            totalBacteriasUnderAttack = totalLocal;
            yield return new WaitForSeconds(1);

        }
    }

    IEnumerator DamageFormula()
    {
        HealthProperties healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;

        // Tested only at the top of the loop, so the last tick can take health below zero; e.g. 2
        // minus 3 gives -1 and the loop ends.
        while (healthProperties.healthCurrentPoints >= 0)
        {

            // Zero attackers cost nothing, one to three cost 3 points per second from each value,
            // and four or more cost 6.
            if (totalBacteriasUnderAttack == 1)
            {
                healthProperties.healthCurrentPoints = healthProperties.healthCurrentPoints - 1 * damage;
                healthProperties.toxinaResistenceCurrentPoints = healthProperties.toxinaResistenceCurrentPoints - 1 * damage;
            }
            else if (totalBacteriasUnderAttack == 2)
            {

                healthProperties.healthCurrentPoints = healthProperties.healthCurrentPoints - 1 * damage;
                healthProperties.toxinaResistenceCurrentPoints = healthProperties.toxinaResistenceCurrentPoints - 1 * damage;
            }
            else if (totalBacteriasUnderAttack == 3)
            {

                healthProperties.healthCurrentPoints = healthProperties.healthCurrentPoints - 1 * damage;
                healthProperties.toxinaResistenceCurrentPoints = healthProperties.toxinaResistenceCurrentPoints - 1 * damage;
            }
            else if (totalBacteriasUnderAttack >= 4)
            {

                healthProperties.healthCurrentPoints = healthProperties.healthCurrentPoints - 2 * damage;
                healthProperties.toxinaResistenceCurrentPoints = healthProperties.toxinaResistenceCurrentPoints - 2 * damage;
            }

            yield return new WaitForSeconds(1);
        }

    }


}
