using UnityEngine;

public class HealthProperties : MonoBehaviour {

	/// <summary>
	/// Puntos actuales de vida/Máxima vida y Porcentaje de vida
	/// </summary>
    public int healthMax = 1000;
    public int healthCurrentPoints = 1000;
	public float healthPercent;
	
	/// <summary>
	/// Puntos actuales de la capacidad integridad del reticulo
	/// </summary>
	public int reticuleIntegrityMax = 1000;
    public int reticuleIntegrityCurrentPoints = 1000;
	public float reticuleIntegrityPercent;

	/// <summary>
	/// Puntos actuales de la capacidad resistencia a toxinas
	/// </summary>
	public int toxinaResistenceMax = 1000;
    public int toxinaResistenceCurrentPoints = 1000;
	public float toxinaResistencePercent;

	/// <summary>
	/// Puntos actuales de la capacidad integridad del ADN
	/// </summary>
	public int adnIntegrityMax = 1000;
    public int adnIntegrityCurrentPoints = 1000;
	public float adnIntegrityPercent;

	/// <summary>
	/// Puntos de ATP actuales
	/// </summary>
	public int aTPMax = 3000, oneATPCost = 10;
	public int aTPCurrentPoints;
	public float aTPPercent;
	
	/// <summary>
	/// Activa las capacidades especiales (reticulo, toxinas y ADN) en lugar de la vida normal
	/// </summary>
	public bool specialHealth;
	
	/// <summary>
	/// Activador de sonido
	/// </summary>
	private bool playAlarmSound;
	
	private void Start () {}
	
	private void Update () {
		// Integer division truncates before the float store, so 149 of 1000 gives 14, not 14.9. A
		// max of 0 throws. The percent is computed before the clamp, so a value outside 0..max
		// shows in this frame's percent (1200 of 1000 gives 120).
		healthPercent 					= healthCurrentPoints * 100 / healthMax;
		
        if (healthCurrentPoints > healthMax)        healthCurrentPoints = healthMax;
        else if (healthCurrentPoints < 0)           healthCurrentPoints = 0;
		
		aTPPercent 						= aTPCurrentPoints * 100 / aTPMax;
		
		if (aTPCurrentPoints > aTPMax)        		aTPCurrentPoints = aTPMax;
        else if (aTPCurrentPoints < 0)              aTPCurrentPoints = 0;
		
        reticuleIntegrityPercent 		= reticuleIntegrityCurrentPoints * 100 / reticuleIntegrityMax;
        
		if (reticuleIntegrityCurrentPoints > reticuleIntegrityMax)        	reticuleIntegrityCurrentPoints = reticuleIntegrityMax;
        else if (reticuleIntegrityCurrentPoints < 0)           				reticuleIntegrityCurrentPoints = 0;
		
		
		toxinaResistencePercent 		= toxinaResistenceCurrentPoints * 100 / toxinaResistenceMax;
        
		if (toxinaResistenceCurrentPoints > toxinaResistenceMax)        	toxinaResistenceCurrentPoints = toxinaResistenceMax;
        else if (toxinaResistenceCurrentPoints < 0)           				toxinaResistenceCurrentPoints = 0;
		
		
		adnIntegrityPercent 			= adnIntegrityCurrentPoints * 100 / adnIntegrityMax;
        
		if (adnIntegrityCurrentPoints > adnIntegrityMax)        			adnIntegrityCurrentPoints = adnIntegrityMax;
        else if (adnIntegrityCurrentPoints < 0)           					adnIntegrityCurrentPoints = 0;
		
		
		// sonido de alarma para vida del nanobot
		if (healthPercent <= 10 && !playAlarmSound && !specialHealth){
			// The alarm plays at most once per component because playAlarmSound is never cleared.
			// Its threshold is 10 percent, below the 15 percent CellAlarm uses.
			SoundsFXUtil.fx_healthAlarm.audio.Play();
			playAlarmSound = true;
		}
		else if(reticuleIntegrityPercent <= 10 || toxinaResistencePercent <= 10 || adnIntegrityPercent <= 10){
			if (specialHealth && !playAlarmSound){
				SoundsFXUtil.fx_healthAlarm.audio.Play();
				playAlarmSound = true;
			}
		}
	}
}
