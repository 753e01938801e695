/*
 * Plays or stops one music track when its input event arrives. Start finds or creates the track
 * object under SoundMusic, and HandlerEvent reads control to choose the action. It then forwards
 * output through the LogicLevel and, without loop, disables itself.
 */
using UnityEngine;

public class GL_SoundTrackControl : GameLogic {
	
	private LogicLevel logicLevel;
	
	//LOGIC VARS
	public int trackNumber;
	public string control;
	
	//Track vars
	private string currentTrackName;
	private string trackName;
	private GameObject track;
	private GameObject soundMusic;
	
	// Use this for initialization
	void Start () {
		
				GameObject logicLevelGO = GameObject.Find("LogicLevelGO");
				logicLevel = logicLevelGO.GetComponent(typeof(LogicLevel)) as LogicLevel;
				
				soundMusic = GameObject.Find("SoundMusic");
		
				// For example, trackNumber 3 gives Track_3_music, which is found in the scene or
				// else loaded from Resources at Tracks/Track_3_music.
				currentTrackName = "Track_" + trackNumber + "_music";
				
				GameObject current = GameObject.Find(currentTrackName);
				if(current != null){
					track = current;
				}else{
		        	track = Instantiate(Resources.Load("Tracks/" + currentTrackName)) as GameObject;
					track.name = currentTrackName;
		        	track.transform.parent = soundMusic.transform;
				}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void HandlerEvent(string eventInput){

		if (eventInput == input){
			if(active_gl == false){
			
				// Lowercased first, so Play or STOP also match. Any other value does nothing, but
				// output is still sent.
				control = control.ToLower();
				
				
				if(trackNumber < 1 || trackNumber > 10){
					//do nothing
				}else{
					
					if(control == "play"){
						track.audio.Play();
					}else if(control == "stop"){
						track.audio.Stop();
					}
				}
				
				//block output 
				if(output != string.Empty && output != " " && output != "  ")
					logicLevel.dLOGIC_GAME.Invoke(output);
				
				if(loop == false){
					active_gl = true;
				}
			}
		}
	
	}
	
	
	
	
}
