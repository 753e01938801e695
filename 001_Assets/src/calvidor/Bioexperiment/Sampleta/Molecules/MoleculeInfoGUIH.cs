/*
 * Shows molecule images, each with a caption, while the molecule visor is selected and
 * GUIProperties.ON_SCREEN is set. Start looks up the shared info label and visor controller and
 * prepares three-slot arrays. Each frame, Update copies the shared font, refreshes the screen
 * scale before UpdateOnScreenChanged, reloads the captions when the language changes, and decides
 * visibility from the selected visor. OnGUI then draws each image in imgRect with its caption in
 * lblRect.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;

public partial class MoleculeInfoGUIH : MonoBehaviour
{
    //FIELDS =====================================
    public Texture2D[] imgMol;
    private float imgRight = 55;
    private float imgTop = 80;
    private float imgWidth = 172;
    private float imgHeight = 158;
    private float newimgRight;
    private float newimgTop;
    private float newimgWidth;
    private float newimgHeight;

    private Rect[] imgRect;

    public GUIStyle infoLabelStyle;

    private float lblRight = 30;
    private float lblTop = 2;
    private float lblWidth = 120;
    private float lblHeight = 20;
    private float newlblRight;
    private float newlblTop;
    private float newlblWidth;
    private float newlblHeight;

    private Rect[] lblRect;

    private InfoLabelGUI infoLabelGUI;

    private Camera mainCamera;

    //REASON COMMON
    private float reasonScr;

    //Texts
    private SelbevelLanguage currentLanguage;
    private bool langLoaded;
    private XmlNode infoNode;
    private String xmlTree;
    private String[] infoMol;

    //VISIBLE VISOR
    private bool showOnMoleculeVisor;

    private VisorControl visorControl;

    //START ======================================
    void Start()
    {
        infoLabelGUI = GameObject.Find("GUICommonInfo").GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
        visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
        mainCamera = Camera.mainCamera;

        //GET VALUES TOGHETER
        imgRect = new Rect[3];
        // Images are drawn at 40% of the base size: 172x158 becomes 68.8x63.2.
        imgWidth*= 0.4f;
        imgHeight*= 0.4f;
        // Must follow the image scaling: 2 + 80 + 63.2 gives 145.2, placing the label just below
        // the scaled image.
        lblTop = lblTop + imgTop + imgHeight;
        lblRect = new Rect[3];

        //Recibe cadena correspondiente al lenguaje seleccionado
        infoMol = new String[3];
        xmlTree = "selbevel_language/info_help_molecule";
    }

    //UPDATE =====================================
    void Update()
    {
        // Copied every frame so the label style follows the font chosen on the shared info label.
        infoLabelStyle.font = infoLabelGUI.currentFont;

        // Computed before UpdateOnScreenChanged so that call sees this frame's scale.
        reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        UpdateOnScreenChanged();

        CheckLanguage();

        if (visorControl.eVisorSelected == VisorController.MOLECULE){
            showOnMoleculeVisor = true;
        }else{
            showOnMoleculeVisor = false;
        }
    }

    //ON GUI ==========================================
    void  OnGUI(){

        if (!GUIProperties.ON_SCREEN|| !showOnMoleculeVisor) return;

        GUI.depth = 10;

        for (int i = 0; i < imgMol.Length; i++){
            GUI.DrawTexture(imgRect[i], imgMol[i], ScaleMode.StretchToFill);
            GUI.Label(lblRect[i], infoMol[i], infoLabelStyle);
        }

    }

    /// <summary>
    /// Loads the captions in stages. The first frame with a language available only records it. The
    /// next frame loads the text and marks it loaded. After that, any change to the global language
    /// reloads the text and records the new value.
    /// </summary>
    private void CheckLanguage(){
        if (currentLanguage == SelbevelLanguage.none) {
            currentLanguage = SelbevelLanguages.currentLang;
        } else if (currentLanguage != SelbevelLanguage.none && !langLoaded) {
            ActualiceData();
            langLoaded = true;
        }

        if (langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
            ActualiceData();
            currentLanguage = SelbevelLanguages.currentLang;
        }
    }

    /// <summary>
    /// Reads the node at xmlTree from the current language document, then the lang child of each
    /// molecule entry. XPath positions start at 1, so slot 0 reads molecule[1]/lang. A missing node
    /// makes SelectSingleNode return null and the read throws.
    /// </summary>
    private void ActualiceData(){
        infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);

        for (int i = 0; i < infoMol.Length; i++){
            infoMol[i] = infoNode.SelectSingleNode("molecule[" + (i + 1 ) + "]"+ "/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        }
    }
}
