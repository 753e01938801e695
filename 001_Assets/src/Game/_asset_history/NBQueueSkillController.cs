/*
 * Acts as a shared one-second lock between skills: a skill clears canExecSkill when it fires, and
 * the polling coroutine sets it back true after executionTimeSkill seconds.
 */
using UnityEngine;
using System.Collections;

public class NBQueueSkillController : MonoBehaviour
{
    public bool canExecSkill = true;
	private float executionTimeSkill = 1.0f;
	
    void Start()
    {
        StartCoroutine(CheckCanExecSkill());
    }

    IEnumerator CheckCanExecSkill()
    {
        while (true)
        {
            if (canExecSkill == false)
            {
			yield return new WaitForSeconds(executionTimeSkill);
			canExecSkill=true;
            }
            yield return 0;
        }
    }

}
