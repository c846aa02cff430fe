/*
 * Manages six face transforms of one shape, each with a texture, shaded and line material, and
 * cross-fades between two of those faces. Awake leaves only shape_ob active. getSide maps a unit
 * axis to a face. The mode methods swap all six materials together. setObj, setPrevObj and
 * setAlfaFraction feed the state that Update turns into visibility changes and "_f" shader values.
 */
using System;
using UnityEngine;

[Serializable]
public class sixsided : MonoBehaviour
{
    public Material mat_ob_tex;
    public Material mat_ob_shd;
    public Material mat_ob_lin;
    public Material mat_re_tex;
    public Material mat_re_shd;
    public Material mat_re_lin;
    public Material mat_ri_tex;
    public Material mat_ri_shd;
    public Material mat_ri_lin;
    public Material mat_le_tex;
    public Material mat_le_shd;
    public Material mat_le_lin;
    public Material mat_lo_tex;
    public Material mat_lo_shd;
    public Material mat_lo_lin;
    public Material mat_up_tex;
    public Material mat_up_shd;
    public Material mat_up_lin;
    public Transform shape_ob;
    public Transform shape_re;
    public Transform shape_ri;
    public Transform shape_le;
    public Transform shape_lo;
    public Transform shape_up;
    /// <summary>
    /// The incoming (obj) and outgoing (prevobj) faces of the cross-fade.
    /// </summary>
    private Transform obj;
    private Transform prevobj;
    private float frac;
    private float prevfrac;

    /// <summary>
    /// Both fractions start equal, so Update does nothing until setAlfaFraction changes frac.
    /// </summary>
    public sixsided()
    {
        this.frac = 0.5f;
        this.prevfrac = 0.5f;
    }

    public virtual void Awake()
    {
        this.shape_re.active = false;
        this.shape_ri.active = false;
        this.shape_le.active = false;
        this.shape_lo.active = false;
        this.shape_up.active = false;
    }

    public virtual void setObj(Transform lobj) => this.obj = lobj;
    public virtual void setPrevObj(Transform lobj) => this.prevobj = lobj;

    [Boo.Lang.DuckTyped]
    public virtual object getSide(Vector3 axis)
    {
        // Uses exact float equality, checked in the order z, x, y. Any vector without a component
        // of exactly 1 or -1 in those positions returns null.
        object b = null;
        if (axis.z == -1f)
            b = this.shape_ob;
        else if (axis.z == 1f)
            b = this.shape_re;
        else if (axis.x == 1f)
            b = this.shape_ri;
        else if (axis.x == -1f)
            b = this.shape_le;
        else if (axis.y == 1f)
            b = this.shape_lo;
        else if (axis.y == -1f)
            b = this.shape_up;
        return b;
    }

    public virtual void setTexMode()
    {
        this.shape_ob.renderer.material = this.mat_ob_tex;
        this.shape_re.renderer.material = this.mat_re_tex;
        this.shape_ri.renderer.material = this.mat_ri_tex;
        this.shape_le.renderer.material = this.mat_le_tex;
        this.shape_lo.renderer.material = this.mat_lo_tex;
        this.shape_up.renderer.material = this.mat_up_tex;
    }

    public virtual void setShdMode()
    {
        this.shape_ob.renderer.material = this.mat_ob_shd;
        this.shape_re.renderer.material = this.mat_re_shd;
        this.shape_ri.renderer.material = this.mat_ri_shd;
        this.shape_le.renderer.material = this.mat_le_shd;
        this.shape_lo.renderer.material = this.mat_lo_shd;
        this.shape_up.renderer.material = this.mat_up_shd;
    }

    public virtual void setLinMode()
    {
        this.shape_ob.renderer.material = this.mat_ob_lin;
        this.shape_re.renderer.material = this.mat_re_lin;
        this.shape_ri.renderer.material = this.mat_ri_lin;
        this.shape_le.renderer.material = this.mat_le_lin;
        this.shape_lo.renderer.material = this.mat_lo_lin;
        this.shape_up.renderer.material = this.mat_up_lin;
    }

    /// <summary>
    /// For example, cur 3 and tot 4 give 0.75. With tot 0 the float division yields infinity or
    /// NaN.
    /// </summary>
    public virtual void setAlfaFraction(float cur, float tot) => this.frac = cur / tot;

    public virtual void setBlendFraction(float b)
    {
        // The same "_b" value goes to whichever material each face currently holds.
        this.shape_ob.renderer.material.SetFloat("_b", b);
        this.shape_re.renderer.material.SetFloat("_b", b);
        this.shape_ri.renderer.material.SetFloat("_b", b);
        this.shape_le.renderer.material.SetFloat("_b", b);
        this.shape_lo.renderer.material.SetFloat("_b", b);
        this.shape_up.renderer.material.SetFloat("_b", b);
    }

    public virtual void Update()
    {
        // Skips work when the fraction has not moved or when both fields point at the same face.
        if (this.frac == this.prevfrac || this.prevobj == this.obj)
            return;

        // The visibility swap happens only when frac is exactly 0.5.
        if (this.frac == 0.5f)
        {
            this.prevobj.active = false;
            this.obj.active = true;
        }

        // Below 0.5 only prevobj gets a nonzero value, and above 0.5 only obj does. At 0.75, obj
        // gets 0.5 and prevobj gets 0. At 0.25, obj gets 0 and prevobj gets 0.5.
        this.obj.renderer.material.SetFloat("_f", 2f * Mathf.Max(0f, this.frac - 0.5f));
        this.prevobj.renderer.material.SetFloat("_f", -2f * Mathf.Min(this.frac - 0.5f, 0f));
        // Recording frac here makes later frames skip until it changes again.
        this.prevfrac = this.frac;
    }
}
