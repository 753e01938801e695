/*
 * Writes the graphics, CPU, memory and OS details reported by SystemInfo to LogHardware.txt once
 * at startup. It then stores the shader level and a "checked" flag in static MasterGame fields for
 * other code to read, and disables itself.
 */
using UnityEngine;
using System.IO;

public class CheckHardware : MonoBehaviour {

	private StreamWriter hardwareCheck;
	
	// Use this for initialization
	void Start () {

		// --------- Logging the info ---------
		hardwareCheck = File.CreateText("LogHardware.txt");
		hardwareCheck.WriteLine(" - GraphicsDeviceName     : " + SystemInfo.graphicsDeviceName);
		hardwareCheck.WriteLine(" - GraphicsDeviceVendor   : " + SystemInfo.graphicsDeviceVendor);
		hardwareCheck.WriteLine(" - GraphicsDeviceVersion  : " + SystemInfo.graphicsDeviceVersion);
		hardwareCheck.WriteLine(" - GraphicsMemorySize     : " + SystemInfo.graphicsMemorySize );
		hardwareCheck.WriteLine(" - GraphicsShaderLevel    : " + SystemInfo.graphicsShaderLevel );
		hardwareCheck.WriteLine(" - OperatingSystem        : " + SystemInfo.operatingSystem);
		hardwareCheck.WriteLine(" - ProcessorCount         : " + SystemInfo.processorCount );
		hardwareCheck.WriteLine(" - ProcessorType          : " + SystemInfo.processorType );
		hardwareCheck.WriteLine(" - SupportsImageEffects   : " + SystemInfo.supportsImageEffects );
		hardwareCheck.WriteLine(" - SupportsRenderTextures : " + SystemInfo.supportsRenderTextures );
		hardwareCheck.WriteLine(" - SupportsShadows        : " + SystemInfo.supportsShadows );
		hardwareCheck.WriteLine(" - SystemMemorySize       : " + SystemInfo.systemMemorySize );
		hardwareCheck.WriteLine(" - SupportsVertexPrograms : " + SystemInfo.supportsVertexPrograms );

		// Closing flushes the buffered lines to disk and releases the file; nothing else keeps a
		// handle to it.
		hardwareCheck.Close();

		// Set only after the log is written, so any code that waits on isHardwareChecked also sees
		// shaderLevel filled in.
		MasterGame.shaderLevel = SystemInfo.graphicsShaderLevel;
		MasterGame.isHardwareChecked = true;

		enabled = false;

	}
}
