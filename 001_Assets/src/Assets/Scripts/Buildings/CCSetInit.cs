/*
 * Places the building on a named marker and then starts its production. SetPosCommandCenter(n)
 * finds the child "cc_position_n" under the "CommandCenterPositions" object; for example, n = 2
 * looks for "cc_position_2". It copies that child's position and rotation, sets onMyPosition, and
 * then enables the MakeNanobot component.
 */
using UnityEngine;

public class CCSetInit : MonoBehaviour {

    GameObject commandCenterPositions;
    
    int currentLevel;
    
    GameObject positionToCommandCenter;
    
    public bool onMyPosition;
   
    public void SetPosCommandCenter ( int somePosition ) {
        
        commandCenterPositions = GameObject.Find( "CommandCenterPositions" );
        
        positionToCommandCenter = commandCenterPositions.transform.FindChild( "cc_position_" +
            somePosition ).gameObject;
        gameObject.transform.position = positionToCommandCenter.transform.position;    
        gameObject.transform.rotation = positionToCommandCenter.transform.rotation;    
        
        onMyPosition = true;
        initOtherScripts();
        
    }
    
    void initOtherScripts() {
        MakeNanobot makeNanobot = gameObject.GetComponent( typeof( MakeNanobot ) ) as MakeNanobot;
        makeNanobot.enabled = true;
    }
}
