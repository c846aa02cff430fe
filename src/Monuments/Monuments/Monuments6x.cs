using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class Translations6 {
    public Array strlist = new Array(new object[] {
        "none",
        "all",
        "layer9",
        "layer8",
        "layer7",
        "layer6",
        "layer5",
        "layer4",
        "layer3",
        "layer2",
        "layer1",
        "layer0",
        "landofnosun",
        "saltybittersea",
        "riversTigresEuphrates",
        "southmesopmarches",
        "outflowrivers",
        "anatolianmountains",
        "cityBabylon",
        "citySusa",
        "cityDer",
        "cityregionAssur",
        "regionUrartu",
        "regionBitYakin",
        "regionHabban",
        "westernRegion",
        "easternRegion",
        "regionGreatWall"
    });
    public string translate;
    public string prevtranslate;
    public int pstrn;
    public object tpresscnt;
    public object allshown;
    public Vector3 screenpt;
    public float cx;
    public float cy;
    public float cx2;
    public float cy2;
    public Vector2 dim;
    public Vector2 dim2;
    public string label;
    public string label2;
    public int nl;
    public Array labels = new Array();
}
