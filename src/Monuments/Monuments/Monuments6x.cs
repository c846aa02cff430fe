/*
 * Holds the hover-explanation state for a map view. describe turns the held-key count, mouse
 * motion and the area key in translate into a label and a screen layout, and draw paints from
 * those cached fields. setLabels fills the ten layer lines that describe stacks into label2
 * whenever a layer key is chosen. describe recomputes only when translate differs from
 * prevtranslate, so draw keeps showing the layout from the last change.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class Translations6 {
    /// <summary>
    /// Keys translate can hold; layer9 down to layer0 map to labels indices 9 down to 0, the rest
    /// to fixed texts.
    /// </summary>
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
    /// <summary>
    /// Zero means the key is up, which forces "none" and clears allshown.
    /// </summary>
    public int tpresscnt;
    /// <summary>
    /// Set once the mouse moves while the key is held, so the "all" hint no longer overrides the
    /// current area key.
    /// </summary>
    public bool allshown;
    /// <summary>
    /// A screen point with y counted up from the bottom, which describe flips into GUI coordinates.
    /// </summary>
    public Vector3 screenpt;
    public float cx;
    public float cy;
    public float cx2;
    public float cy2;
    public Vector2 dim;
    public Vector2 dim2;
    public string label;
    public string label2;
    /// <summary>
    /// Layer index 0 to 9 being described, or -1 for any other key.
    /// </summary>
    public int nl;
    public Array labels = new Array();

    public void setLabels()
    {
        // Index 9 ends up on the top line of the stack and 0 on the bottom, because describe
        // concatenates from 9 down.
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
        // With label2 empty and nl at -1, draw shows no layer stack until describe picks a layer.
        this.label2 = System.String.Empty;
        this.nl = -1;
    }

    // What is explained: the hint while t is held still, none once it is up; when that changed, its label and
    // layout. Returns whether it changed.
    public bool describe(bool mousemotion, Font font)
    {
        if (this.tpresscnt > 0 && mousemotion == false && this.allshown == false)
            this.translate = "all";
        else if (this.tpresscnt == 0)
        {
            this.translate = "none";
            this.allshown = false;
        }
        else if (mousemotion == true)
            this.allshown = true;

        // prevtranslate starts null, so the first call always lays out.
        if (this.prevtranslate == this.translate)
            return false;

        int nl;
        // A key not matched below keeps "xxx" and nl -1.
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
            label = (string)this.labels[9];
            nl = 9;
        }
        else if (switch1 == "layer8")
        {
            label = (string)this.labels[8];
            nl = 8;
        }
        else if (switch1 == "layer7")
        {
            label = (string)this.labels[7];
            nl = 7;
        }
        else if (switch1 == "layer6")
        {
            label = (string)this.labels[6];
            nl = 6;
        }
        else if (switch1 == "layer5")
        {
            label = (string)this.labels[5];
            nl = 5;
        }
        else if (switch1 == "layer4")
        {
            label = (string)this.labels[4];
            nl = 4;
        }
        else if (switch1 == "layer3")
        {
            label = (string)this.labels[3];
            nl = 3;
        }
        else if (switch1 == "layer2")
        {
            label = (string)this.labels[2];
            nl = 2;
        }
        else if (switch1 == "layer1")
        {
            label = (string)this.labels[1];
            nl = 1;
        }
        else if (switch1 == "layer0")
        {
            label = (string)this.labels[0];
            nl = 0;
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
        // This sets the font and alignment on the shared GUI.skin, which changes every later label
        // drawn with that skin.
        UnityEngine.GUI.skin.font = font;
        this.dim = UnityEngine.GUI.skin.label.CalcSize(new UnityEngine.GUIContent(this.label));
        UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.MiddleLeft;
        this.dim.x = this.dim.x + 10;
        // Centres the box on the point: a 100-pixel text gives dim.x 110, so cx is screenpt.x -
        // 55.
        this.cx = (float)(this.screenpt.x - this.dim.x / 2);
        // Flips y to GUI space and lifts the box above the point: with Screen.height 600,
        // screenpt.y 200 and dim.y 30, cy is 600 - 200 - 30 - 20 = 350, leaving the box bottom 20
        // pixels above the point.
        this.cy = (float)(UnityEngine.Screen.height - this.screenpt.y - this.dim.y - 20);
        // Cleared on every change, so a non-layer key makes draw fall back to the single box.
        this.label2 = System.String.Empty;
        if (nl != -1)
        {
            for (int j = 9; j >= 0; j = j - 1)
            {
                // Ten lines joined by nine newlines, which lets draw treat each line as a tenth of
                // dim2.y.
                this.label2 = System.String.Concat(this.label2, this.labels[j]);
                if (j != 0)
                    this.label2 = System.String.Concat(this.label2, "\n");
            }

            UnityEngine.MonoBehaviour.print((object)this.label2);
            this.dim2 = UnityEngine.GUI.skin.label.CalcSize(new UnityEngine.GUIContent(this.label2));
            if (this.label2 == System.String.Empty) this.dim2.y = 0;
            float h = this.dim2.y;
            float tdimx = this.dim2.x;
            UnityEngine.MonoBehaviour.print((object)(" totdimx = " + tdimx + " / " + h));
            // Screen.width / 2 is integer division, so the stack is centred to within a pixel.
            this.cx2 = (float)(UnityEngine.Screen.width / 2 - tdimx / 2);
            // The stack's bottom sits 75 pixels above the bottom of the screen.
            this.cy2 = (float)(UnityEngine.Screen.height - 75 - h);
        }
        // Stored only after a full layout, so the next call with the same key returns false at
        // once.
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
