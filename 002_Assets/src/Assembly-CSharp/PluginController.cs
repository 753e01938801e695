using UnityEngine;

// Which plug-ins are turned on: InitOptions.CheckPlugins sets it from Logic/plugins.klg, SubmitScoreBtn_Facebook reads it.
public class PluginController
{
	public static bool FACEBOOK_PLUGIN_ACTIVATED = false;
}
