/*
 * Orbits the camera around one of two target models and draws an icon GUI that switches materials,
 * adjusts lighting, turns the model and shows help images. OnGUI only sets fields such as zrot,
 * destination, dddest and the slider values; Update reads them on later frames. Each frame Update
 * slides the orbit centre toward destination, eases zoom distance and angles, and handles
 * dragging, keys and raycast selection. The camera is then placed and the camera light aimed from
 * the resulting rotation. Start must run first because it sets target, orbitctr, destination and
 * the cached bounds centres.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Valvatra")]
public class valvatra_gorot : MonoBehaviour
{
	public Transform target1;
	public Transform target2;
	public Transform targethome;
	public GameObject obverse;
	public Camera camera1;
	public Light cameralight;
	public Terrain terrain1;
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
	public Texture2D icon_nextmodel;
	public Texture2D sbar_intensity;
	public Texture2D sbar_strength;
	public Material mat_obv_tex;
	public Material mat_obv_shd;
	public Material mat_obv_lin;
	public Material mat_obv_tex2;
	public Material mat_obv_shd2;
	public Material mat_obv_lin2;
	public GameObject popup;
	/// <summary>
	/// far is the zoom distance at start; close is the distance used by goHome and by space-click
	/// selection.
	/// </summary>
	public float far = 150.0f;
	public float close = 50.0f;
	/// <summary>
	/// mind and maxd bound dddest, which Update rounds and clamps every frame.
	/// </summary>
	public int mind = 20;
	public int maxd = 200;
	/// <summary>
	/// Added to dddest per wheel notch or per frame while Q/E is held; it also scales the zoom
	/// easing rate in Update (0.02*zoomstep per frame).
	/// </summary>
	public int zoomstep = 2;
	/// <summary>
	/// Pan step per frame is pan*dd, so panning covers more ground when the camera is farther away.
	/// </summary>
	public float pan = 1.0f;
	public float TSpeed = 0.1f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float DSpeed = 0.1f;
	public int xMinLimit = -90;
	public int xMaxLimit = 90;
	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	public int centerz = -4;
	/// <summary>
	/// x is yaw and y is pitch in degrees; xdest/ydest are what updateRot eases toward; the init
	/// pair keeps Start's angles for goHome.
	/// </summary>
	private float x = 0.0f;
	private float y = 0.0f;
	private float xdest = 0.0f;
	private float ydest = 0.0f;	
	private float xdestinit = 0.0f;
	private float ydestinit = 0.0f;	
	/// <summary>
	/// Light offset angles, applied as rotationl on top of the camera rotation.
	/// </summary>
	private float xl = 0.0f;
	private float yl = 0.0f;
	/// <summary>
	/// orbitctr is the point the camera circles; destination is where orbitctr is sliding to.
	/// </summary>
	private Vector3 orbitctr;
	private Vector3 destination;
	/// <summary>
	/// orot is the current roll of the target in degrees, stepped by 9 toward zrot (0 for obverse,
	/// 180 for reverse).
	/// </summary>
	private int orot;
	private int xrot;
	private int yrot;
	private int zrot;
	private bool rotateobject;
	/// <summary>
	/// dd is the current camera distance and dddest the distance it eases toward.
	/// </summary>
	private float dd;
	private float dddest;
	private Transform target;
	private Quaternion rotation;
	private Quaternion rotationl;
	private string objside;
	private bool lightreset= false;
	/// <summary>
	/// 0 or 1; starts at 0, matching Start hiding layer 8.
	/// </summary>
	private int terrainvisible;
	private bool showhelp = false;
	private bool showscan = false;
	private bool showinfo = false;
	private float ix;
	private float iy;
	private Rect helprect;
	private Rect scanrect;
	private Rect texrect;
	private Rect shdrect;
	private Rect linrect;
	private Rect flashrect;
	private Rect ambientrect;
	private Rect sunrect;
	private Rect candlerect;
	private Rect resetrect;
	private Rect inforect;
	private Rect homerect;
	private Rect turnrect;
	private Rect nextmodelrect;
	/// <summary>
	/// "color", "shade" or "line"; only "line" takes the other branch in updateLight.
	/// </summary>
	private string rendermode = "color";
	private Rect sbarrect;
	private Rect intsbarrect;
	private float intsliderval;
	private float previntsliderval;
	private Rect strsbarrect;
	private float strsliderval;
	private float prevstrsliderval;
	private float intSbarValue = 0.8f;
	private float strSbarValue = 0.3f;
	/// <summary>
	/// These start at 0, so the first Update sees a change and calls updateLight.
	/// </summary>
	private float previntSbarValue;
	private float prevstrSbarValue;
	private bool toggle_tex;
	private bool toggle_shd;
	private bool toggle_lin;
	private System.Object bbox;
	public static Event current;
	
	private bool homeOnRot = true;

	private Vector3 target1ctr;
	private Vector3 target2ctr;
	private Vector3 targetctr;
	
	public virtual void Start()
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		xdest = x;
		ydest = y;
		xdestinit = x;
		ydestinit = y;
		
		target = target1;
		orbitctr = target.position;
		// orbitctr starts at the target's pivot but destination is its bounds centre, so the first
		// frames slide from one to the other.
		destination = target.renderer.bounds.center;
		
		rotation = Quaternion.Euler(y, x, 0);
		rotationl = Quaternion.Euler(yl, xl, 0);
		
		dddest = far;
		dd = dddest;
		// Hides layer 8, the layer toggleTerrain shows and hides, in step with terrainvisible
		// starting at 0.
		camera1.cullingMask &= ~ (1<<8);
		camera1.backgroundColor = new Color(0,0,0);
		RenderSettings.ambientLight = new Color(0.1f,0.1f,0.1f);
		cameralight.intensity = 0.6f;
		
		rotationl = Quaternion.Euler(0, 0, 0);
		
		cameralight.transform.rotation = transform.rotation * rotationl;
		
    	lightreset = false;
    	orot = 0;
    	objside = "obverse";
    	rotateobject = false;
    	xrot = 0;
    	yrot = 0;
    	zrot = 0;
    	// Both centres are cached while the models are still unturned.
    	target1ctr = target1.renderer.bounds.center;
    	target2ctr = target2.renderer.bounds.center;
    }
	
	/// <summary>
	/// On the frame T is pressed, flips terrainvisible, toggles layer 8 in the culling mask and
	/// swaps the background colour to match.
	/// </summary>
	public virtual void toggleTerrain(){
		if (Input.GetKeyDown("t") == true){
			int layerMask = 1<<8;
			if (terrainvisible == 1){
				terrainvisible = 0;
				print("toggle terrain off");
				camera1.cullingMask &= ~ layerMask;
				camera1.backgroundColor = new Color(0x16/255.0f, 0x0C/255.0f, 0x05/255.0f);

				
			}
			else if (terrainvisible == 0) {
				terrainvisible = 1;
				print("toggle terrain on");
				camera1.cullingMask |= layerMask;
				camera1.backgroundColor = new Color(0x5a/255.0f, 0x32/255.0f, 0x14/255.0f);
			}
			
		}
	}
	
	/// <summary>
	/// GUI.tooltip holds the tooltip string of the control under the mouse, so this must be called
	/// after the buttons are drawn; the box is the label size plus 10x5, placed 5 px from rect, and
	/// any other dir draws nothing.
	/// </summary>
	public virtual void tooltip(string tip, string label, Rect rect, string dir){
		int pad = 5;
		// add a label that appears under controls when being hovered over
		if (GUI.tooltip == tip) {
			Vector2 gwidget = GUI.skin.label.CalcSize(new GUIContent(label));
			gwidget.x += 10;
			gwidget.y += 5;
			float mid_x = rect.x + rect.width/2;
			float mid_y = rect.y + rect.height/2;
			
			if (dir == "right")
				GUI.Box(new Rect(rect.xMax + pad,
									mid_y - gwidget.y/2,
									gwidget.x,
									gwidget.y),
									label);						
			if (dir == "up")
				GUI.Box(new Rect(mid_x - gwidget.x/2,
									rect.yMin - pad - gwidget.y,
									gwidget.x,
									gwidget.y),
									label);
			if (dir == "down")
				GUI.Box(new Rect(mid_x - gwidget.x/2,
									rect.yMax + pad,
									gwidget.x, 
									gwidget.y),
									label);
		}
	}
	
	/// <summary>
	/// Negative corr makes the image taller; narrow images are scaled up to half the screen width,
	/// all in integer pixels. Example: a 400x300 image, corr -50 and a 1000 px screen give height
	/// 350, then 350*1000/800 = 437 and width 500, centred.
	/// </summary>
	public virtual void imagetip(bool show, Texture2D img, int corr){
		if (show == true) {
			int width = img.width;		
			int height = img.height - corr;
			
			if (width < Screen.width/2){
				height = height * Screen.width/(2*width);
				width = Screen.width/2;
			}
			GUI.DrawTexture(new Rect(Screen.width/2 - width/2,
									Screen.height/2 - height/2,
									width,
									height),
									img);
		}
	}
	
	/// <summary>
	/// s is strength and i is intensity. Outside line mode the larger of ambient a and light d
	/// equals i and d:a = s:(1-s); e.g. s=0.3, i=0.8 gives a=0.8, d≈0.343. The branch keeps the
	/// divisor at or above 0.5.
	/// </summary>
	public virtual void updateLight(){
		print ("update light");
		float s = strSbarValue;
		float i = intSbarValue;
		
		if (rendermode != "line"){
			float d;
			float a;
			if (s > 0.5f){
				d = i;
				a = (1-s)*d/s;
			} else {
				a = i;
				d = s*a/(1-s);
			}
			print ("I = " + i + "  S = " + s + "  A = "+ a + "  D = " +d);
			RenderSettings.ambientLight = new Color(a,a,a);
			cameralight.intensity = d; 
		} else {
			// Line mode fixes the light low and sends doubled strength to both line materials
			// instead.
			float a = i;
			float d = 0.1f;
			
			RenderSettings.ambientLight = new Color(a,a,a);
			cameralight.intensity = d;
			
			mat_obv_lin.SetFloat("_b", 2*s);
			mat_obv_lin2.SetFloat("_b", 2*s); //***_b is the derivative limit scalar between white/black
			
			print ("I = " + i + "  S = " + s + "  A = "+ a + "  D = " +d);
		}
	}

	/// <summary>
	/// Builds four groups: home/turn/reset bottom-left, scan/help/info/next bottom-right going
	/// leftward, mode buttons at left 90 px apart, and light controls at right.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.skin = customSkin;
		ix = 10;
		iy = (Screen.height-75);
		int width = 64;
		
		homerect = new Rect(ix, iy, width, width);
		if (GUI.Button(homerect, new GUIContent(icon_home, "home")))
			goHome();
			
		ix = ix+70;
		turnrect = new Rect(ix, iy, width, width);
		// Only sets the target roll; Update turns the model 9 degrees per frame, so a half turn
		// takes 20 frames.
		if (GUI.Button(turnrect, new GUIContent(icon_turn, "turn")))
			if (objside == "obverse")
			{
				objside = "reverse";
				xrot = 0;
				yrot = 0;
				zrot = 180;
			}
			else
			{
				objside = "obverse";
				xrot = 0;
				yrot = 0;
				zrot = 0;
			}
			
		ix = ix+70;
		resetrect = new Rect(ix, iy, width, width);
		if (GUI.Button(resetrect, new GUIContent(icon_reset, "reset")))
		   {
		   xl = 0;
		   yl = 0;
			   rotationl = Quaternion.Euler(0, 0, 0);
			   cameralight.transform.rotation = transform.rotation * rotationl; //added so we can do it when the mouse isn't looking at the screen
			   // Makes the next L-drag frame skip moving the light, so the reset is not
			   // immediately undone.
			   lightreset = true;
		   }
		
		
		ix = (Screen.width - 75);
		iy = (Screen.height - 75);
		scanrect = new Rect(ix, iy, width, width);
		// The click result is ignored; the image shows only while the icon is hovered, because
		// showscan follows the tooltip.
		GUI.Button(scanrect, new GUIContent(icon_scan, "scan"));
		if (GUI.tooltip == "scan"){
			print("you clicked the logo");
			showscan = true;
		} else 
			showscan = false;
			
		ix = ix-70;
		helprect = new Rect(ix, iy, width, width);
		GUI.Button(helprect, new GUIContent(icon_ques, "help"));
		if (GUI.tooltip == "help"){
			print("you clicked the question mark");
			showhelp = true;
		} else 
			showhelp = false;
			
			
		ix = ix-70;
		inforect = new Rect(ix, iy, width, width);
		GUI.Button(inforect, new GUIContent(icon_info, "info"));
		if (GUI.tooltip == "info"){
			print("you clicked the info mark");
			showinfo = true;
		} else 
			showinfo = false;
			
		ix = ix-70;
		nextmodelrect = new Rect(ix, iy, width, width);
		if (GUI.Button(nextmodelrect, new GUIContent(icon_nextmodel, "nextmodel"))){
			print("go to next model");
			gotoNextModel();
		}
		
		ix = 10;
		iy = 40;
		width = 64;
		// Make the first button. 
		texrect = new Rect(ix,iy,width,width);
		// Each mode button swaps the materials on both models and relights at once, since
		// updateLight depends on rendermode.
		if (GUI.Button(texrect, new GUIContent(icon_tex, "tex")))
		{
			target1.renderer.material = mat_obv_tex;
			target2.renderer.material = mat_obv_tex2;
			rendermode = "color";
			updateLight();
		}
		   
		iy = iy+90;
		// Make the second button.
		shdrect = new Rect(ix,iy,width,width);
		if (GUI.Button(shdrect, new GUIContent(icon_shd, "shd")))
		   {
			   target1.renderer.material = mat_obv_shd;
			   target2.renderer.material = mat_obv_shd2;
			   rendermode = "shade";
			   updateLight();
		   }
		   
		iy = iy+90;
		// Make the third button.	
		linrect = new Rect(ix,iy,width,width);
		if (GUI.Button(linrect, new GUIContent(icon_lin, "lin")))
		   {target1.renderer.material = mat_obv_lin;
		   target2.renderer.material = mat_obv_lin2;
		   rendermode = "line";
		   updateLight();
		   }
		   
		float dsbarincr = 0.05f;
		ix = (Screen.width-width-10);
		iy = 40;
		flashrect = new Rect(ix,iy,width,width);
		// Flash/sun and ambient/candle nudge strength or intensity by 0.05; Update notices the
		// change and relights.
		if (GUI.Button(flashrect, new GUIContent(icon_flash, "flash")))
		   strSbarValue = strSbarValue + dsbarincr;
		
		
		ix = (Screen.width-width-10) - 60;
		sunrect = new Rect(ix,iy,width,width);
		if (GUI.Button(sunrect, new GUIContent(icon_sun, "sun")))
		   intSbarValue = intSbarValue + dsbarincr;
		
		
		ix = (Screen.width-width-10) + width/4;
		iy = iy + 70;
		
		strsbarrect = new Rect(ix, iy, width/2, width*2);
		// Vertical scrollbars over the range 0.05 to 1, with a 0.10 thumb size.
		strSbarValue = GUI.VerticalScrollbar(strsbarrect, strSbarValue, 0.05f ,1f, 0.10f);
		ix = (Screen.width-width-10) + width/4 - 60;
		intsbarrect = new Rect(ix, iy, width/2, width*2);
		intSbarValue = GUI.VerticalScrollbar(intsbarrect, intSbarValue, 0.05f, 1f, 0.10f);

		// Covers both sliders with a margin; Update uses it so dragging a slider does not also
		// orbit the camera.
		sbarrect = new Rect(Screen.width-2*width-20, iy-20, 2*width+20, 2*width+40);
		
		ix = (Screen.width-width-10);
		iy = iy + width*2+4;
		
		ambientrect = new Rect(ix,iy,width,width);
		if (GUI.Button(ambientrect, new GUIContent(icon_ambient, "ambient")))
		strSbarValue = strSbarValue - dsbarincr;
		ix = (Screen.width-width-10) - 60;
		candlerect = new Rect(ix,iy,width,width);
		if (GUI.Button(candlerect, new GUIContent(icon_candle, "candle")))
		
		   intSbarValue = intSbarValue - dsbarincr;


		
		
		// Drawn after every button so GUI.tooltip already names the hovered control.
		tooltip("tex", "color\nmode", texrect, "right");
		tooltip("shd", "shaded\nmode", shdrect, "right");
		tooltip("lin", "line\ndrawing", linrect, "right");
		tooltip("flash", "hard", flashrect, "up");
		tooltip("ambient", "soft", ambientrect, "down");
		tooltip("candle", "faint", candlerect, "down");
		tooltip("sun", "bright", sunrect, "up");
		tooltip("home", "home\nposition", homerect, "up");
		tooltip("turn", "turn\nmodel", turnrect, "up");
		tooltip("reset", "reset\nlight", resetrect, "up");
		tooltip("nextmodel", "next\nmodel", nextmodelrect, "up");
		
		// Drawn last so the images sit over the buttons; the -50 adds 50 px of height.
		imagetip(showhelp, help, -50);
		imagetip(showinfo, info, -50);
		imagetip(showscan, scan, -50);


	}
	
	public virtual void OnMouseOver()
	{
		print ("onmouseover");
	}
	
	
	/// <summary>
	/// Zooms to close, re-centres on the current target and restores Start's angles; Update eases
	/// to them over later frames.
	/// </summary>
	public virtual void goHome(){
		dddest = close;
		destination = target.renderer.bounds.center;
		
		if (homeOnRot == true){
			xdest = xdestinit;
			ydest = ydestinit;
			print ("goHome rotation = "+rotation + "\n");
		}
	}
	

	/// <summary>
	/// Toggles between the two targets; destination uses the live bounds centre, which tracks any
	/// turn.
	/// </summary>
	public virtual void gotoNextModel(){
		if (target == target1){
			target = target2;
			targetctr = target2ctr;
		}
		else if (target == target2){
			target = target1;
			targetctr = target1ctr;
		}
		destination = target.renderer.bounds.center;
	}

	
	/// <summary>
	/// Moves x and y a fraction f of the way to their destinations, snapping when both are within f
	/// degrees; e.g. x=0, xdest=10, f=0.05 gives x=0.5.
	/// </summary>
	public virtual void updateRot(float f){
		if (homeOnRot != true) return;
		if (xdest != x || ydest != y){
			if (Mathf.Abs(xdest - x) < f && Mathf.Abs(ydest - y) < f) {
				x = xdest;
				y = ydest;
				rotation = Quaternion.Euler(y, x, 0);
			}
			else {
				print ("updateRot f = "+f);
				x = x + (xdest - x)*f;
				y = y + (ydest - y)*f;
				
				rotation = Quaternion.Euler(y, x, 0);
				print ("updateRot dest rotation = "+rotation + " x = " + x + " y = " + y + "\n");
			}
		}
		
	}
	

	public virtual void Update()
	{
		
		////FOR ROTATING OBVERSE/REVERSE
		rotateobject = true;
		// zrot is 0 or 180, both multiples of 9, so orot lands exactly on it and the turn stops.
		if ((orot > zrot)) {
			orot = orot - 9;
		}
		else if ((orot < zrot)){
			orot = orot + 9;
		}
		else
		{
			rotateobject = false;
		}
		
		if (rotateobject == true){
			var rot = Quaternion.Euler(0, 0, orot);
			target.rotation = rot;
			// Turning about the pivot moves the bounds centre; this shift puts the centre back on
			// destination.
			target.position = (target.position) + (destination-target.renderer.bounds.center);

		}
		
		//FOR MOVING TOWARD NEW TARGET
		 Vector3 dist = destination-orbitctr;
		 float d = dist.magnitude;
		 
		
		float step = TSpeed;
		// step is one twentieth of the remaining distance, so t below is 0.05 and zoom and angles
		// ease by the same fraction as the slide.
		step = d/20;
		
		Vector3 move = dist.normalized*(step);
		// Since step is d/20, this branch is in practice taken when d is 0 or when normalized
		// returns zero for a tiny vector.
		if (d < step || d == 0 || move.magnitude == 0){
		    orbitctr = destination; //TSpeed is going to be a percentage from the current one
		    float vel = 0.02f;
			// With zoomstep 2, dd closes 4% of the gap per frame and snaps once within 0.04.
			if (Mathf.Abs(dddest - dd) < vel*zoomstep)
				dd = dddest;
			else 
				dd = dd + ( vel*zoomstep )*(dddest - dd);
		    updateRot(0.05f);
		}
		else {
			orbitctr = orbitctr + move; //TSpeed is going to be a percentage from the current one
			float t = move.magnitude/dist.magnitude;
			dd = dd + ( t )*(dddest - dd);
			updateRot(t);
		}	    
		
		bool klightrot = false;
		// Holding L turns a drag into light rotation instead of camera orbit.
		if (Input.GetKey("l") == true){
			klightrot = true;
		}
		
		bool mslide = false;
		Vector3 mpos = Input.mousePosition;
		// Input measures y from the bottom and GUI rects from the top, so y is flipped before
		// testing sbarrect.
		mpos.y = Screen.height - mpos.y;
		if (sbarrect.Contains(mpos)) mslide = true;
		
		if (Input.GetMouseButton(0) == true && mslide != true)
		{
			
			float AX = Input.GetAxis("Mouse X");
			float AY = Input.GetAxis("Mouse Y");
			
			if (klightrot == true){
				if (AX != 0 || AY != 0){
					print ("mousexy " + AX + "/" + AY);
					if (lightreset == true){
						print ("lightreset");
						lightreset = false;
					} else {	
					    print ("move light");
					    // Light angles move at 0.05 per axis unit against 0.02 for the camera.
					    xl = xl - AX*xSpeed*0.05f;
					    yl = yl + AY*ySpeed*0.05f;
					    rotationl = Quaternion.Euler(yl, xl, 0);
					}
				}
			} else {
				x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			    y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
			
			    x = ClampAngle(x, xMinLimit, xMaxLimit);
			    y = ClampAngle(y, yMinLimit, yMaxLimit);
			    
			    // Syncing the destinations stops updateRot from pulling the angles back after a
			    // drag.
			    xdest = x;
			    ydest = y;
			    rotation = Quaternion.Euler(y, x, 0);
			    print ("rotation = "+rotation + " x = " + x + " y = " + y + "\n");
			    print ("orbitctr = "+orbitctr + "  destination = " + destination);
			}
		}
		
		float offset = minh;
		// The camera sits dd units behind orbitctr along the current rotation.
		Vector3 position = rotation * new Vector3(0.0f, 0.0f, -dd) + orbitctr;
		
		//prevent the camera to go below a specific height
		if (terrainvisible == 1){ 
			float th = (terrain1.SampleHeight( position ) +1);
			if (th > offset){
				offset = th;
			}   
		}
		if (position.y < offset) position.y = offset;
			    
		transform.rotation = rotation;
		transform.position = position;
		
		
		if (Input.GetKey("r") == true){
			print ("reset light");
			xl = 0;
		    yl = 0;
			rotationl = Quaternion.Euler(yl, xl, 0);
		}
	    
		// The light follows the camera rotation plus its own offset.
		cameralight.transform.rotation = rotation * rotationl;
		
		
		if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKey("q") == true) {
        	dddest = dddest + zoomstep;
        } else if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKey("e") == true) {
        	dddest = dddest - zoomstep;
        }
        
        // Rounding keeps dddest on whole units, so integer zoomstep steps stay aligned.
        dddest = Mathf.Clamp(Mathf.RoundToInt(dddest), mind, maxd);
		
		if (Input.GetKeyDown("space") == true)
		{
			print ("hit space");
			// A hit on any other object still zooms to close and re-centres on the current target.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycastHit = default(RaycastHit);
			if (Physics.Raycast(ray, out raycastHit))
			{
				print (raycastHit.transform);
				dddest = close;
				if (raycastHit.transform == target1)
				{
					print ("Hit target 1");
					target = target1;
				}
				else if (raycastHit.transform == target2)
				{
					target = target2;
				}
				destination = target.renderer.bounds.center;
			} else print("Hit nothing");
		}
		
		
		if (Input.GetKeyDown("home") == true)
		{
			print("hit home");
			goHome();
		}
		
		
		
		//KEYBOARD PANNING
		float speed = pan*dd;
		if (Input.GetKey(KeyCode.DownArrow) == true || Input.GetKey("s") == true)
		{
			 print("press down");
			 destination = destination + new Vector3(0.0f, speed, 0.0f);
		}
		if (Input.GetKey(KeyCode.UpArrow) == true || Input.GetKey("w") == true)
		{
			print("press up");
			destination = destination - new Vector3(0.0f, speed, 0.0f);
		}
		
		Vector3 right = rotation * new Vector3(1f, 0.0f, 0.0f);
		if (Input.GetKey(KeyCode.LeftArrow) == true || Input.GetKey("a") == true)
		{
			print("press left");
			destination = destination + speed*right;
		}
		if (Input.GetKey(KeyCode.RightArrow) == true || Input.GetKey("d") == true)
		{
			print("press right");
			destination = destination - speed*right;
		}
	
		// Catches slider changes from dragging and from buttons; the single | evaluates both
		// tests.
		if (intSbarValue != previntSbarValue | strSbarValue != prevstrSbarValue) updateLight();

		previntSbarValue = intSbarValue;
		prevstrSbarValue = strSbarValue;

	}

	/// <summary>
	/// Wraps once by 360 and then clamps; e.g. 370 becomes 10 and -400 becomes -40 before the
	/// clamp.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
		{
			angle += 360;
		}
		if (angle > 360)
		{
			angle -= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
