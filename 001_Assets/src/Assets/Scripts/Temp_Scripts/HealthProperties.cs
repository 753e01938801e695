/*
 * Keeps five point pools (health, ATP, reticule integrity, toxina resistence, ADN integrity)
 * clamped to 0..max every frame and publishes each one as a whole-number percentage. It also plays
 * the health alarm when a pool falls to 10% or below. Ordinary objects trigger the alarm on health
 * alone, while specialHealth objects trigger it on the other three integrity pools.
 */
using UnityEngine;

public class HealthProperties : MonoBehaviour
{
    /// <summary>
    /// The percent fields are outputs that Update recomputes every frame, so any value written to
    /// them from elsewhere is replaced on the next frame.
    /// </summary>
    public float healthPercent;
    public float aTPPercent;

    public int healthMax = 1000;
    public int healthCurrentPoints = 1000;
    public int aTPMax = 3000;
    public int aTPCurrentPoints;
    public int oneATPCost = 10;
    public float reticuleIntegrityPercent;
    public int reticuleIntegrityMax = 1000;
    public int reticuleIntegrityCurrentPoints = 1000;
    public float toxinaResistencePercent;
    public int toxinaResistenceMax = 1000;
    public int toxinaResistenceCurrentPoints = 1000;
    public float adnIntegrityPercent;
    public int adnIntegrityMax = 1000;
    public int adnIntegrityCurrentPoints = 1000;
    /// <summary>
    /// Latches true once the alarm plays, and nothing in this class resets it, so the alarm sounds
    /// at most once per component.
    /// </summary>
    private bool playAlarmSound;

    public bool specialHealth;

    // Use this for initialization
    void Start ()
    {

	}

    // Update is called once per frame
    void Update ()
    {
        // Integer division happens before the float cast, so the result is truncated: 995*100/1000
        // gives 99, not 99.5. The percentage uses the value before clamping, so a frame where
        // points exceed the max can report above 100. A max of 0 throws DivideByZeroException.
        healthPercent = (float)(healthCurrentPoints * 100 / healthMax);
        if (healthCurrentPoints > healthMax)
        {
            healthCurrentPoints = healthMax;
        }
        else if (healthCurrentPoints < 0)
        {
            healthCurrentPoints = 0;
        }

        aTPPercent = (float)(aTPCurrentPoints * 100 / aTPMax);
        if (aTPCurrentPoints > aTPMax)
        {
            aTPCurrentPoints = aTPMax;
        }
        else if (aTPCurrentPoints < 0)
        {
            aTPCurrentPoints = 0;
        }

        reticuleIntegrityPercent = (float)(reticuleIntegrityCurrentPoints * 100 / reticuleIntegrityMax);
        if (reticuleIntegrityCurrentPoints > reticuleIntegrityMax)
        {
            reticuleIntegrityCurrentPoints = reticuleIntegrityMax;
        }
        else if (reticuleIntegrityCurrentPoints < 0)
        {
            reticuleIntegrityCurrentPoints = 0;
        }

        toxinaResistencePercent = (float)(toxinaResistenceCurrentPoints * 100 / toxinaResistenceMax);
        if (toxinaResistenceCurrentPoints > toxinaResistenceMax)
        {
            toxinaResistenceCurrentPoints = toxinaResistenceMax;
        }
        else if (toxinaResistenceCurrentPoints < 0)
        {
            toxinaResistenceCurrentPoints = 0;
        }

        adnIntegrityPercent = (float)(adnIntegrityCurrentPoints * 100 / adnIntegrityMax);
        if (adnIntegrityCurrentPoints > adnIntegrityMax)
        {
            adnIntegrityCurrentPoints = adnIntegrityMax;
        }
        else if (adnIntegrityCurrentPoints < 0)
        {
            adnIntegrityCurrentPoints = 0;
        }

        #region ALARM ACTIVATION
        // Ordinary objects raise the alarm on low health alone, and the return ends the frame once
        // it plays. If health is low but the alarm has already played, control falls through to
        // the else-if check.
        if (healthPercent <= 10 && playAlarmSound == false && specialHealth == false)
        {
            SoundsFXUtil.fx_healthAlarm.audio.Play();
            playAlarmSound = true;
            return;
        }
        else if (reticuleIntegrityPercent <= 10 || toxinaResistencePercent <= 10 || adnIntegrityPercent <= 10)
        {
            // The three integrity pools raise the alarm only on specialHealth objects; ordinary
            // objects reach this branch but do nothing.
            if (specialHealth == true && playAlarmSound == false)
            {
                SoundsFXUtil.fx_healthAlarm.audio.Play();
                playAlarmSound = true;
            }
        }
        #endregion
    }
}
