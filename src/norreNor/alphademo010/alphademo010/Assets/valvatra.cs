/*
 * Runs an orbiting inspection camera around a target object, with an on-screen icon bar for render
 * mode, lighting, a scripted demo and, optionally, a six-sided view cube. Mouse, keys, buttons and
 * the playdemo coroutine change only target values (destination, dddest, xdest, ydest,
 * xrot/yrot/zrot). Update eases the live values toward those targets each frame and places the
 * camera and its light from them. OnGUI draws the controls on every GUI event and writes the
 * slider values, which Update compares with the previous frame to decide when to call updateLight.
 * Awake must run first so that sixobj and bmtrans are set before Update or OnGUI call into them.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Camera-Control/Valvatra")]
[Serializable]
public class valvatra : MonoBehaviour
{
    /// <summary>
    /// When true, Start hides layer 12 instead of 11, OnGUI raises the bottom-left icons by 120 px
    /// and adds the view cube arrows, the turn button is dropped, and line-mode blending is also
    /// sent to sixobj.
    /// </summary>
    public bool usesixside = false;
    /// <summary>
    /// When true, OnGUI leaves out the turn button, the scan button and the three render-mode
    /// buttons.
    /// </summary>
    public bool damiaan = false;
    public Font font1;
    public Font font2;
    public Transform target1;
    public Transform targetbbox;
    public Transform objtransform;
    public Transform hitareas;
    public GameObject obverse;
    public GameObject reverse;
    public GameObject side;
    public Camera camera1;
    public Light cameralight;
    public Transform viewcube;
    public RenderTexture viewcubeRT;
    public Terrain terrain1;
    /// <summary>
    /// Lowest camera height allowed; Update raises it further to one unit above the sampled terrain
    /// while the terrain is visible.
    /// </summary>
    public float minh;
    public Texture2D help;
    public Texture2D scan;
    public Texture2D info;
    public GUISkin customSkin;
    public Texture2D icon_scan;
    public Texture2D icon_ques;
    public Texture2D icon_move;
    public Texture2D icon_tex;
    public Texture2D icon_shd;
    public Texture2D icon_lin;
    public Texture2D icon_flash;
    public Texture2D icon_ambient;
    public Texture2D icon_sun;
    public Texture2D icon_candle;
    public Texture2D icon_reset;
    public Texture2D icon_home;
    public Texture2D icon_info;
    public Texture2D icon_turn;
    public Texture2D icon_play;
    public Texture2D arrow_up;
    public Texture2D arrow_left;
    public Texture2D arrow_right;
    public Texture2D arrow_down;
    public Texture2D arrow_rotl;
    public Texture2D arrow_rotr;
    public Texture2D sbar_intensity;
    public Texture2D sbar_strength;
    public Material mat_obv_tex;
    public Material mat_obv_shd;
    public Material mat_obv_lin;
    public Material mat_rev_tex;
    public Material mat_rev_shd;
    public Material mat_rev_lin;
    public Material mat_sid_tex;
    public Material mat_sid_shd;
    public Material mat_sid_lin;
    public GameObject popup;
    /// <summary>
    /// far is the starting orbit distance and close is the distance goHome zooms to.
    /// </summary>
    public float far = 150.0f;
    public float close = 50.0f;
    /// <summary>
    /// Bounds applied to dddest after rounding in every Update.
    /// </summary>
    public int mind = 20;
    public int maxd = 200;
    /// <summary>
    /// Zoom change per frame from the wheel or the q/e keys; it also scales the distance easing
    /// step once the orbit centre has arrived.
    /// </summary>
    public int zoomstep = 2;
    /// <summary>
    /// Multiplied by the current distance dd, so panning moves faster when the camera is farther
    /// out.
    /// </summary>
    public float pan = 1.0f;
    /// <summary>
    /// Fixed per-frame step of the orbit centre while the demo plays, in place of the
    /// distance-based step.
    /// </summary>
    public float TSpeed = 0.1f;
    /// <summary>
    /// Mouse sensitivities: scaled by 0.02 when orbiting the camera and by 0.05 when dragging the
    /// light.
    /// </summary>
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float DSpeed = 0.1f;
    /// <summary>
    /// Degree limits applied only to mouse drags: x (yaw) to xMin/xMax and y (pitch) to yMin/yMax.
    /// Demo targets such as xdest = 150 are set directly and are not clamped.
    /// </summary>
    public int xMinLimit = -90;
    public int xMaxLimit = 90;
    public int yMinLimit = -20;
    public int yMaxLimit = 80;
    public int centerz = -4;
    /// <summary>
    /// Current yaw (x, used as Euler y) and pitch (y, used as Euler x) of the camera orbit.
    /// </summary>
    private float x;
    private float y;
    /// <summary>
    /// Angles that updateRot eases x and y toward.
    /// </summary>
    private float xdest;
    private float ydest;
    /// <summary>
    /// Starting angles taken from the transform in Start; goHome restores them.
    /// </summary>
    private float xdestinit;
    private float ydestinit;
    /// <summary>
    /// Light angles relative to the camera, combined into rotationl and applied on top of the
    /// camera rotation.
    /// </summary>
    private float xl = 20.0f;
    private float yl = 20.0f;
    /// <summary>
    /// Point the camera orbits; Update moves it toward destination.
    /// </summary>
    private Vector3 orbitctr;
    private Vector3 destination;
    /// <summary>
    /// xrot/yrot/zrot hold the queued object turn in degrees per axis; dxrot/dyrot/dzrot count up
    /// or down to them in 3-degree steps.
    /// </summary>
    private float xrot;
    private float yrot;
    private float zrot;
    private float dxrot;
    private float dyrot;
    private float dzrot;
    /// <summary>
    /// True while a turn is animating; setCubeRotation ignores input until Update finishes the
    /// turn.
    /// </summary>
    private bool rotateobject;
    /// <summary>
    /// Flipped after each completed turn; area descriptions and hit-area tests run only while it is
    /// true.
    /// </summary>
    private bool front;
    /// <summary>
    /// dd is the live orbit distance and dddest the distance it eases toward.
    /// </summary>
    private float dd;
    private float dddest;
    private Transform target;
    private Quaternion rotation;
    private Quaternion rotationl;
    private string objside;
    /// <summary>
    /// Set by the reset button so that the next light-drag frame is consumed instead of moving the
    /// light.
    /// </summary>
    private bool lightreset;
    /// <summary>
    /// Starts at 0; toggleTerrain switches it between 0 and 1, and Update samples terrain height
    /// only when it is 1.
    /// </summary>
    private int terrainvisible;
    /// <summary>
    /// Recomputed in every OnGUI from hover state, so an overlay image shows only while its icon is
    /// hovered.
    /// </summary>
    private bool showhelp;
    private bool showscan;
    private bool showinfo;
    private float ix;
    private float iy;
    private object helprect;
    private object scanrect;
    private object texrect;
    private object shdrect;
    private object linrect;
    private object flashrect;
    private object ambientrect;
    private object sunrect;
    private object candlerect;
    private object resetrect;
    private object inforect;
    private object homerect;
    private object turnrect;
    private object playrect;
    private object vcuberect;
    /// <summary>
    /// One of "color", "shade" or "line"; updateLight uses a different formula for "line".
    /// </summary>
    private string rendermode = "color";
    /// <summary>
    /// Screen area around both light sliders; Update ignores left-button drags inside it so that
    /// moving a slider does not also orbit the camera.
    /// </summary>
    private Rect sbarrect;
    private object intsbarrect;
    private float intsliderval;
    private float previntsliderval;
    private object strsbarrect;
    private float strsliderval;
    private float prevstrsliderval;
    /// <summary>
    /// Light sliders: intensity sets the larger of ambient and directional light, strength sets
    /// their ratio (see updateLight).
    /// </summary>
    private float intSbarValue = 0.6f;
    private float strSbarValue = 0.6f;
    /// <summary>
    /// Values from the previous Update, compared with the current ones to detect slider changes.
    /// </summary>
    private float previntSbarValue;
    private float prevstrSbarValue;
    private bool toggle_tex;
    private bool toggle_shd;
    private bool toggle_lin;
    private object bbox;
    public static Event current;
    /// <summary>
    /// When false, goHome keeps the current angles and updateRot does nothing.
    /// </summary>
    private bool homeOnRot = true;
    /// <summary>
    /// The object's three turning axes as seen from the camera; axes[2] is the direction whose face
    /// sixobj.getSide selects as facing the viewer.
    /// </summary>
    private UnityScript.Lang.Array axes = new UnityScript.Lang.Array();
    /// <summary>
    /// Axes after the pending turn; Update copies them into axes when the turn completes.
    /// </summary>
    private UnityScript.Lang.Array newaxes = new UnityScript.Lang.Array();
    /// <summary>
    /// True in any frame with mouse movement; passed to bmtrans.describeArea.
    /// </summary>
    private bool mousemotion;
    private bool textshown;
    private bool playmode;
    private UnityScript.Lang.Array masks = new UnityScript.Lang.Array(26);
    public Texture2D testmask;
    private sixsided sixobj;
    private bmtranslations bmtrans;

    /// <summary>
    /// Fetches the sibling components; every later call into sixobj or bmtrans depends on this.
    /// </summary>
    public virtual void Awake()
    {
        sixobj = ((sixsided)(GetComponent(typeof(sixsided))));
        bmtrans = ((bmtranslations)(GetComponent(typeof(bmtranslations))));
    }

    /// <summary>
    /// Sets the starting camera, light, culling and turn state from the Inspector values.
    /// </summary>
    public virtual void Start()
    {
        mousemotion = false;
        // The object's initial orientation becomes both the current angles and the home angles.
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        xdest = x;
        ydest = y;
        xdestinit = x;
        ydestinit = y;
        target = target1;
        orbitctr = target.position;
        // orbitctr starts at the target's pivot while destination is its bounds centre, so the
        // first frames glide from one to the other.
        destination = targetbbox.renderer.bounds.center;
        rotation = Quaternion.Euler(y, x, 0);
        rotationl = Quaternion.Euler(yl, xl, 0);
        dddest = far;
        dd = dddest;
        // Clears bits 9 and 10 of the culling mask so those layers are not drawn, then clears bit
        // 12 or bit 11 depending on usesixside.
        camera1.cullingMask = (camera1.cullingMask & ~(1 << 9));
        camera1.cullingMask = (camera1.cullingMask & ~(1 << 10));
        if (usesixside)
        {
            camera1.cullingMask = (camera1.cullingMask & ~(1 << 12));
        }
        else
        {
            camera1.cullingMask = (camera1.cullingMask & ~(1 << 11));
        }
        camera1.backgroundColor = new Color(0, 0, 0);
        // These fixed light values hold until updateLight first runs on a slider change or a mode
        // button.
        RenderSettings.ambientLight = new Color(0.1f, 0.1f, 0.1f);
        cameralight.intensity = 0.6f;
        cameralight.transform.rotation = transform.rotation * rotationl;
        lightreset = false;
        objside = "obverse";
        rotateobject = false;
        xrot = 0;
        yrot = 0;
        zrot = 0;
        dxrot = 0;
        dyrot = 0;
        dzrot = 0;
        front = true;
        // Starting frame: the x and z axes are negated and y is unchanged; setCubeRotation
        // permutes these entries.
        axes[0] = new Vector3(-1, 0, 0);
        axes[1] = new Vector3(0, 1, 0);
        axes[2] = new Vector3(0, 0, -1);
    }

    /// <summary>
    /// StopCoroutine by name stops coroutines started with the same string, which matches
    /// StartCoroutine("playdemo") in OnGUI.
    /// </summary>
    public virtual void stopdemo()
    {
        playmode = false;
        StopCoroutine("playdemo");
    }

    /// <summary>
    /// GetKeyDown is true only in the frame the key went down, so a press is caught only in a frame
    /// where this is called; Update calls it every frame while playmode is set.
    /// </summary>
    public virtual void escape()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            stopdemo();
        }
    }

    /// <summary>
    /// Scripted tour: each step sets new targets and waits while Update eases toward them. The
    /// waits add up to 16 seconds before stopdemo clears playmode.
    /// </summary>
    public virtual System.Collections.IEnumerator playdemo()
    {
        destination = targetbbox.renderer.bounds.center;
        goHome();
        escape();
        yield return new WaitForSeconds(3);
        dddest = 30;
        escape();
        yield return new WaitForSeconds(3);
        dddest = 45;
        xdest = 150;
        ydest = 10;
        escape();
        yield return new WaitForSeconds(2);
        xdest = 220;
        ydest = 30;
        escape();
        yield return new WaitForSeconds(2);
        // Looks at a point 5 units above the bounds centre from distance 10; pitch -40 puts the
        // camera below that point looking up, still subject to the height floor in Update.
        destination = targetbbox.renderer.bounds.center + new Vector3(0, 5, 0);
        dddest = 10;
        xdest = 180;
        ydest = -40;
        escape();
        yield return new WaitForSeconds(3);
        goHome();
        escape();
        yield return new WaitForSeconds(3);
        stopdemo();
        yield return null;
    }

    /// <summary>
    /// Layer 8 is toggled in the culling mask with the bit in tl, and the background colour changes
    /// with it. Values of terrainvisible other than 0 or 1 are left as they are.
    /// </summary>
    public virtual void toggleTerrain()
    {
        if (Input.GetKeyDown("t") == true)
        {
            int tl = 1 << 8;
            if (terrainvisible == 1)
            {
                terrainvisible = 0;
                print("toggle terrain off");
                camera1.cullingMask = (camera1.cullingMask & ~tl);
                camera1.backgroundColor = new Color(0.08627451f, 0.04705882f, 0.01960784f);
            }
            else
            {
                if (terrainvisible == 0)
                {
                    terrainvisible = 1;
                    print("toggle terrain on");
                    camera1.cullingMask = (camera1.cullingMask | tl);
                    camera1.backgroundColor = new Color(0.3529412f, 0.1960784f, 0.07843137f);
                }
            }
        }
    }

    /// <summary>
    /// Draws only when GUI.tooltip, the tooltip text of the control under the mouse, equals tip.
    /// The box is the label size plus 10×5 px, placed 5 px outside the side named by dir and
    /// centred on the rect; any other dir draws nothing. Example: rect (10,500,64,64), dir "up",
    /// label 50×30 gives a 60×35 box at x = 42 − 30 = 12, y = 500 − 5 − 35 = 460.
    /// </summary>
    public virtual void tooltip(string tip, string label, Rect rect, string dir)
    {
        int tl = 5;
        if (GUI.tooltip == tip)
        {
            GUI.skin.font = font1;
            Vector2 ts = GUI.skin.label.CalcSize(new GUIContent(label));
            ts.x = ts.x + 10;
            ts.y = ts.y + 5;
            float x = rect.x + rect.width / 2;
            float y = rect.y + rect.height / 2;
            if (dir == "right")
            {
                GUI.Box(new Rect(rect.xMax + tl, y - ts.y / 2, ts.x, ts.y), label);
            }
            if (dir == "left")
            {
                GUI.Box(new Rect(rect.xMin - tl - ts.x, y - ts.y / 2, ts.x, ts.y), label);
            }
            if (dir == "up")
            {
                GUI.Box(new Rect(x - ts.x / 2, rect.yMin - tl - ts.y, ts.x, ts.y), label);
            }
            if (dir == "down")
            {
                GUI.Box(new Rect(x - ts.x / 2, rect.yMax + tl, ts.x, ts.y), label);
            }
        }
    }

    /// <summary>
    /// Centres img on screen. corr is subtracted from the height, so -50 adds 50 px. An image
    /// narrower than half the screen is scaled to half the screen width, keeping its proportions.
    /// Example: screen 1280, image 400×300, corr -50: h = 350, then h = 350·1280/800 = 560 and w =
    /// 640 (integer arithmetic).
    /// </summary>
    public virtual void imagetip(bool show, Texture2D img, int corr)
    {
        if (show == true)
        {
            int w = img.width;
            int h = img.height - corr;
            if (w < Screen.width / 2)
            {
                h = h * Screen.width / (2 * w);
                w = Screen.width / 2;
            }
            GUI.DrawTexture(new Rect(Screen.width / 2 - w / 2, Screen.height / 2 - h / 2, w, h), img);
        }
    }

    /// <summary>
    /// Outside line mode, ambient a and directional d are chosen so that d/(a+d) = s and the larger
    /// of the two equals i. Example: s = 0.75, i = 0.6 gives d = 0.6, a = 0.2; s = 0.25 gives a =
    /// 0.6, d = 0.2; s = 0.5 gives both 0.6. In line mode, ambient is i, the light is fixed at 0.1,
    /// and s is passed as 2s to the line materials' "_b" and to sixobj.
    /// </summary>
    public virtual void updateLight()
    {
        print("update light");
        float s = strSbarValue;
        float i = intSbarValue;
        float a;
        float d;
        if (rendermode != "line")
        {
            if (s > 0.5f)
            {
                d = i;
                a = (1 - s) * d / s;
            }
            else
            {
                a = i;
                d = s * a / (1 - s);
            }
            print("I = " + i + "  S = " + s + "  A = " + a + "  D = " + d);
            RenderSettings.ambientLight = new Color(a, a, a);
            cameralight.intensity = d;
        }
        else
        {
            a = i;
            d = 0.1f;
            RenderSettings.ambientLight = new Color(a, a, a);
            cameralight.intensity = d;
            mat_obv_lin.SetFloat("_b", 2 * s);
            mat_rev_lin.SetFloat("_b", 2 * s);
            if (usesixside)
            {
                sixobj.setBlendFraction(2 * s);
            }
            print("I = " + i + "  S = " + s + "  A = " + a + "  D = " + d);
        }
    }

    /// <summary>
    /// Queues a turn and works out the axes after it. The side facing along axes[2] is stored as
    /// the previous object and the side facing along newaxes[2] as the new one. Example: the up
    /// arrow (-90 on x) from the starting axes gives newaxes[1] = (0,0,-1) and newaxes[2] =
    /// (0,-1,0). Calls made during a turn are ignored.
    /// </summary>
    public virtual void setCubeRotation(int lxrot, int lyrot, int lzrot)
    {
        if (!rotateobject)
        {
            xrot = xrot + lxrot;
            yrot = yrot + lyrot;
            zrot = zrot + lzrot;
            sixobj.setPrevObj((Transform)sixobj.getSide(((Vector3)(axes[2]))));
            newaxes[0] = axes[0];
            newaxes[1] = axes[1];
            newaxes[2] = axes[2];
            object xx;
            // Each sign case swaps two axes and negates one, giving the 90-degree rotation of the
            // frame about the remaining axis; axes not involved keep the copies made above.
            if ((float)xrot > 0)
            {
                xx = axes[1];
                newaxes[1] = -(Vector3)axes[2];
                newaxes[2] = xx;
            }
            if ((float)xrot < 0)
            {
                xx = axes[1];
                newaxes[1] = axes[2];
                newaxes[2] = -(Vector3)xx;
            }
            if ((float)yrot < 0)
            {
                xx = axes[0];
                newaxes[0] = -(Vector3)axes[2];
                newaxes[2] = xx;
            }
            if ((float)yrot > 0)
            {
                xx = axes[0];
                newaxes[0] = axes[2];
                newaxes[2] = -(Vector3)xx;
            }
            if ((float)zrot > 0)
            {
                xx = axes[0];
                newaxes[0] = -(Vector3)axes[1];
                newaxes[1] = xx;
            }
            if ((float)zrot < 0)
            {
                xx = axes[0];
                newaxes[0] = axes[1];
                newaxes[1] = -(Vector3)xx;
            }
            print("old axes = " + axes);
            print("new axes = " + newaxes);
            sixobj.setObj((Transform)sixobj.getSide(((Vector3)(newaxes[2]))));
        }
    }

    /// <summary>
    /// OnGUI runs for several GUI events per frame, and GUI.Button returns true only on the click
    /// event. All rects are rebuilt on every call, so the layout follows the current Screen size.
    /// Groups: home/turn (plus view cube) at bottom left, scan/help/info/play running leftward from
    /// bottom right, render modes at top left, lighting at top right.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = customSkin;
        GUI.skin.label.font = font1;
        ix = 10;
        // The bottom row sits 75 px above the screen bottom; with the view cube it moves up 120 px
        // to leave room for the cube below it.
        iy = Screen.height - 75;
        int isize = 64;
        if (usesixside)
        {
            iy -= 120;
        }
        homerect = new Rect(ix, iy, isize, isize);
        if (GUI.Button(((Rect)homerect), new GUIContent(icon_home, "home")))
        {
            goHome();
        }
        tooltip("home", "home\nposition", ((Rect)homerect), "up");
        ix += 70;
        turnrect = new Rect(ix, iy, isize, isize);
        // Short-circuit evaluation means the turn button is not drawn at all when damiaan or
        // usesixside is set.
        if ((!damiaan) && (!usesixside) && GUI.Button(((Rect)turnrect), new GUIContent(icon_turn, "turn")))
        {
            // Queues a half turn about axes[0]; Update steps it 3 degrees per frame, so it takes
            // 60 frames.
            xrot = 180;
        }
        tooltip("turn", "turn\nmodel", ((Rect)turnrect), "up");
        if (usesixside)
        {
            int tl = 40;
            int cubesz = 100;
            int cubeszh = 48;
            int cubeszw = 28;
            int rotsz = 36;
            int d = 4;
            Rect cuberect;
            // The arrows sit 4 px outside the four edges of a 100 px cube drawn 40 px below iy.
            // Example: ix = 80 puts the left arrow at x = 80 − 28 − 4 = 48.
            cuberect = new Rect(ix - cubeszw - d, iy + tl + cubesz / 2 - cubeszh / 2, cubeszw, cubeszh);
            if (GUI.Button(cuberect, new GUIContent(arrow_left, "vleft")))
            {
                setCubeRotation(0, -90, 0);
            }
            cuberect = new Rect(ix + cubesz + d, iy + tl + cubesz / 2 - cubeszh / 2, cubeszw, cubeszh);
            if (GUI.Button(cuberect, new GUIContent(arrow_right, "vright")))
            {
                setCubeRotation(0, 90, 0);
            }
            cuberect = new Rect(ix + cubesz / 2 - cubeszh / 2, iy + tl - cubeszw - d, cubeszh, cubeszw);
            if (GUI.Button(cuberect, new GUIContent(arrow_up, "vup")))
            {
                setCubeRotation(-90, 0, 0);
            }
            cuberect = new Rect(ix + cubesz / 2 - cubeszh / 2, iy + tl + cubesz + d, cubeszh, cubeszw);
            if (GUI.Button(cuberect, new GUIContent(arrow_down, "vdown")))
            {
                setCubeRotation(90, 0, 0);
            }
            // The two roll arrows are 36 px squares centred near the cube's right-hand top and
            // bottom corners.
            cuberect = new Rect(ix + cubesz - rotsz / 2 + d / 2, iy + tl - rotsz / 2 - d / 2, rotsz, rotsz);
            if (GUI.Button(cuberect, new GUIContent(arrow_rotl, "vrotl")))
            {
                setCubeRotation(0, 0, -90);
            }
            cuberect = new Rect(ix + cubesz - rotsz / 2 + d / 2, iy + tl + cubesz - rotsz / 2 + d / 2, rotsz, rotsz);
            if (GUI.Button(cuberect, new GUIContent(arrow_rotr, "vrotr")))
            {
                setCubeRotation(0, 0, 90);
            }
            vcuberect = new Rect(ix, iy + tl, cubesz, cubesz);
            // Shows the view cube render texture; a click on it has no effect.
            if (GUI.Button(((Rect)vcuberect), new GUIContent(viewcubeRT, "vcube")))
            {
            }
            tooltip("vcube", "view\ncube", ((Rect)vcuberect), "up");
        }
        ix = Screen.width - 75;
        iy = Screen.height - 75;
        if (!damiaan)
        {
            scanrect = new Rect(ix, iy, isize, isize);
            // The click result is ignored; the overlay flag follows GUI.tooltip, so the image
            // shows while the icon is hovered.
            GUI.Button(((Rect)scanrect), new GUIContent(icon_scan, "scan"));
            if (GUI.tooltip == "scan")
            {
                print("you clicked the logo");
                showscan = true;
            }
            else
            {
                showscan = false;
            }
            // ix moves only when the scan button was drawn, so with damiaan set the help button
            // takes its slot.
            ix -= 70;
        }
        helprect = new Rect(ix, iy, isize, isize);
        GUI.Button(((Rect)helprect), new GUIContent(icon_ques, "help"));
        if (GUI.tooltip == "help")
        {
            print("you clicked the question mark");
            showhelp = true;
        }
        else
        {
            showhelp = false;
        }
        ix -= 70;
        inforect = new Rect(ix, iy, isize, isize);
        GUI.Button(((Rect)inforect), new GUIContent(icon_info, "info"));
        if (GUI.tooltip == "info")
        {
            print("you clicked the info mark");
            showinfo = true;
        }
        else
        {
            showinfo = false;
        }
        ix -= 70;
        playrect = new Rect(ix, iy, isize, isize);
        if (GUI.Button(((Rect)playrect), new GUIContent(icon_play, "play")))
        {
            playmode = true;
            StartCoroutine("playdemo");
        }
        tooltip("play", "play\ndemo", ((Rect)playrect), "up");
        if (!damiaan)
        {
            ix = 10;
            iy = 40;
            isize = 64;
            texrect = new Rect(ix, iy, isize, isize);
            // Each mode button swaps materials on the three objects, tells sixobj when used, and
            // records the mode before calling updateLight, because line mode uses the other
            // lighting formula.
            if (GUI.Button(((Rect)texrect), new GUIContent(icon_tex, "tex")))
            {
                obverse.renderer.material = mat_obv_tex;
                reverse.renderer.material = mat_rev_tex;
                side.renderer.material = mat_sid_tex;
                if (usesixside)
                {
                    sixobj.setTexMode();
                }
                rendermode = "color";
                updateLight();
            }
            tooltip("tex", "color\nmode", ((Rect)texrect), "right");
            iy += 90;
            shdrect = new Rect(ix, iy, isize, isize);
            if (GUI.Button(((Rect)shdrect), new GUIContent(icon_shd, "shd")))
            {
                obverse.renderer.material = mat_obv_shd;
                reverse.renderer.material = mat_rev_shd;
                side.renderer.material = mat_sid_shd;
                if (usesixside)
                {
                    sixobj.setShdMode();
                }
                rendermode = "shade";
                updateLight();
            }
            tooltip("shd", "shaded\nmode", ((Rect)shdrect), "right");
            iy += 90;
            linrect = new Rect(ix, iy, isize, isize);
            if (GUI.Button(((Rect)linrect), new GUIContent(icon_lin, "lin")))
            {
                obverse.renderer.material = mat_obv_lin;
                reverse.renderer.material = mat_rev_lin;
                side.renderer.material = mat_sid_lin;
                if (usesixside)
                {
                    sixobj.setLinMode();
                }
                rendermode = "line";
                updateLight();
            }
            tooltip("lin", "line\ndrawing", ((Rect)linrect), "right");
        }
        // Each click of the four light buttons moves a slider by 0.05.
        float delta = 0.05f;
        ix = Screen.width - isize - 10;
        iy = 40;
        flashrect = new Rect(ix, iy, isize, isize);
        if (GUI.Button(((Rect)flashrect), new GUIContent(icon_flash, "flash")))
        {
            strSbarValue += delta;
        }
        tooltip("flash", "hard", ((Rect)flashrect), "up");
        ix -= 60;
        sunrect = new Rect(ix, iy, isize, isize);
        if (GUI.Button(((Rect)sunrect), new GUIContent(icon_sun, "sun")))
        {
            intSbarValue += delta;
        }
        tooltip("sun", "bright", ((Rect)sunrect), "up");
        ix = Screen.width - isize - 10 + isize / 4;
        iy += 70;
        strsbarrect = new Rect(ix, iy, isize / 2, isize * 2);
        // The scrollbar's top end is 1 and its bottom end 0.1, with a thumb size of 0.05; the
        // value it returns replaces the slider value for this GUI event.
        strSbarValue = GUI.VerticalScrollbar(((Rect)strsbarrect), strSbarValue, 0.05f, 1, 0.1f);
        ix -= 60;
        intsbarrect = new Rect(ix, iy, isize / 2, isize * 2);
        intSbarValue = GUI.VerticalScrollbar(((Rect)intsbarrect), intSbarValue, 0.05f, 1, 0.1f);
        // Encloses both sliders with 20 px margins: 148 px wide at the default icon size.
        sbarrect = new Rect(Screen.width - 2 * isize - 20, iy - 20, 2 * isize + 20, 2 * isize + 40);
        ix = Screen.width - isize - 10;
        iy += isize * 2 + 4;
        ambientrect = new Rect(ix, iy, isize, isize);
        if (GUI.Button(((Rect)ambientrect), new GUIContent(icon_ambient, "ambient")))
        {
            strSbarValue -= delta;
        }
        tooltip("ambient", "soft", ((Rect)ambientrect), "down");
        ix -= 60;
        candlerect = new Rect(ix, iy, isize, isize);
        if (GUI.Button(((Rect)candlerect), new GUIContent(icon_candle, "candle")))
        {
            intSbarValue -= delta;
        }
        tooltip("candle", "faint", ((Rect)candlerect), "down");
        ix += 30;
        iy += isize + 20;
        resetrect = new Rect(ix, iy, isize, isize);
        // Zeroes the light offset so the light points along the camera, and sets lightreset so the
        // next drag frame does not move it.
        if (GUI.Button(((Rect)resetrect), new GUIContent(icon_reset, "reset")))
        {
            xl = yl = 0;
            rotationl = Quaternion.Euler(0, 0, 0);
            cameralight.transform.rotation = transform.rotation * rotationl;
            lightreset = true;
        }
        tooltip("reset", "reset\nlight", ((Rect)resetrect), "left");
        // Drawn after all buttons so the overlays appear on top of them.
        imagetip(showhelp, help, -50);
        imagetip(showinfo, info, -50);
        imagetip(showscan, scan, -50);
        if (front == true)
        {
            bmtrans.describeArea(mousemotion, textshown);
        }
    }

    public virtual void OnMouseOver()
    {
        print("onmouseover");
    }

    /// <summary>
    /// Sets only targets; Update carries out the move. The distance and the look point are always
    /// reset, and the angles only while homeOnRot is true.
    /// </summary>
    public virtual void goHome()
    {
        dddest = close;
        destination = targetbbox.renderer.bounds.center;
        if (homeOnRot == true)
        {
            xdest = xdestinit;
            ydest = ydestinit;
        }
    }

    /// <summary>
    /// Moves x and y by fraction f of the remaining gap and snaps to the target once both gaps are
    /// below f degrees. Example: x = 0, xdest = 100, f = 0.05 gives 5, then 9.75, and so on.
    /// </summary>
    public virtual void updateRot(float f)
    {
        if (!homeOnRot)
        {
            return;
        }
        if (xdest != x || ydest != y)
        {
            if (Mathf.Abs(xdest - x) < f && Mathf.Abs(ydest - y) < f)
            {
                x = xdest;
                y = ydest;
                rotation = Quaternion.Euler(y, x, 0);
            }
            else
            {
                print("updateRot f = " + f);
                x += (xdest - x) * f;
                y += (ydest - y) * f;
                rotation = Quaternion.Euler(y, x, 0);
                print("updateRot dest rotation = " + rotation + " x = " + x + " y = " + y + "\n");
            }
        }
    }

    /// <summary>
    /// Each frame: advance any object turn, move the orbit centre, distance and angles toward their
    /// targets, apply mouse input, place the camera and light, read zoom, run the hit-area test,
    /// read pan keys, then refresh lighting if a slider changed.
    /// </summary>
    public virtual void Update()
    {
        // 3 degrees per frame; queued turns of 90 or 180 degrees are multiples of 3, so the
        // counters land exactly on their targets (90/3 = 30 frames).
        int rs = 3;
        // The else-if chain advances only one axis per frame, checking x before y and y before z.
        if ((float)dxrot > xrot)
        {
            dxrot -= rs;
            sixobj.setAlfaFraction((float)dxrot, (float)xrot);
            rotateobject = true;
        }
        else
        {
            if ((float)dxrot < xrot)
            {
                dxrot = (float)dxrot + rs;
                sixobj.setAlfaFraction((float)dxrot, (float)xrot);
                rotateobject = true;
            }
            else
            {
                if ((float)dyrot > yrot)
                {
                    dyrot -= rs;
                    sixobj.setAlfaFraction((float)dyrot, (float)yrot);
                    rotateobject = true;
                }
                else
                {
                    if ((float)dyrot < yrot)
                    {
                        dyrot = ((float)dyrot + rs);
                        sixobj.setAlfaFraction((float)dyrot, (float)yrot);
                        rotateobject = true;
                    }
                    else
                    {
                        if ((float)dzrot > zrot)
                        {
                            dzrot = (float)dzrot - rs;
                            sixobj.setAlfaFraction((float)dzrot, (float)zrot);
                            rotateobject = true;
                        }
                        else
                        {
                            if ((float)dzrot < zrot)
                            {
                                dzrot = ((float)dzrot + rs);
                                sixobj.setAlfaFraction((float)dzrot, (float)zrot);
                                rotateobject = true;
                            }
                            else
                            {
                                // Reached when all counters match their targets. If a turn was
                                // running, the new axes are committed (six-sided mode only), all
                                // turn state is cleared and front flips.
                                if (rotateobject == true)
                                {
                                    if (usesixside)
                                    {
                                        axes[0] = newaxes[0];
                                        axes[1] = newaxes[1];
                                        axes[2] = newaxes[2];
                                        print("set new axes = " + axes);
                                    }
                                    rotateobject = false;
                                    xrot = yrot = zrot = 0;
                                    dxrot = dyrot = dzrot = 0;
                                    front = !front;
                                }
                            }
                        }
                    }
                }
            }
        }
        // The step uses the axis of the nonzero queued angle, and a later nonzero angle overrides
        // an earlier one. Multiplying on the right applies the step in the target's own frame, and
        // the view cube gets the same step.
        if (rotateobject == true)
        {
            Quaternion tororot = Quaternion.identity;
            if (xrot != 0)
            {
                tororot = Quaternion.AngleAxis(Mathf.Sign(xrot) * rs, (Vector3)axes[0]);
            }
            if (yrot != 0)
            {
                tororot = Quaternion.AngleAxis(Mathf.Sign(yrot) * rs, (Vector3)axes[1]);
            }
            if (zrot != 0)
            {
                tororot = Quaternion.AngleAxis(Mathf.Sign(zrot) * rs, (Vector3)axes[2]);
            }
            target1.rotation = target1.rotation * tororot;
            viewcube.rotation = viewcube.rotation * tororot;
        }
        // In normal mode the step is dist/20, so the centre covers 5% of the remaining gap per
        // frame (40 units gives a step of 2). In the demo the step is a fixed TSpeed.
        Vector3 dest = destination - orbitctr;
        float dist = dest.magnitude;
        float scale;
        if (playmode)
        {
            scale = TSpeed;
            escape();
        }
        else
        {
            scale = dist / 20;
        }
        Vector3 movement = dest.normalized * scale;
        // Arrival branch: the centre snaps to the destination. The distance snaps within
        // 0.02·zoomstep (0.04 by default). Otherwise it moves 0.1·zoomstep per frame linearly in
        // the demo, or 4% of the gap per frame with the default zoomstep.
        if (dist < scale || dist == 0 || movement.magnitude == 0)
        {
            orbitctr = destination;
            float da0 = 0.02f;
            if (Mathf.Abs(dddest - dd) < da0 * zoomstep)
            {
                dd = dddest;
            }
            else
            {
                if (playmode == true)
                {
                    print("playmode dd = " + dd);
                    dd = dd + 0.1f * zoomstep * Mathf.Sign(dddest - dd);
                }
                else
                {
                    dd = dd + da0 * zoomstep * (dddest - dd);
                }
            }
            updateRot(0.05f);
        }
        else
        {
            // Distance and angles advance by the same fraction of their gaps as the centre, so all
            // three arrive together. In normal mode this ratio is always 1/20.
            orbitctr = orbitctr + movement;
            float ratio = movement.magnitude / dest.magnitude;
            dd = dd + (dddest - dd) * ratio;
            updateRot(ratio);
        }
        bool lightmove = false;
        // Holding l turns left-button drags into light moves.
        if (Input.GetKey("l") == true)
        {
            lightmove = true;
        }
        bool toolmove = false;
        // Holding t increments bmtrans's counter every frame; releasing it resets the counter.
        if (Input.GetKey("t") == true)
        {
            toolmove = true;
            bmtrans.incrCnt();
        }
        else
        {
            bmtrans.resetCnt();
        }
        bool sbarb = false;
        Vector3 mpos = Input.mousePosition;
        // Input.mousePosition counts y from the bottom, while GUI rects count from the top, so y
        // is flipped before the hit test against sbarrect.
        mpos.y = Screen.height - mpos.y;
        if (((Rect)sbarrect).Contains(mpos))
        {
            sbarb = true;
        }
        float dmx = Input.GetAxis("Mouse X");
        float dmy = Input.GetAxis("Mouse Y");
        if (dmx == 0 && dmy == 0)
        {
            mousemotion = false;
        }
        else
        {
            mousemotion = true;
        }
        if (Input.GetMouseButton(0) == true && !sbarb)
        {
            if (lightmove == true)
            {
                if (dmx != 0 || dmy != 0)
                {
                    print("mousexy " + dmx + "/" + dmy);
                    // The first drag frame after a light reset only clears the flag.
                    if (lightreset == true)
                    {
                        print("lightreset");
                        lightreset = false;
                    }
                    else
                    {
                        print("move light");
                        xl -= dmx * xSpeed * 0.05f;
                        yl += dmy * ySpeed * 0.05f;
                        rotationl = Quaternion.Euler(yl, xl, 0);
                    }
                }
            }
            else
            {
                if (toolmove == false)
                {
                    x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                    y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                    x = ClampAngle(x, xMinLimit, xMaxLimit);
                    y = ClampAngle(y, yMinLimit, yMaxLimit);
                    // The targets follow the dragged angles so that updateRot does not pull the
                    // camera back.
                    xdest = x;
                    ydest = y;
                    rotation = Quaternion.Euler(y, x, 0);
                }
            }
        }
        // The camera sits dd units behind the orbit centre along the rotated -z axis, then is
        // lifted to the height floor.
        Vector3 position = rotation * new Vector3(0, 0, -dd) + orbitctr;
        float wh = minh;
        if (terrainvisible == 1)
        {
            float heighttest = terrain1.SampleHeight(position);
            if (heighttest + 1 > wh)
            {
                wh = heighttest + 1;
            }
        }
        if (position.y < wh)
        {
            position.y = wh;
        }
        transform.rotation = rotation;
        transform.position = position;
        if (Input.GetKey("r") == true)
        {
            print("reset light");
            xl = 0;
            yl = 0;
            rotationl = Quaternion.Euler(yl, xl, 0);
        }
        // The light follows the camera rotation with its own offset on top.
        cameralight.transform.rotation = rotation * rotationl;
        // Wheel up or q increases dddest (zooms out) by zoomstep each frame, and wheel down or e
        // decreases it. The value is then rounded and clamped, so 49.3 becomes 49 and 250 becomes
        // maxd.
        if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKey("q") == true)
        {
            dddest = dddest + zoomstep;
        }
        else
        {
            if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKey("e") == true)
            {
                dddest = dddest - zoomstep;
            }
        }
        dddest = Mathf.Clamp(Mathf.RoundToInt(dddest), mind, maxd);
        // While t is held on the front side, the mouse ray's hit is compared with each named child
        // of hitareas listed by bmtrans. A match passes the screen x of its bounds centre and the
        // screen y of its bounds top to setAttr.
        if (toolmove == true && front == true)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit))
            {
                foreach (object g in (IEnumerable)bmtrans.getList())
                {
                    if (hit.transform == hitareas.Find((string)g))
                    {
                        print("found " + hit.transform);
                        Vector3 maxs = camera1.WorldToScreenPoint(hit.transform.renderer.bounds.max);
                        Vector3 mides = camera1.WorldToScreenPoint(hit.transform.renderer.bounds.center);
                        bmtrans.setAttr(mides.x, maxs.y, (string)g);
                        textshown = true;
                    }
                }
            }
        }
        else
        {
            // Otherwise bmtrans gets the "none" entry at (0,0).
            bmtrans.setAttr(0, 0, "none");
        }
        // Text is marked hidden once t is released.
        if (textshown && !toolmove)
        {
            print("hide text..");
            textshown = false;
        }
        if (Input.GetKeyDown("home") == true)
        {
            print("hit home");
            goHome();
        }
        // Pan step is pan × dd per frame while a key is held. s or down adds to destination's y
        // and w or up subtracts; a/left and d/right move along the camera's local x axis.
        float incr = pan * dd;
        if (Input.GetKey(KeyCode.DownArrow) == true || Input.GetKey("s") == true)
        {
            print("press down");
            destination = destination + new Vector3(0, incr, 0);
        }
        if (Input.GetKey(KeyCode.UpArrow) == true || Input.GetKey("w") == true)
        {
            print("press up");
            destination = destination - new Vector3(0, incr, 0);
        }
        Vector3 dirslideh = rotation * new Vector3(1, 0, 0);
        if (Input.GetKey(KeyCode.LeftArrow) == true || Input.GetKey("a") == true)
        {
            print("press left");
            destination = destination + incr * dirslideh;
        }
        if (Input.GetKey(KeyCode.RightArrow) == true || Input.GetKey("d") == true)
        {
            print("press right");
            destination = destination - incr * dirslideh;
        }
        // Relights only when a slider value changed since the last Update, whether through the
        // scrollbar or a button.
        if (intSbarValue != previntSbarValue || strSbarValue != prevstrSbarValue)
        {
            updateLight();
        }
        previntSbarValue = intSbarValue;
        prevstrSbarValue = strSbarValue;
    }

    /// <summary>
    /// Wraps the angle by one turn when it is beyond ±360, then clamps it. Example: 370 becomes 10,
    /// which stays 10 within (-90, 90); -400 becomes -40.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Creates fresh arrays for each instance; axes and newaxes get their entries filled by index
    /// in Start and setCubeRotation.
    /// </summary>
    public valvatra()
    {
        axes = new UnityScript.Lang.Array();
        newaxes = new UnityScript.Lang.Array();
        masks = new UnityScript.Lang.Array(26);
    }
}
