/// <summary>
/// Orbits a camera around a target model, easing its orbit centre (orbitctr toward destination),
/// distance (dd toward dddest) and yaw/pitch (x, y toward xdest, ydest) a fraction per frame, while
/// mouse drag, keys, scroll and GUI buttons only move the destinations. A light tied to the camera
/// can be swung separately through the xl/yl offset. Start is a coroutine that downloads one mask
/// texture per string in translations.strlist and then labels the translations. OnGUI draws the
/// buttons that swap render materials, step two light values and show image panels, and updateLight
/// turns those values into ambient and directional light. While "t" is held, Update raycasts the
/// pointer to pick a hit area by name, and OnGUI then applies that area's mask to the obverse
/// materials.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Valvatra")]
public class valvatra6 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Parent transform whose children are looked up by name, using each string in
    /// translations.strlist, to tell which area a raycast hit.
    /// </summary>
    public UnityEngine.Transform hitareas;

    public UnityEngine.Font font1;

    public UnityEngine.Font font2;

    public UnityEngine.Transform target1;

    public UnityEngine.Transform targethome;

    public UnityEngine.Transform objtransform;

    public UnityEngine.GameObject obverse;

    public UnityEngine.GameObject reverse;

    public UnityEngine.GameObject side;

    public UnityEngine.Camera camera1;

    public UnityEngine.Light cameralight;

    public UnityEngine.Terrain terrain1;

    /// <summary>
    /// Lowest world height the camera may take. While terrain is shown, Update raises this floor to
    /// the sampled terrain height plus one.
    /// </summary>
    public float minh;

    public UnityEngine.Texture2D help;

    public UnityEngine.Texture2D scan;

    public UnityEngine.Texture2D info;

    public UnityEngine.GUISkin customSkin;

    public UnityEngine.Texture2D icon_scan;

    public UnityEngine.Texture2D icon_ques;

    public UnityEngine.Texture2D icon_move;

    public UnityEngine.Texture2D icon_tex;

    public UnityEngine.Texture2D icon_shd;

    public UnityEngine.Texture2D icon_lin;

    public UnityEngine.Texture2D icon_flash;

    public UnityEngine.Texture2D icon_ambient;

    public UnityEngine.Texture2D icon_sun;

    public UnityEngine.Texture2D icon_candle;

    public UnityEngine.Texture2D icon_reset;

    public UnityEngine.Texture2D icon_home;

    public UnityEngine.Texture2D icon_info;

    public UnityEngine.Texture2D icon_turn;

    public UnityEngine.Texture2D sbar_intensity;

    public UnityEngine.Texture2D sbar_strength;

    public UnityEngine.Material mat_obv_tex;

    public UnityEngine.Material mat_obv_shd;

    public UnityEngine.Material mat_obv_lin;

    public UnityEngine.Material mat_rev_tex;

    public UnityEngine.Material mat_rev_shd;

    public UnityEngine.Material mat_rev_lin;

    public UnityEngine.Material mat_sid_tex;

    public UnityEngine.Material mat_sid_shd;

    public UnityEngine.Material mat_sid_lin;

    public UnityEngine.GameObject popup;

    /// <summary>
    /// Orbit distance that Start begins at, with dd and dddest equal, so nothing eases at first.
    /// </summary>
    public float far;

    /// <summary>
    /// Distance that goHome eases the camera back to, which may differ from the starting far
    /// distance.
    /// </summary>
    public float close;

    /// <summary>
    /// Bounds applied to dddest after each frame's zoom input. The clamp truncates dddest to an int
    /// first, so fractional targets are dropped.
    /// </summary>
    public int mind;

    public int maxd;

    /// <summary>
    /// Units added to or removed from dddest per frame of zoom input. It also scales the distance
    /// easing rate (0.02 * zoomstep) once the orbit centre has arrived.
    /// </summary>
    public int zoomstep;

    /// <summary>
    /// Pan step per frame is pan * dd, so panning covers more ground when the camera is farther
    /// away.
    /// </summary>
    public float pan;

    public float TSpeed;

    /// <summary>
    /// Mouse-axis multipliers. Update scales them by 0.02 for camera orbiting and 0.05 for moving
    /// the light.
    /// </summary>
    public float xSpeed;

    public float ySpeed;

    public float DSpeed;

    /// <summary>
    /// Limits in degrees for ClampAngle: the x pair bounds yaw x and the y pair bounds pitch y
    /// while dragging.
    /// </summary>
    public int xMinLimit;

    public int xMaxLimit;

    public int yMinLimit;

    public int yMaxLimit;

    public int centerz;

    /// <summary>
    /// Current yaw (x) and pitch (y) in degrees. The camera rotation is always rebuilt as Euler(y,
    /// x, 0).
    /// </summary>
    private float x;

    private float y;

    /// <summary>
    /// Angles that updateRot eases x and y toward. Dragging sets them equal to x and y so the
    /// easing never pulls against the mouse.
    /// </summary>
    private float xdest;

    private float ydest;

    /// <summary>
    /// Angles read from the transform in Start, restored by goHome when homeOnRot is set.
    /// </summary>
    private float xdestinit;

    private float ydestinit;

    /// <summary>
    /// Yaw and pitch of the light relative to the camera rotation. Both go to zero on reset.
    /// </summary>
    private float xl;

    private float yl;

    /// <summary>
    /// Point the camera orbits. It follows destination by one twentieth of the gap per frame, while
    /// pan keys and goHome move only destination.
    /// </summary>
    private UnityEngine.Vector3 orbitctr;

    private UnityEngine.Vector3 destination;

    /// <summary>
    /// Current turn angle of the model, stepped 9 degrees per frame toward xrot, which the turn
    /// button sets to 0 or -180.
    /// </summary>
    private int orot;

    private int xrot;

    private int yrot;

    private int zrot;

    /// <summary>
    /// True on frames where orot has not yet reached xrot, so the model transform is rewritten.
    /// </summary>
    private bool rotateobject;

    /// <summary>
    /// Current and target camera distance. Zoom input changes only dddest, and Update eases dd
    /// toward it.
    /// </summary>
    private float dd;

    private float dddest;

    private UnityEngine.Transform target;

    private UnityEngine.Quaternion rotation;

    private UnityEngine.Quaternion rotationl;

    private string objside;

    /// <summary>
    /// Set by the reset button so that the next light drag frame with motion only clears this flag
    /// instead of moving the light.
    /// </summary>
    private bool lightreset;

    /// <summary>
    /// 0 or 1. It controls whether layer 8 is culled and whether the camera height is floored at
    /// the terrain.
    /// </summary>
    private int terrainvisible;

    /// <summary>
    /// Recomputed on each OnGUI pass, so these are true only while the pointer hovers the matching
    /// button.
    /// </summary>
    private bool showhelp;

    private bool showscan;

    private bool showinfo;

    /// <summary>
    /// Layout cursor that OnGUI moves from button to button. It is reset to absolute positions at
    /// the start of each group.
    /// </summary>
    private float ix;

    private float iy;

    private UnityEngine.Rect helprect;

    private UnityEngine.Rect scanrect;

    private UnityEngine.Rect texrect;

    private UnityEngine.Rect shdrect;

    private UnityEngine.Rect linrect;

    private UnityEngine.Rect flashrect;

    private UnityEngine.Rect ambientrect;

    private UnityEngine.Rect sunrect;

    private UnityEngine.Rect candlerect;

    private UnityEngine.Rect resetrect;

    private UnityEngine.Rect inforect;

    private UnityEngine.Rect homerect;

    private UnityEngine.Rect turnrect;

    private string rendermode;

    /// <summary>
    /// Area around both light scrollbars. Update ignores mouse drags that start inside it so moving
    /// a slider does not also orbit the camera.
    /// </summary>
    private UnityEngine.Rect sbarrect;

    private UnityEngine.Rect intsbarrect;

    private float intsliderval;

    private float previntsliderval;

    private UnityEngine.Rect strsbarrect;

    private float strsliderval;

    private float prevstrsliderval;

    /// <summary>
    /// Light strength and intensity. Scrollbars and buttons change them, and Update compares them
    /// with the previous values to decide whether to call updateLight.
    /// </summary>
    private float intSbarValue;

    private float strSbarValue;

    /// <summary>
    /// Start at zero, so the first Update sees a change from the 0.6 defaults and calls updateLight
    /// once.
    /// </summary>
    private float previntSbarValue;

    private float prevstrSbarValue;

    private bool toggle_tex;

    private bool toggle_shd;

    private bool toggle_lin;

    private object bbox;

    public static UnityEngine.Event current;

    /// <summary>
    /// Gates updateRot entirely and decides whether goHome also restores the starting angles.
    /// </summary>
    private bool homeOnRot;

    private Translations6 translations;

    /// <summary>
    /// Whether either mouse axis moved this frame. It is passed to translations.describe.
    /// </summary>
    private bool mousemotion;

    /// <summary>
    /// Set when a "t" raycast picks an area and cleared when the left button is released. OnGUI
    /// draws the area description only while it is true.
    /// </summary>
    private bool textshown;

    /// <summary>
    /// Mask textures kept in the same order as translations.strlist. ongui_describeArea indexes
    /// them by the position of the chosen name.
    /// </summary>
    private UnityScript.Lang.Array masks;
    /// <summary>
    /// Assigned to the obverse materials in Start before any download. After each download it holds
    /// the texture just loaded.
    /// </summary>
    public UnityEngine.Texture2D testmask;
    /// <summary>
    /// Serialized inspector values on the component replace these public defaults. Private fields
    /// such as xl, yl, rendermode and the scrollbar values keep them.
    /// </summary>
    public valvatra6()
    {
        this.far = 150.0F;
        this.close = 50.0F;
        this.mind = 20;
        this.maxd = 200;
        this.zoomstep = 2;
        this.pan = 1.0F;
        this.TSpeed = 0.1F;
        this.xSpeed = 250.0F;
        this.ySpeed = 120.0F;
        this.DSpeed = 0.1F;
        this.xMinLimit = -90;
        this.xMaxLimit = 90;
        this.yMinLimit = -20;
        this.yMaxLimit = 80;
        this.centerz = -4;
        this.xl = 20.0F;
        this.yl = 20.0F;
        this.rendermode = "color";
        this.intSbarValue = 0.6F;
        this.strSbarValue = 0.6F;
        this.homeOnRot = true;
        this.translations = new Translations6();
        this.masks = new UnityScript.Lang.Array(26);
    }

    /// <summary>
    /// Unity runs this as a coroutine. The code before the loop runs on the first frame, while the
    /// mask downloads spread over later frames.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        // Only the color and shaded obverse materials get the initial mask here. The line material
        // receives a mask only when an area is described.
        this.mat_obv_tex.SetTexture("_MainMask1", (UnityEngine.Texture)this.testmask);
        this.mat_obv_shd.SetTexture("_MainMask1", (UnityEngine.Texture)this.testmask);
        this.translations.tpresscnt = 0;
        this.mousemotion = false;
        this.translations.allshown = false;
        // Yaw comes from the Euler y angle and pitch from the Euler x angle. Each is stored as
        // current, target and home value.
        UnityEngine.Vector3 angles = ((UnityEngine.Component)this).transform.eulerAngles;
        this.x = angles.y;
        this.y = angles.x;
        this.xdest = this.x;
        this.ydest = this.y;
        this.xdestinit = this.x;
        this.ydestinit = this.y;
        this.target = this.target1;
        this.orbitctr = this.target.position;
        // orbitctr starts at the target's pivot but destination is its renderer bounds centre, so
        // during the first frames the orbit centre slides from one to the other.
        this.destination = ((UnityEngine.Component)this.target).renderer.bounds.center;
        this.rotation = UnityEngine.Quaternion.Euler(this.y, this.x, 0.0F);
        this.rotationl = UnityEngine.Quaternion.Euler(this.yl, this.xl, 0.0F);
        this.dddest = this.far;
        this.dd = this.dddest;
        // Bit 9 of the culling mask is cleared, so layer 9 is hidden from camera1.
        this.camera1.cullingMask = this.camera1.cullingMask & ~(1 << 9);
        this.camera1.backgroundColor = new UnityEngine.Color(0.0F, 0.0F, 0.0F);
        UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.1F, 0.1F, 0.1F);
        this.cameralight.intensity = 0.6F;
        ((UnityEngine.Component)this.cameralight).transform.rotation = ((UnityEngine.Component)this).transform.rotation * this.rotationl;
        this.lightreset = false;
        this.orot = 0;
        this.objside = "obverse";
        this.rotateobject = false;
        this.xrot = 0;
        this.yrot = 0;
        this.zrot = 0;
        int strn = 0;
        System.Collections.IEnumerator b = default(System.Collections.IEnumerator);
        b = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.translations.strlist);
        while (b.MoveNext())
        {
            object str = (object)b.Current;
            // Builds a local file URL from each string in strlist, so mask order follows strlist
            // order.
            object url = (object)System.String.Concat("file://k:/Galbetra/BM/translation/bw/mask_", str, ".jpg");
            UnityScript.Lang.UnityRuntimeServices.Update(b, str);
            UnityEngine.MonoBehaviour.print((object)System.String.Concat("describeTranslation : ", url));
            UnityEngine.WWW www = new UnityEngine.WWW((string)url);
            // Yielding the WWW suspends the coroutine until the download finishes. Masks therefore
            // arrive one per wait while Update and OnGUI keep running.
            yield return www;
            // strn counts loop passes, so the mask lands at the index that ongui_describeArea's
            // linear search of strlist will produce for the same string.
            this.masks[strn] = www.texture;
            this.testmask = www.texture;
            // The texture has already been read out of the request above, so the request is
            // disposed before the next download starts.
            www.Dispose();
            strn = strn + 1;
        }

        // Runs only after every download in the loop has completed.
        this.translations.setLabels();
    }

    /// <summary>
    /// On the frame "t" goes down, flips terrainvisible between 1 and 0. It adds or removes layer 8
    /// (value 256) in the culling mask and changes the background colour. Any value other than 0 or
    /// 1 leaves everything unchanged.
    /// </summary>
    public virtual void toggleTerrain()
    {
        if (UnityEngine.Input.GetKeyDown("t") == true)
        {
            int b = 256;
            if (this.terrainvisible == 1)
            {
                this.terrainvisible = 0;
                UnityEngine.MonoBehaviour.print((object)"toggle terrain off");
                this.camera1.cullingMask = this.camera1.cullingMask & ~b;
                this.camera1.backgroundColor = new UnityEngine.Color(0.08627451F, 0.047058824F, 0.019607844F);
            }
            else if (this.terrainvisible == 0)
            {
                this.terrainvisible = 1;
                UnityEngine.MonoBehaviour.print((object)"toggle terrain on");
                this.camera1.cullingMask = this.camera1.cullingMask | b;
                this.camera1.backgroundColor = new UnityEngine.Color(0.3529412F, 0.19607843F, 0.078431375F);
            }
        }

    }

    /// <summary>
    /// Draws a label box beside rect only while GUI.tooltip, the tooltip of the control under the
    /// pointer, equals tip. Its size is the label's measured size plus 10 wide and 5 high. For
    /// example, a 40x30 label becomes a 50x35 box; with "right" it sits 5 pixels right of rect,
    /// centred vertically on it. "up" and "down" centre it horizontally 5 pixels above or below.
    /// </summary>
    public virtual void tooltip(string tip, string label, UnityEngine.Rect rect, string dir)
    {
        int b = 5;
        if (UnityEngine.GUI.tooltip == tip)
        {
            UnityEngine.GUI.skin.font = this.font1;
            UnityEngine.Vector2 dtem = UnityEngine.GUI.skin.label.CalcSize(new UnityEngine.GUIContent(label));
            dtem.x = dtem.x + 10;
            dtem.y = (float)(dtem.y + 5);
            float x = ((float)(rect.x + rect.width / 2));
            float y = ((float)(rect.y + rect.height / 2));
            if (dir == "right") UnityEngine.GUI.Box(new UnityEngine.Rect(rect.xMax + b, y - dtem.y / 2, dtem.x, dtem.y), label);
            if (dir == "up") UnityEngine.GUI.Box(new UnityEngine.Rect(x - dtem.x / 2, rect.yMin - b - dtem.y, dtem.x, dtem.y), label);
            if (dir == "down") UnityEngine.GUI.Box(new UnityEngine.Rect(x - dtem.x / 2, rect.yMax + b, dtem.x, dtem.y), label);
        }
    }

    /// <summary>
    /// Draws img centred on screen when show is set. corr is subtracted from the height, so -50
    /// adds 50. Images narrower than half the screen are scaled up to half the width. Example:
    /// screen 1024, image 400x300, corr -50: y = 350, then y = 350*1024/800 = 448 in integer maths,
    /// x = 512.
    /// </summary>
    public virtual void imagetip(bool show, UnityEngine.Texture2D img, int corr)
    {
        if (show == true)
        {
            int x = ((UnityEngine.Texture)img).width;
            int y = ((UnityEngine.Texture)img).height - corr;
            if (x < UnityEngine.Screen.width / 2)
            {
                y = y * UnityEngine.Screen.width / (2 * x);
                x = UnityEngine.Screen.width / 2;
            }

            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - x / 2), (float)(UnityEngine.Screen.height / 2 - y / 2), (float)x, (float)y), (UnityEngine.Texture)img);
        }

    }

    /// <summary>
    /// Splits light between the camera light D and ambient A so that D / (A + D) equals the
    /// strength s, and the larger of the two equals the intensity i.
    /// </summary>
    public virtual void updateLight()
    {
        UnityEngine.MonoBehaviour.print((object)"update light");
        float s = this.strSbarValue;
        float i = this.intSbarValue;
        if (this.rendermode != "line")
        {
            float D = default(float);
            float A = default(float);
            // Example with s = 0.6, i = 0.6: D = 0.6 and A = 0.4*0.6/0.6 = 0.4. With s = 0.25, i =
            // 0.8: A = 0.8 and D = 0.25*0.8/0.75 ≈ 0.267. At s = 0.5 the else branch gives A = D =
            // i.
            if (s > 0.5F)
            {
                D = i;
                A = (1 - s) * D / s;
            }
            else
            {
                A = i;
                D = s * A / (1 - s);
            }

            UnityEngine.MonoBehaviour.print((object)("I = " + i + "  S = " + s + "  A = " + A + "  D = " + D));
            UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(A, A, A);
            this.cameralight.intensity = D;
        }
        else
        {
            // In line mode, intensity drives only ambient light, the camera light stays at 0.1,
            // and strength goes to the obverse and reverse line shaders as "_b" = 2s.
            float A = i;
            float D = 0.1F;
            UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(A, A, A);
            this.cameralight.intensity = D;
            this.mat_obv_lin.SetFloat("_b", 2 * s);
            this.mat_rev_lin.SetFloat("_b", 2 * s);
            UnityEngine.MonoBehaviour.print((object)("I = " + i + "  S = " + s + "  A = " + A + "  D = " + D));
        }

    }

    /// <summary>
    /// Runs only while textshown is set. When describe returns true, the obverse materials of all
    /// three render modes get the mask matching translations.translate. The translations are then
    /// drawn in either case.
    /// </summary>
    public virtual void ongui_describeArea()
    {
        if (this.translations.describe(this.mousemotion, this.font1))
        {
            int ts = 0;
            System.Collections.IEnumerator b = default(System.Collections.IEnumerator);
            // Linear search that leaves ts at the index of the first string equal to translate.
            // That index matches the order Start filled masks in.
            b = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.translations.strlist);
            while (b.MoveNext())
            {
                var str = (object)b.Current;
                if (System.Object.Equals(str, this.translations.translate))
                {
                    break;
                }

                ts = ts + 1;
            }

            // Each masks entry is converted to a Texture if it is not one already, then set as
            // "_MainMask1" on the color, shaded and line obverse materials.
            object o11 = this.masks[ts];
            if (!(o11 is UnityEngine.Texture)) o11 = System.Convert.ChangeType(o11, typeof(UnityEngine.Texture));
            this.mat_obv_tex.SetTexture("_MainMask1", (UnityEngine.Texture)o11);
            object o12 = this.masks[ts];
            if (!(o12 is UnityEngine.Texture)) o12 = System.Convert.ChangeType(o12, typeof(UnityEngine.Texture));
            this.mat_obv_shd.SetTexture("_MainMask1", (UnityEngine.Texture)o12);
            object o13 = this.masks[ts];
            if (!(o13 is UnityEngine.Texture)) o13 = System.Convert.ChangeType(o13, typeof(UnityEngine.Texture));
            this.mat_obv_lin.SetTexture("_MainMask1", (UnityEngine.Texture)o13);
        }

        this.translations.draw();
    }

    /// <summary>
    /// Unity may call this several times per frame, once per GUI event, so every rect is rebuilt
    /// from the current screen size on each pass. The rects are kept in fields so the tooltips and
    /// Update can use them.
    /// </summary>
    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = this.customSkin;
        UnityEngine.GUI.skin.label.font = this.font1;

        // Bottom-left row, left to right: home, turn and reset, each 64 pixels wide and 70 pixels
        // apart.
        this.ix = 10;
        this.iy = (float)(UnityEngine.Screen.height - 75);
        int w = 64;
        this.homerect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.homerect, new UnityEngine.GUIContent(this.icon_home, "home")))
            this.goHome();
        this.ix = (float)(this.ix + 70);
        this.turnrect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        // Turning only sets the target angle xrot and the side name. Update then steps orot toward
        // xrot so the model turns over several frames.
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.turnrect, new UnityEngine.GUIContent(this.icon_turn, "turn")))
            if (this.objside == "obverse")
            {
                this.objside = "reverse";
                this.xrot = -180;
                this.yrot = 18;
                this.zrot = 18;
            }
            else
            {
                this.objside = "obverse";
                this.xrot = 0;
                this.yrot = 0;
                this.zrot = 0;
            }

        this.ix = (float)(this.ix + 70);
        this.resetrect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        // Zeroes the light offset and applies it at once. lightreset then makes the next light
        // drag frame a no-op.
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.resetrect, new UnityEngine.GUIContent(this.icon_reset, "reset")))
        {
            this.xl = this.yl = 0;
            this.rotationl = UnityEngine.Quaternion.Euler(0, 0, 0);
            ((UnityEngine.Component)this.cameralight).transform.rotation = ((UnityEngine.Component)this).transform.rotation * this.rotationl;
            this.lightreset = true;
        }

        // Bottom-right row, right to left: scan, help and info. Their click results are ignored;
        // each panel shows while its button is hovered, because GUI.tooltip then carries that
        // button's tooltip text.
        this.ix = (float)(UnityEngine.Screen.width - 75);
        this.iy = (float)(UnityEngine.Screen.height - 75);
        this.scanrect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        UnityEngine.GUI.Button((UnityEngine.Rect)this.scanrect, new UnityEngine.GUIContent(this.icon_scan, "scan"));
        if (UnityEngine.GUI.tooltip == "scan")
        {
            UnityEngine.MonoBehaviour.print((object)"you clicked the logo");
            this.showscan = true;
        }
        else this.showscan = false;
        this.ix = (float)(this.ix - 70);
        this.helprect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        UnityEngine.GUI.Button((UnityEngine.Rect)this.helprect, new UnityEngine.GUIContent(this.icon_ques, "help"));
        if (UnityEngine.GUI.tooltip == "help")
        {
            UnityEngine.MonoBehaviour.print((object)"you clicked the question mark");
            this.showhelp = true;
        }
        else this.showhelp = false;
        this.ix = (float)(this.ix - 70);
        this.inforect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        UnityEngine.GUI.Button((UnityEngine.Rect)this.inforect, new UnityEngine.GUIContent(this.icon_info, "info"));
        if (UnityEngine.GUI.tooltip == "info")
        {
            UnityEngine.MonoBehaviour.print((object)"you clicked the info mark");
            this.showinfo = true;
        }
        else this.showinfo = false;
        // Left column of render-mode buttons, 90 pixels apart (64 + 26). Each one puts matching
        // materials on the obverse, reverse and side objects, records rendermode and recomputes
        // the light, since line mode uses a different formula.
        this.ix = 10;
        this.iy = 40;
        w = 64;
        this.texrect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.texrect, new UnityEngine.GUIContent(this.icon_tex, "tex")))
        {
            this.obverse.renderer.material = this.mat_obv_tex;
            this.reverse.renderer.material = this.mat_rev_tex;
            this.side.renderer.material = this.mat_sid_tex;
            this.rendermode = "color";
            this.updateLight();
        }

        this.iy = (float)(this.iy + w + 26);
        this.shdrect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.shdrect, new UnityEngine.GUIContent(this.icon_shd, "shd")))
        {
            this.obverse.renderer.material = this.mat_obv_shd;
            this.reverse.renderer.material = this.mat_rev_shd;
            this.side.renderer.material = this.mat_sid_shd;
            this.rendermode = "shade";
            this.updateLight();
        }

        this.iy = (float)(this.iy + w + 26);
        this.linrect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.linrect, new UnityEngine.GUIContent(this.icon_lin, "lin")))
        {
            this.obverse.renderer.material = this.mat_obv_lin;
            this.reverse.renderer.material = this.mat_rev_lin;
            this.side.renderer.material = this.mat_sid_lin;
            this.rendermode = "line";
            this.updateLight();
        }

        // Flash and ambient step strength by ±0.05, and sun and candle step intensity by ±0.05.
        // Update notices the change and calls updateLight.
        float delta = 0.05F;
        this.ix = (float)(UnityEngine.Screen.width - w - 10);
        this.iy = 40;
        this.flashrect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.flashrect, new UnityEngine.GUIContent(this.icon_flash, "flash")))
            this.strSbarValue += delta;
        this.ix -= 60;
        this.sunrect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.sunrect, new UnityEngine.GUIContent(this.icon_sun, "sun")))
            this.intSbarValue += delta;
        this.ix = (float)(UnityEngine.Screen.width - w - 10 + w / 4);
        this.iy = (float)(this.iy + 70);
        // The scrollbars are 32 by 128 pixels, with thumb size 0.05, top value 1 and bottom value
        // 0.1. The button steps above can push the values outside that span.
        this.strsbarrect = new UnityEngine.Rect(this.ix, this.iy, (float)(w / 2), (float)(w * 2));
        this.strSbarValue = UnityEngine.GUI.VerticalScrollbar((UnityEngine.Rect)this.strsbarrect, this.strSbarValue, 0.05F, 1.0F, 0.1F);
        this.ix -= 60;
        this.intsbarrect = new UnityEngine.Rect(this.ix, this.iy, (float)(w / 2), (float)(w * 2));
        this.intSbarValue = UnityEngine.GUI.VerticalScrollbar((UnityEngine.Rect)this.intsbarrect, this.intSbarValue, 0.05F, 1.0F, 0.1F);
        // Covers both scrollbars with a margin. It is stored for Update's drag check and is not
        // drawn.
        this.sbarrect = new UnityEngine.Rect((float)(UnityEngine.Screen.width - 2 * w - 20), (float)(this.iy - 20), (float)(2 * w + 20), (float)(2 * w + 40));
        this.ix = (float)(UnityEngine.Screen.width - w - 10);
        this.iy = (float)(this.iy + (w * 2 + 4));
        this.ambientrect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.ambientrect, new UnityEngine.GUIContent(this.icon_ambient, "ambient")))
            this.strSbarValue -= delta;
        this.ix -= 60;
        this.candlerect = new UnityEngine.Rect(this.ix, this.iy, (float)w, (float)w);
        if (UnityEngine.GUI.Button((UnityEngine.Rect)this.candlerect, new UnityEngine.GUIContent(this.icon_candle, "candle")))
            this.intSbarValue -= delta;
        // Tooltips and image panels are drawn after the buttons, so they appear on top of them.
        this.tooltip("tex", "color\nmode", this.texrect, "right");
        this.tooltip("shd", "shaded\nmode", this.shdrect, "right");
        this.tooltip("lin", "line\ndrawing", this.linrect, "right");
        this.tooltip("flash", "hard", this.flashrect, "up");
        this.tooltip("ambient", "soft", this.ambientrect, "down");
        this.tooltip("candle", "faint", this.candlerect, "down");
        this.tooltip("sun", "bright", this.sunrect, "up");
        this.tooltip("home", "home\nposition", this.homerect, "up");
        this.tooltip("turn", "turn\nmodel", this.turnrect, "up");
        this.tooltip("reset", "reset\nlight", this.resetrect, "up");
        this.imagetip(this.showhelp, this.help, -50);
        this.imagetip(this.showinfo, this.info, -50);
        this.imagetip(this.showscan, this.scan, -50);
        // The label font is set again here before the area description is drawn.
        if (this.textshown == true)
        {
            UnityEngine.GUI.skin.label.font = this.font1;
            this.ongui_describeArea();
        }

    }

    public virtual void OnMouseOver()
    {
        UnityEngine.MonoBehaviour.print((object)"onmouseover");
    }

    /// <summary>
    /// Only sets targets: the close distance, the target's bounds centre and, when homeOnRot is
    /// set, the starting angles. Update then eases toward them.
    /// </summary>
    public virtual void goHome()
    {
        this.dddest = this.close;
        this.destination = ((UnityEngine.Component)this.target).renderer.bounds.center;
        if (this.homeOnRot == true)
        {
            this.xdest = this.xdestinit;
            this.ydest = this.ydestinit;
            UnityEngine.MonoBehaviour.print((object)System.String.Concat(System.String.Concat("goHome rotation = ", this.rotation), "\n"));
        }
    }

    /// <summary>
    /// Moves x and y the fraction amt of the way to xdest and ydest, or snaps to them once both
    /// gaps are under amt degrees. Example: amt 0.05, x = 10, xdest = 30 gives x = 11. Nothing
    /// happens when homeOnRot is false.
    /// </summary>
    public virtual void updateRot(float amt)
    {
        if (!this.homeOnRot) return;
        if (this.xdest != this.x || this.ydest != this.y)
            if (UnityEngine.Mathf.Abs(this.xdest - this.x) < amt && UnityEngine.Mathf.Abs(this.ydest - this.y) < amt)
            {
                this.x = (float)this.xdest;
                this.y = (float)this.ydest;
                this.rotation = UnityEngine.Quaternion.Euler(this.y, this.x, 0);
            }
            else
            {
                UnityEngine.MonoBehaviour.print((object)System.String.Concat("updateRot f = ", amt));
                // Each call shrinks the gap by the same fraction, so the angles approach their
                // target exponentially.
                this.x = (float)(this.x + (this.xdest - this.x) * amt);
                this.y = (float)(this.y + (this.ydest - this.y) * amt);
                this.rotation = UnityEngine.Quaternion.Euler(this.y, this.x, 0);
                UnityEngine.MonoBehaviour.print((object)System.String.Concat(System.String.Concat(System.String.Concat(System.String.Concat(System.String.Concat(System.String.Concat("updateRot dest rotation = ", this.rotation), " x = "), this.x), " y = "), this.y), "\n"));
            }

    }

    /// <summary>
    /// Per-frame order: turn the model, ease the orbit centre, distance and angles, handle drag,
    /// place the camera and light, apply zoom, raycast for "t", handle panning, then refresh the
    /// light if the sliders changed.
    /// </summary>
    public virtual void Update()
    {
        this.rotateobject = true;
        // xrot is only ever 0 or -180, both multiples of 9, so orot lands on it exactly, after 20
        // frames for a full turn.
        if (this.orot > this.xrot)
            this.orot = this.orot - 9;
        else if (this.orot < this.xrot)
            this.orot = this.orot + 9;
        else this.rotateobject = false;

        if (this.rotateobject == true)
        {
            // The y and z tilts are orot / 20 in integer division, so at -180 the rotation is
            // (-180, -9, -9).
            UnityEngine.Quaternion rob = UnityEngine.Quaternion.Euler(this.orot, this.orot / 20, this.orot / 20);
            UnityEngine.Vector3 centerobject = ((UnityEngine.Component)this.target).renderer.bounds.center;
            this.objtransform.rotation = rob;
            // With c the bounds centre, the position -(rob*c - c) moves a point at c, rotated by
            // rob about the origin, back to c.
            this.objtransform.position = -(rob * centerobject - centerobject);
        }

        // The orbit centre moves one twentieth of its remaining distance each frame, since the
        // step length is absdist / 20.
        UnityEngine.Vector3 dirdist = this.destination - this.orbitctr;
        float absdist = dirdist.magnitude;
        float ftotal = this.TSpeed;
        ftotal = absdist / 20;
        UnityEngine.Vector3 stepm = dirdist.normalized * ftotal;
        // Because the step is always a twentieth of the distance, this branch is taken once the
        // centre has reached destination, or the gap is so small that Unity normalizes it to a
        // zero vector.
        if (absdist < ftotal || absdist == 0 || stepm.magnitude == 0)
        {
            this.orbitctr = this.destination;
            float dstep = 0.02F;
            // With the centre in place, dd eases by 0.02 * zoomstep of the gap (0.04 with the
            // default of 2). Example: dd 150 toward 50 becomes 146, and it snaps once the gap is
            // below 0.04.
            if (UnityEngine.Mathf.Abs(this.dddest - this.dd) < dstep * this.zoomstep) this.dd = this.dddest;
            else this.dd = this.dd + dstep * this.zoomstep * (this.dddest - this.dd);
            this.updateRot(0.05F);
        }
        else
        {
            // While the centre is still moving, distance and angles ease by the same fraction perc
            // (one twentieth), so all three arrive together.
            this.orbitctr = this.orbitctr + stepm;
            float perc = stepm.magnitude / dirdist.magnitude;
            this.dd = (float)(this.dd + (this.dddest - this.dd) * perc);
            this.updateRot(perc);
        }

        // Holding "l" turns a left-button drag into light movement. Holding "t" blocks camera
        // orbiting and counts held frames in tpresscnt, which drops back to 0 on release.
        bool lightmove = false;
        if (UnityEngine.Input.GetKey("l") == true)
            lightmove = true;
        bool tpressed = false;
        if (UnityEngine.Input.GetKey("t") == true)
        {
            tpressed = true;
            this.translations.tpresscnt = this.translations.tpresscnt + 1;
        }
        else
            this.translations.tpresscnt = 0;
        bool mbinsbar = false;
        // Input.mousePosition is measured from the bottom of the screen while GUI rects are
        // measured from the top, so y is flipped before the hit test.
        UnityEngine.Vector3 ma = UnityEngine.Input.mousePosition;
        ma.y = (float)(UnityEngine.Screen.height - ma.y);
        if (this.sbarrect.Contains(ma))
            mbinsbar = true;
        float mx = UnityEngine.Input.GetAxis("Mouse X");
        float my = UnityEngine.Input.GetAxis("Mouse Y");
        if (mx == 0 && my == 0) this.mousemotion = false;
        else this.mousemotion = true;
        // A left-button drag starting inside the scrollbar area is ignored.
        if (UnityEngine.Input.GetMouseButton(0) == true && mbinsbar == false)
            if (lightmove == true)
            {
                if (mx != 0 || my != 0)
                {
                    UnityEngine.MonoBehaviour.print((object)System.String.Concat(System.String.Concat(System.String.Concat("mousexy ", mx), "/"), my));
                    // The first drag frame with motion after a reset only clears the flag. Later
                    // frames move the light by 0.05 * speed per unit of mouse axis.
                    if (this.lightreset == true)
                    {
                        UnityEngine.MonoBehaviour.print((object)"lightreset");
                        this.lightreset = false;
                    }
                    else
                    {
                        UnityEngine.MonoBehaviour.print((object)"move light");
                        this.xl -= mx * this.xSpeed * 0.05F;
                        this.yl += my * this.ySpeed * 0.05F;
                        this.rotationl = UnityEngine.Quaternion.Euler(this.yl, this.xl, 0);
                    }
                }
            }
            else if (tpressed == false)
            {
                // Example: a Mouse X axis value of 0.1 adds 0.1 * 250 * 0.02 = 0.5 degrees of yaw.
                // The angles are clamped, and the targets are set equal so updateRot leaves them
                // alone.
                this.x += UnityEngine.Input.GetAxis("Mouse X") * this.xSpeed * 0.02F;
                this.y -= UnityEngine.Input.GetAxis("Mouse Y") * this.ySpeed * 0.02F;
                this.x = ClampAngle(this.x, this.xMinLimit, this.xMaxLimit);
                this.y = ClampAngle(this.y, this.yMinLimit, this.yMaxLimit);
                this.xdest = (float)this.x;
                this.ydest = (float)this.y;
                this.rotation = UnityEngine.Quaternion.Euler(this.y, this.x, 0);
                UnityEngine.MonoBehaviour.print((object)System.String.Concat(System.String.Concat(System.String.Concat(System.String.Concat(System.String.Concat(System.String.Concat("rotation = ", this.rotation), " x = "), this.x), " y = "), this.y), "\n"));
                UnityEngine.MonoBehaviour.print((object)System.String.Concat(System.String.Concat(System.String.Concat("orbitctr = ", this.orbitctr), "  destination = "), this.destination));
            }

        // The camera sits dd units behind orbitctr along the back direction of the current
        // rotation, and always looks along that rotation.
        UnityEngine.Vector3 pos = this.rotation * new UnityEngine.Vector3(0, 0, -this.dd) + this.orbitctr;
        float mh = this.minh;
        // The height floor is minh, raised to the terrain height plus one under the camera when
        // terrain is shown. Only y is lifted, and the rotation is left as is.
        if (this.terrainvisible == 1)
        {
            float y = this.terrain1.SampleHeight(pos);
            if (y + 1 > mh)
                mh = (float)(y + 1);
        }
        if (pos.y < mh)
            pos.y = (float)mh;
        ((UnityEngine.Component)this).transform.rotation = this.rotation;
        ((UnityEngine.Component)this).transform.position = pos;
        // Holding "r" zeroes the light offset every frame. The light rotation below is rebuilt
        // from the camera rotation each frame, so the light follows the camera orbit.
        if (UnityEngine.Input.GetKey("r") == true)
        {
            UnityEngine.MonoBehaviour.print((object)"reset light");
            this.xl = 0;
            this.yl = 0;
            this.rotationl = UnityEngine.Quaternion.Euler(this.yl, this.xl, 0);
        }

        ((UnityEngine.Component)this.cameralight).transform.rotation = this.rotation * this.rotationl;
        // Scrolling up or holding "q" raises dddest by zoomstep per frame, moving the camera away.
        // Scrolling down or "e" lowers it.
        if (UnityEngine.Input.GetAxis("Mouse ScrollWheel") > 0 || UnityEngine.Input.GetKey("q") == true)
            this.dddest = this.dddest + this.zoomstep;
        else if (UnityEngine.Input.GetAxis("Mouse ScrollWheel") < 0 || UnityEngine.Input.GetKey("e") == true)
            this.dddest = this.dddest - this.zoomstep;
        this.dddest = UnityEngine.Mathf.Clamp((int)this.dddest, this.mind, this.maxd);
        // While "t" is held, a ray is cast from Camera.main through the pointer. If it hits a
        // child of hitareas named in strlist, the screen point and translate are set and textshown
        // is switched on.
        if (tpressed == true)
        {
            UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
            UnityEngine.RaycastHit rhit = default(UnityEngine.RaycastHit);
            if (UnityEngine.Physics.Raycast(ray, out rhit))
            {
                System.Collections.IEnumerator b = default(System.Collections.IEnumerator);
                b = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.translations.strlist);
                while (b.MoveNext())
                {
                    var str = (object)b.Current;
                    // The loop keeps going after a match, so a later string naming the same child
                    // would overwrite translate.
                    if (rhit.transform == this.hitareas.Find((string)str))
                    {
                        UnityEngine.Vector3 a = this.camera1.WorldToScreenPoint(((UnityEngine.Component)rhit.transform).renderer.bounds.max);
                        UnityEngine.Vector3 at = this.camera1.WorldToScreenPoint(((UnityEngine.Component)rhit.transform).renderer.bounds.center);
                        // The stored screen x is the hit renderer's bounds centre, and the y is
                        // the top of its bounds, both as screen coordinates from camera1.
                        this.translations.screenpt.x = ((float)at.x);
                        this.translations.screenpt.y = ((float)a.y);
                        this.translations.translate = (string)str;
                        UnityScript.Lang.UnityRuntimeServices.Update(b, str);
                        this.textshown = true;
                    }
                }
            }
        }
        else this.translations.translate = "none";
        // textshown is cleared on the frame the left button is released.
        if (this.textshown && UnityEngine.Input.GetMouseButtonUp(0))
            this.textshown = false;
        if (UnityEngine.Input.GetKeyDown("home") == true)
        {
            UnityEngine.MonoBehaviour.print((object)"hit home");
            this.goHome();
        }

        // Pan keys move only destination, by mp = pan * dd per frame. The orbit centre then
        // follows at a twentieth per frame. Example: dd 100 and pan 1 shift destination 100 units
        // each frame a key is held.
        float mp = this.pan * this.dd;
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow) == true || UnityEngine.Input.GetKey("s") == true)
        {
            UnityEngine.MonoBehaviour.print((object)"press down");
            this.destination = this.destination + new UnityEngine.Vector3(0, mp, 0);
        }

        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow) == true || UnityEngine.Input.GetKey("w") == true)
        {
            UnityEngine.MonoBehaviour.print((object)"press up");
            this.destination = this.destination - new UnityEngine.Vector3(0, mp, 0);
        }

        // Left/right move destination along the camera's right axis; down/"s" adds mp to world y
        // and up/"w" subtracts it.
        UnityEngine.Vector3 dright = this.rotation * new UnityEngine.Vector3(1, 0, 0);
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow) == true || UnityEngine.Input.GetKey("a") == true)
        {
            UnityEngine.MonoBehaviour.print((object)"press left");
            this.destination = this.destination + mp * dright;
        }

        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow) == true || UnityEngine.Input.GetKey("d") == true)
        {
            UnityEngine.MonoBehaviour.print((object)"press right");
            this.destination = this.destination - mp * dright;
        }

        // updateLight runs only on frames where a slider value differs from the previous frame,
        // whether it came from a scrollbar or a step button.
        if (this.intSbarValue != this.previntSbarValue || this.strSbarValue != this.prevstrSbarValue)
            this.updateLight();
        this.previntSbarValue = this.intSbarValue;
        this.prevstrSbarValue = this.strSbarValue;
    }

    /// <summary>
    /// Brings the angle back into range once by ±360, then clamps it to [min, max]. Example with
    /// the yaw limits -90 and 90: 370 becomes 10 and stays; 100 becomes 90.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle = angle + 360;
        if (angle > 360)
            angle = angle - 360;
        return (float)UnityEngine.Mathf.Clamp((float)angle, (float)min, (float)max);
    }
}
