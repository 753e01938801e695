/*
 * Holds the global language setting in one static field, starting as es_CL.
 */
using UnityEngine;

public class LangSettings {
    public static SelbevelLanguage SELBEVEL_LANGUAGE = SelbevelLanguage.es_CL;
}
