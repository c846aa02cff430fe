using System;
using UnityEngine;

// The explanations of the tablet's areas for valvatra: valvatra counts t and finds the area under the mouse, this
// keeps them in a Translations6 and draws the explanation.
[Serializable]
public class bmtranslations : MonoBehaviour
{
    private Translations6 translations = new Translations6();

    public virtual void Start()
    {
        translations.tpresscnt = 0;
        translations.allshown = false;
        translations.setLabels();
    }

    public virtual void incrCnt()
    {
        translations.tpresscnt = translations.tpresscnt + 1;
    }

    public virtual void resetCnt()
    {
        translations.tpresscnt = 0;
    }

    /// <summary>
    /// getList returns the Translations6's own strlist, not a copy, so a caller's changes to it are
    /// seen by translations too.
    /// </summary>
    public virtual UnityScript.Lang.Array getList()
    {
        return translations.strlist;
    }

    // x is the area's centre and y its top on the screen.
    public virtual void setAttr(float x, float y, string name)
    {
        translations.screenpt.x = x;
        translations.screenpt.y = y;
        translations.translate = name;
    }

    /// <summary>
    /// describe runs on every call, with the current GUI skin's label font; only draw depends on
    /// textshown.
    /// </summary>
    public virtual void describeArea(bool mousemotion, bool textshown)
    {
        translations.describe(mousemotion, GUI.skin.label.font);
        if (textshown)
        {
            translations.draw();
        }
    }
}
