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

    public void setLabels()
    {
        this.labels[9] = "... ruined cities ...";
        this.labels[8] = "... whom Marduk watches ...";
        this.labels[7] = "... the ruined gods who ... in the midst of the sea";
        this.labels[6] = "... serpent, great dragon, between Anzu, scorpion-man";
        this.labels[5] = "... mountain-goat, gazelle, zebu, leopard, bison";
        this.labels[4] = "... lion, wolf, stag and hyena";
        this.labels[3] = "... ape, ibex, ostrich, cat, chameleon";
        this.labels[2] = "... the animal which Marduk created upon the rolling sea";
        this.labels[1] = "... Ut-Napishtim, Sargon and Nur-Dagan king of";
        this.labels[0] = "... their interior on-one knows.";
        this.label2 = System.String.Empty;
        this.nl = -1;
    }

    // What is explained: the hint while t is held still, none once it is up; when that changed, its label and
    // layout. Returns whether it changed.
    public bool describe(bool mousemotion, Font font)
    {
        if (System.Convert.ToInt32(this.tpresscnt) > 0 && mousemotion == false && System.Object.Equals(this.allshown, false))
            this.translate = "all";
        else if (System.Convert.ToInt32(this.tpresscnt) == 0)
        {
            this.translate = "none";
            this.allshown = false;
        }
        else if (mousemotion == true)
            this.allshown = true;

        if (this.prevtranslate == this.translate)
            return false;

        int nl;
        var label = "xxx";
        nl = -1;
        var switch1 = this.translate;
        if (switch1 == "all")
        {
            label = "Move over the highlighted areas\n to get the corresponding explanation";
        }
        else if (switch1 == "none")
        {
            label = "none";
        }
        else if (switch1 == "layer9")
        {
            object o = this.labels[9];
            if (!(o is string)) o = System.Convert.ChangeType(o, typeof(string));
            label = (string)o;
            nl = (int)9;
        }
        else if (switch1 == "layer8")
        {
            object o2 = this.labels[8];
            if (!(o2 is string)) o2 = System.Convert.ChangeType(o2, typeof(string));
            label = (string)o2;
            nl = (int)8;
        }
        else if (switch1 == "layer7")
        {
            object o3 = this.labels[7];
            if (!(o3 is string)) o3 = System.Convert.ChangeType(o3, typeof(string));
            label = (string)o3;
            nl = (int)7;
        }
        else if (switch1 == "layer6")
        {
            object o4 = this.labels[6];
            if (!(o4 is string)) o4 = System.Convert.ChangeType(o4, typeof(string));
            label = (string)o4;
            nl = (int)6;
        }
        else if (switch1 == "layer5")
        {
            object o5 = this.labels[5];
            if (!(o5 is string)) o5 = System.Convert.ChangeType(o5, typeof(string));
            label = (string)o5;
            nl = (int)5;
        }
        else if (switch1 == "layer4")
        {
            object o6 = this.labels[4];
            if (!(o6 is string)) o6 = System.Convert.ChangeType(o6, typeof(string));
            label = (string)o6;
            nl = (int)4;
        }
        else if (switch1 == "layer3")
        {
            object o7 = this.labels[3];
            if (!(o7 is string)) o7 = System.Convert.ChangeType(o7, typeof(string));
            label = (string)o7;
            nl = (int)3;
        }
        else if (switch1 == "layer2")
        {
            object o8 = this.labels[2];
            if (!(o8 is string)) o8 = System.Convert.ChangeType(o8, typeof(string));
            label = (string)o8;
            nl = (int)2;
        }
        else if (switch1 == "layer1")
        {
            object o9 = this.labels[1];
            if (!(o9 is string)) o9 = System.Convert.ChangeType(o9, typeof(string));
            label = (string)o9;
            nl = (int)1;
        }
        else if (switch1 == "layer0")
        {
            object o10 = this.labels[0];
            if (!(o10 is string)) o10 = System.Convert.ChangeType(o10, typeof(string));
            label = (string)o10;
            nl = (int)0;
        }
        else if (switch1 == "landofnosun")
        {
            label = "\"The land of no sun\" \n   (The North)";
        }
        else if (switch1 == "saltybittersea")
        {
            label = "The salty-bitter Sea";
        }
        else if (switch1 == "riversTigresEuphrates")
        {
            label = "The River(s) Tigris\n (and Euphrates)";
        }
        else if (switch1 == "southmesopmarches")
        {
            label = "The South-Mesopotamian\n    Marches";
        }
        else if (switch1 == "outflowrivers")
        {
            label = "The outflow of the rivers(s)";
        }
        else if (switch1 == "anatolianmountains")
        {
            label = "The Anatolian mountains";
        }
        else if (switch1 == "cityBabylon")
        {
            label = "The city of Babylon";
        }
        else if (switch1 == "citySusa")
        {
            label = "The city of Susa";
        }
        else if (switch1 == "cityDer")
        {
            label = "The city of Der";
        }
        else if (switch1 == "cityregionAssur")
        {
            label = "The city and region\n  of Assur";
        }
        else if (switch1 == "regionUrartu")
        {
            label = "The region of Urartu";
        }
        else if (switch1 == "regionBitYakin")
        {
            label = "The region of the Bit-Yakin";
        }
        else if (switch1 == "regionHabban")
        {
            label = "The region of the Habban";
        }
        else if (switch1 == "westernRegion")
        {
            label = "      The Western region\n Home of Gods, Demons,\nHeroes, Animals, Monsters";
        }
        else if (switch1 == "easternRegion")
        {
            label = "      The Eastern region\n Home of Gods, Demons,\nHeroes, Animals, Monsters";
        }
        else if (switch1 == "regionGreatWall")
        {
            label = "The region of the Great Wall";
        }

        this.label = label;
        this.nl = nl;
        UnityEngine.GUI.skin.font = font;
        this.dim = UnityEngine.GUI.skin.label.CalcSize(new UnityEngine.GUIContent(this.label));
        UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.MiddleLeft;
        this.dim.x = this.dim.x + 10;
        this.cx = (float)(this.screenpt.x - this.dim.x / 2);
        this.cy = (float)(UnityEngine.Screen.height - this.screenpt.y - this.dim.y - 20);
        this.label2 = System.String.Empty;
        if (nl != -1)
        {
            int j = 9;
            for (; j >= 0; j = j - 1)
            {
                Translations6 l13 = this;
                object res13 = System.String.Concat(this.label2, this.labels[j]);
                if (!(res13 is string)) res13 = System.Convert.ChangeType(res13, typeof(string));
                l13.label2 = (string)res13;
                if (j != 0)
                    this.label2 = System.String.Concat(this.label2, "\n");
            }

            UnityEngine.MonoBehaviour.print((object)this.label2);
            this.dim2 = UnityEngine.GUI.skin.label.CalcSize(new UnityEngine.GUIContent(this.label2));
            if (this.label2 == System.String.Empty) this.dim2.y = 0;
            float h = this.dim2.y;
            float tdimx = this.dim2.x;
            UnityEngine.MonoBehaviour.print((object)(" totdimx = " + tdimx + " / " + h));
            this.cx2 = (float)(UnityEngine.Screen.width / 2 - tdimx / 2);
            this.cy2 = (float)(UnityEngine.Screen.height - 75 - h);
        }
        this.prevtranslate = this.translate;
        return true;
    }

    // The area's label in a box above it; for a layer the ten stacked layer lines with the pointed one left open.
    public void draw()
    {
        int nl;
        if (this.label2 != System.String.Empty)
        {
            nl = this.nl;
            UnityEngine.GUI.Box(new UnityEngine.Rect(this.cx2, this.cy2 + this.dim2.y * (9 - nl) / 10, this.dim2.x, this.dim2.y / 10), "");
            UnityEngine.GUI.Label(new UnityEngine.Rect(this.cx2, this.cy2, this.dim2.x, this.dim2.y), this.label2);
            if (nl != 9)
                UnityEngine.GUI.Box(new UnityEngine.Rect(this.cx2, this.cy2, this.dim2.x, this.dim2.y * (9 - nl) / 10), "");
            if (nl != 0)
                UnityEngine.GUI.Box(new UnityEngine.Rect(this.cx2, this.cy2 + this.dim2.y * (10 - nl) / 10, this.dim2.x, this.dim2.y * nl / 10), "");
        }
        else if (this.label != "none")
            UnityEngine.GUI.Box(new UnityEngine.Rect(this.cx, this.cy, this.dim.x, this.dim.y), this.label);
    }
}
