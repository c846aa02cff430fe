/*
 * Orbit-camera viewer for a model made of three renderable parts. The camera circles an orbit
 * centre at distance dd. Each frame, Update eases the centre, the distance and the orbit angles
 * toward destination, dddest and xdest/ydest, closing roughly a twentieth of each gap. Mouse
 * drags, keys, raycast hits and goHome mostly set those goal values, so their motion is smoothed
 * by that one loop. A light follows the camera rotation plus an offset that the user can drag.
 * OnGUI draws buttons that swap materials, turn the model and change two slider values; Update
 * notices slider changes and calls updateLight.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Valvatra")]
public class expotools : MonoBehaviour {
	
	public Transform target1, targethome;
	public Transform objtransform;
	public GameObject obverse, reverse, side;
	public Camera camera1;
	public Light cameralight;
	public Terrain terrain1;
	/// <summary>
	/// Lowest camera height; while the terrain is shown it is raised to the sampled terrain height
	/// plus one.
	/// </summary>
	public float minh;
	public Texture2D help, scan, info;
	public GUISkin customSkin;
	public Texture2D icon_scan, icon_ques, icon_move, icon_tex, icon_shd, icon_lin, icon_flash, icon_ambient, icon_sun, icon_candle, icon_reset, icon_home, icon_info, icon_turn;
	public Texture2D sbar_intensity, sbar_strength;
	public Material mat_obv_tex, mat_obv_shd, mat_obv_lin, mat_rev_tex, mat_rev_shd, mat_rev_lin, mat_sid_tex, mat_sid_shd, mat_sid_lin;
	public GameObject popup;
	
	/// <summary>
	/// far is the starting orbit distance; close is the distance used after goHome or a raycast
	/// hit.
	/// </summary>
	public float far = 150F, close = 50F;
	
	/// <summary>
	/// Bounds for dddest in whole units; zooming moves dddest by zoomstep each frame the input is
	/// held.
	/// </summary>
	public int mind = 20, maxd = 200;
	public int zoomstep = 2;
	public float pan = 1F;
	public float TSpeed = 0.1F;
	
	public float xSpeed = 250F;
	public float ySpeed = 120F;
	public float DSpeed = 0.1F;
	public int xMinLimit = -90, xMaxLimit = 90, yMinLimit = -20, yMaxLimit = 80;
	public int centerz = -4;
	
	/// <summary>
	/// Current orbit angles in degrees (x is yaw, y is pitch), fed to Quaternion.Euler(y,x,0).
	/// </summary>
	private float x =0F, y = 0F;
	/// <summary>
	/// Goal angles that updateRot eases x/y toward.
	/// </summary>
	private float xdest, ydest;
	private float xdestinit, ydestinit;
	/// <summary>
	/// Yaw and pitch of the light's offset from the camera rotation.
	/// </summary>
	private float xl = 0F, yl = 0F;
	private Vector3 orbitctr;
	private Vector3 destination;	
	/// <summary>
	/// orot is the model's current roll in degrees, stepped toward xrot, which is 0 or -180.
	/// </summary>
	private int orot, xrot, yrot, zrot;
	private bool rotateobject = false;
	private float dd, dddest;
	private Transform target;
	private Quaternion rotation;
	private Quaternion rotationl;
	private string objside;
	/// <summary>
	/// Set by the reset button, so the first light drag after it is swallowed instead of moving the
	/// light.
	/// </summary>
	private bool lightreset;
	/// <summary>
	/// 1 while the terrain layer is rendered; it starts at 0 to match the culling bit cleared in
	/// Start.
	/// </summary>
	private int terrainvisible;
	private bool showhelp, showscan, showinfo;
	private float ix, iy;
	private Rect helprect, scanrect, texrect, shdrect, linrect, flashrect, ambientrect, sunrect, candlerect, resetrect, inforect, homerect, turnrect;
	private string rendermode = "color";
	private Rect sbarrect, intsbarrect;
	private float intsliderval = 0;
	private float previntsliderval = 0;
	private Rect strsbarrect;
	private float strsliderval = 0;
	private float prevstrsliderval = 0;
	private float intSbarValue = 0.8F, strSbarValue = 0.3F;
	/// <summary>
	/// Last slider values seen by Update; starting them at 0 makes the first Update call
	/// updateLight, which replaces the lighting set in Start.
	/// </summary>
	private float previntSbarValue = 0, prevstrSbarValue = 0;
	private bool toggle_tex = false, toggle_shd = false, toggle_lin = false;
	private object bbox;
	
	public static Event current;
	
	bool homeOnRot = true;
	
	/// <summary>
	/// Seeds the orbit angles from the camera's own euler angles and keeps them for goHome, then
	/// centres on target1 at distance far with no light offset.
	/// </summary>
	public void  Start (){
	    Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		xdest = x;
		ydest = y;
		xdestinit = x;
		ydestinit = y;
	    target = target1;
		orbitctr = target.position;
		destination = target.renderer.bounds.center;
		rotation = Quaternion.Euler(y,x,0);
		rotationl = Quaternion.Euler(yl,xl,0);
		dddest = far;
		dd = dddest;
		
		// Clears bit 256 (layer 8) so that layer starts hidden, matching terrainvisible = 0.
		camera1.cullingMask &= ~256;
		camera1.backgroundColor = new Color(0,0,0);
		RenderSettings.ambientLight = new Color(0.1f, 0.1f, 0.1f);
		cameralight.intensity = 0.6f;
		rotationl = Quaternion.Euler(0,0,0);
		cameralight.transform.rotation = transform.rotation * rotationl;
		lightreset = false;
		orot = 0;
		objside = "obverse";
		rotateobject = false;
		xrot = 0; yrot = 0; zrot = 0;
	}
	
	/// <summary>
	/// On a t key press, flips terrainvisible and adds or removes bit 256 in the culling mask, with
	/// a matching background colour; only the values 0 and 1 are handled.
	/// </summary>
	public void  toggleTerrain (){
		if(Input.GetKeyDown("t") == true){
			int visiblelayer = 256;
			if(terrainvisible == 1){
				terrainvisible = 0;
				print("toggle terrain off");
				camera1.cullingMask &= ~visiblelayer;
				camera1.backgroundColor = new Color(22.0f/255, 12.0f/255, 5.0f/255);
			} else if (terrainvisible == 0){
				terrainvisible = 1;
				print("toggle terrain on");
				camera1.cullingMask |= visiblelayer;
				camera1.backgroundColor = new Color(90.0f/255, 50.0f/255, 20.0f/255);
			}
		}
	}
	
	/// <summary>
	/// GUI.tooltip holds the tooltip string of the control under the pointer, so each button's
	/// short key picks the label to draw. The box is padded by 10 by 5 px and sits 5 px beside
	/// rect, centred on the other axis; dir values other than right, up or down draw nothing.
	/// </summary>
	public void  tooltip ( string tip ,   string label ,   Rect rect ,   string dir  ){
		int brd = 5;
		if(GUI.tooltip == tip){
			Vector2 size = GUI.skin.label.CalcSize(new GUIContent(label));
			size.x += 10;
			size.y += 5;
			float rcx = rect.x+rect.width/2;
			float rcy = rect.y+rect.height/2;
			if(dir == "right") GUI.Box(new Rect(rect.xMax+brd,rcy-size.y/2, size.x,size.y), label);
			if(dir == "up") GUI.Box(new Rect(rcx-size.x/2,rect.yMin-brd-size.y, size.x,size.y), label);
			if(dir == "down") GUI.Box(new Rect(rcx-size.x/2,rect.yMax+brd, size.x,size.y), label);
		}
	}
	
	/// <summary>
	/// Draws img centred on screen, widened to half the screen width with its height scaled to
	/// match when it is narrower. With corr -50 a 400x300 image on a 1200 px screen gets height
	/// 350, then becomes 600 by 350*1200/800 = 525, using integer division.
	/// </summary>
	public void  imagetip ( bool show ,   Texture2D img ,   int corr  ){		
		if(show == true){
			int iw = img.width;
			int ih = img.height-corr;
			if(iw < Screen.width/2) {
				ih = (ih*Screen.width)/(2*iw);
				iw = Screen.width/2;
			}
			GUI.DrawTexture(new Rect(Screen.width/2-iw/2,Screen.height/2-ih/2,iw,ih), img);
		}
	}
	
	/// <summary>
	/// Splits the sliders into ambient a and camera light d, keeping d/a = s/(1-s) with the larger
	/// of the two equal to i. For i 0.8 and s 0.3: a = 0.8 and d ≈ 0.343; with s 0.75: d = 0.8 and
	/// a ≈ 0.267.
	/// </summary>
	public void  updateLight (){
		print("update light");
		float s = strSbarValue;
		float i = intSbarValue;
		if(rendermode != "line"){
			float a, d;
			if(s > 0.5f){
				d = i;
				a = (1-s)*d/s;
			} else {
				a = i;
				d = s*a/(1-s);
			}
			print("I = " + i + "  S = " + s + "  A = " + a + "  D = " + d);
			RenderSettings.ambientLight = new Color(a,a,a);
			cameralight.intensity = d;
		} else {
			float a = i;
			float d = 0.1f;
			RenderSettings.ambientLight = new Color(a,a,a);
			cameralight.intensity = d;
			mat_obv_lin.SetFloat("_b", 2*s);
			mat_rev_lin.SetFloat("_b", 2*s);
			print("I = " + i + "  S = " + s + "  A = " + a + "  D = " + d);
		}
	}
	
	/// <summary>
	/// Rect positions are rebuilt from the screen size on each call; Update reads sbarrect as set
	/// here.
	/// </summary>
	public void  OnGUI (){
		GUI.skin = customSkin;
	    
		ix = 10; iy = Screen.height-75;
		int i = 64;
		homerect = new Rect(ix,iy, i,i);
		if(GUI.Button(homerect, new GUIContent(icon_home,"home"))) goHome();
		
		ix = ix+70;
		turnrect  = new Rect(ix,iy, i,i);
		// Only sets the goal roll; Update animates it.
		if(GUI.Button(turnrect, new GUIContent(icon_turn,"turn"))){
			if(objside == "obverse"){
				objside = "reverse";
				xrot = -180;
				yrot = 18; zrot = 18;
			} else {
				objside = "obverse";
				xrot = 0; yrot = 0; zrot = 0;
			}
		}
		
		ix = ix+70;
		resetrect  = new Rect(ix,iy, i,i);
		if(GUI.Button(resetrect, new GUIContent(icon_reset,"reset"))){
			xl = yl = 0; 
			rotationl = Quaternion.Euler(0,0,0);
			cameralight.transform.rotation = transform.rotation * rotationl;
			lightreset = true;
		}
		
		ix = Screen.width-75;
		iy = Screen.height-75;
		scanrect = new Rect(ix,iy, i,i);
		// Scan, help and info show their images only while the pointer is over the button,
		// detected through GUI.tooltip.
		GUI.Button(scanrect, new GUIContent(icon_scan,"scan"));
		if(GUI.tooltip == "scan" ){
			print("you clicked the logo");
			showscan = true;
		} else showscan = false;
		
		ix = ix-70;
		helprect  = new Rect(ix,iy, i,i);
		GUI.Button(helprect, new GUIContent(icon_ques,"help"));
		if(GUI.tooltip == "help" ){
			print("you clicked the question mark");
			showhelp = true;
		} else showhelp = false;
		
		ix = ix-70;
		inforect  = new Rect(ix,iy, i,i);
		GUI.Button(inforect, new GUIContent(icon_info,"info"));
		if(GUI.tooltip == "info" ){
			print("you clicked the info mark");
			showinfo = true;
		} else showinfo = false;

		ix = 10; iy = 40;
		i = 64;
		
		texrect = new Rect(ix,iy, i,i);
		// Each mode button swaps all three part materials together and recomputes lighting, since
		// line mode uses a different rule.
		if(GUI.Button(texrect, new GUIContent(icon_tex,"tex"))){
			obverse.renderer.material = mat_obv_tex;
			reverse.renderer.material = mat_rev_tex;
			side.renderer.material = mat_sid_tex;
			rendermode = "color";
			updateLight();
		}
		
		iy = iy+90;
		shdrect = new Rect(ix,iy, i,i);
		if(GUI.Button(shdrect, new GUIContent(icon_shd,"shd"))){
			obverse.renderer.material = mat_obv_shd;
			reverse.renderer.material = mat_rev_shd;
			side.renderer.material = mat_sid_shd;
			rendermode = "shade";
			updateLight();
		}
		
		iy = iy+90;
		linrect = new Rect(ix,iy, i,i);
		if(GUI.Button(linrect, new GUIContent(icon_lin,"lin"))){
			obverse.renderer.material = mat_obv_lin;
			reverse.renderer.material = mat_rev_lin;
			side.renderer.material = mat_sid_lin;
			rendermode = "line";
			updateLight();
		}
		
		float sbarval = 0.05F;
		
		ix = Screen.width-i-10;
		iy = 40;
		flashrect = new Rect(ix, iy, i,i);
		// Nudges of 0.05 take effect through Update's comparison with the previous slider values.
		if(GUI.Button(flashrect, new GUIContent(icon_flash, "flash"))){
			strSbarValue += sbarval;
		}
		
		ix = ix-60;	
		sunrect = new Rect(ix, iy, i,i);
		if(GUI.Button(sunrect, new GUIContent(icon_sun, "sun"))){
			intSbarValue += sbarval;
		}
		
		int linwidth = 32;
		int linheight = 64*2;
		
		ix = Screen.width-i-10+i/4;
		iy = iy+70;
		strsbarrect = new Rect(ix, iy, linwidth,linheight);
		// Thumb size 0.05, running from 1 at the top to 0.1 at the bottom.
		strSbarValue = GUI.VerticalScrollbar(strsbarrect, strSbarValue, 0.05F, 1,0.1F);
		
		ix = ix-60;
		intsbarrect = new Rect(ix, iy, linwidth,linheight);
		intSbarValue = GUI.VerticalScrollbar(intsbarrect, intSbarValue, 0.05F, 1,0.1F);
		
		// Area around both sliders; Update ignores left-drag orbiting while the pointer is inside
		// it.
		sbarrect = new Rect(Screen.width-2*i-20,iy-20, 2*i+20,2*i+40);
		
		ix = Screen.width-i-10;
		iy = iy+i*2+4;
		ambientrect = new Rect(ix, iy, i,i);
		if(GUI.Button(ambientrect, new GUIContent(icon_ambient, "ambient"))){
			strSbarValue -= sbarval;
		}
		
		ix = ix-60;	
		candlerect = new Rect(ix, iy, i,i);
		if(GUI.Button(candlerect, new GUIContent(icon_candle, "candle"))){
			intSbarValue -= sbarval;
		}
		
		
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
		
		//---help
		imagetip(showhelp, help, -50);
		imagetip(showinfo, info, -50);
		imagetip(showscan, scan, -50);
			
	}
		
	public void  OnMouseOver (){
		print("onmouseover");
	}	
	
	/// <summary>
	/// Sets goals only: centres on targethome at distance close and, when homeOnRot, restores the
	/// start angles; Update's easing reaches them.
	/// </summary>
	public void  goHome (){
		target = targethome;
		dddest = close;
		destination = target.renderer.bounds.center;
		if(homeOnRot == true){
			xdest = xdestinit;
			ydest = ydestinit;
			print("goHome rotation = "+ rotation+"\n");
		}
	}
	
	/// <summary>
	/// Moves x/y a fraction f of the way to xdest/ydest, snapping once both are within f degrees;
	/// with f 0.05, a 30 degree gap becomes 28.5.
	/// </summary>
	public void updateRot(float f){
		if(!homeOnRot) return;
		if(xdest == x && ydest == y) return;
		if(Mathf.Abs(xdest-x) < f && Mathf.Abs(ydest-y) < f){
			x = xdest; y = ydest;
			rotation = Quaternion.Euler(y,x,0);
		} else {
			print("updateRot f = "+ f);
			x += (xdest-x) * f;
			y += (ydest-y) * f;
			rotation = Quaternion.Euler(y,x,0);
			print("updateRot dest rotation = "+ rotation + " x = "+x+" y = "+y+"\n");
		}
	}
		
	public void Update (){
		rotateobject = true;
		// Steps of 9 degrees turn the model from 0 to -180 in 20 frames and land exactly, because
		// both goals are multiples of 9.
		if(orot > xrot) orot -= 9;
		else if (orot < xrot) orot += 9;
		else rotateobject = false;
		
		if(rotateobject == true){
			Quaternion rot = Quaternion.Euler(0,0,orot);
			target.rotation = rot;
			// Rotating moves the bounds centre, so the model is shifted until its bounds centre
			// sits on destination again.
			target.position = target.position + (destination - target.renderer.bounds.center);
		}
		
		Vector3 dist = destination - orbitctr;
		float d = dist.magnitude;
		float speed = TSpeed;
		// The step is a twentieth of the gap, so orbitctr closes 5% of the remaining distance each
		// frame: 100 becomes 95, then 90.25.
		speed = d/20.0f;
		Vector3 dist2 = dist.normalized * speed;
		
		if(d < speed || d == 0 || dist2.magnitude == 0){
			orbitctr = destination;
			// wait until speed gets slower and slower to make transition
			float tspeed = 0.02f;
			// With zoomstep 2 the distance closes 4% of its gap per frame and snaps once within
			// 0.04.
			if(Mathf.Abs(dddest - dd) < tspeed*zoomstep) dd = dddest;
			else dd = dd + tspeed*zoomstep*(dddest - dd);
			updateRot (0.05f);
		}
		else{
			orbitctr = orbitctr + dist2;
			// dmag is the fraction of the gap moved this frame, so distance and angles arrive in
			// step with the centre.
			float dmag = dist2.magnitude/dist.magnitude;
			dd = dd + (dddest-dd) * dmag;
			updateRot(dmag);
		}
		
		//---mouse controls to turn camera around angle
		bool doslide = false;
		if(Input.GetKey("l") == true) doslide = true;
		bool mouseGUI = false;
		Vector3 mousePos = Input.mousePosition;
		// Input.mousePosition counts y from the bottom while GUI rects count from the top, so y is
		// flipped before testing sbarrect.
		mousePos.y = Screen.height - mousePos.y ;
		if(sbarrect.Contains(mousePos)) mouseGUI = true;
		
		if(Input.GetMouseButton(0) == true && mouseGUI == false){
			float mousex = Input.GetAxis("Mouse X");
			float mousey = Input.GetAxis ("Mouse Y");
			// Holding l turns a drag into a light move, scaled by 0.05 instead of the orbit's
			// 0.02.
			if(doslide == true){
				if(mousex != 0 || mousey != 0){
					print("mousexy "+ mousex + "/" + mousey );
					if(lightreset == true){
						print("lightreset");
						lightreset = false;
					} else {
						print("move light");
						xl -= mousex * xSpeed * 0.05f;
						yl += mousey * ySpeed * 0.05f;
						rotationl = Quaternion.Euler(yl,xl,0);
					}
				}
			} else {
				x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
				x = ClampAngle(x, xMinLimit, xMaxLimit);
	        	y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
	        	y = ClampAngle(y, yMinLimit, yMaxLimit);
	        	// The goals follow the drag so that updateRot does not pull the view back.
	        	xdest = x;
	        	ydest = y;
	        	rotation =  Quaternion.Euler(y,x,0);
				print("orbitctr = " + orbitctr + "  destination = " + destination);
			}
				
		}
		
		
		// The camera sits dd units behind orbitctr along its view direction, then is lifted to the
		// minimum height.
		Vector3 position = rotation * new Vector3(0,0,-dd) + orbitctr;
		float minheight = minh;
		if(terrainvisible == 1){
			float terrHeight = terrain1.SampleHeight(position);
			if(terrHeight+1 > minheight) minheight = terrHeight+1;
		}
		
		if(position.y < minheight) position.y = minheight;
		
		
	    transform.rotation = rotation;
	    transform.position = position;
		
		
		//---reset light direct
		if(Input.GetKey("r") == true){
			print("reset light");
			xl = 0; yl = 0;
			rotationl = Quaternion.Euler(yl,xl,0);
		}
		cameralight.transform.rotation = rotation * rotationl;
		
		
		//---zoom with mousewheel or q/e
		if(Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKey("q") == true){
			// Scrolling up or holding q raises the goal distance, which zooms out.
			dddest = dddest + zoomstep;
		} else if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKey("e") == true){
			dddest = dddest - zoomstep;
		}
		
		// Rounded to whole units, then clamped to mind..maxd (20..200 by default).
		dddest = Mathf.Clamp(Mathf.RoundToInt(dddest), mind, maxd);
		
		if(Input.GetKeyDown("space") == true){
			print("hit space");
			// Any hit zooms to close and recentres on the current target's bounds; the target
			// changes only when target1 is hit.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				print(hit.transform);
				dddest = close;
				if(hit.transform == target1){
					print("Hit target 1");
					target = target1;
				}
				destination = target.renderer.bounds.center;
			} else print("Hit nothing");
		}
		if(Input.GetKeyDown("home") == true){
			print("hit home");
			goHome();
		}
		
		// pan	
		float panz = pan * dd;
		if(Input.GetKey(KeyCode.DownArrow) == true || Input.GetKey("s") == true){
			print("press down");
			destination = destination + new Vector3(0,panz,0);
		}
		if(Input.GetKey(KeyCode.UpArrow) == true || Input.GetKey("w") == true){
			print("press up");
			destination = destination - new Vector3(0,panz,0);
		}
		Vector3 right = rotation * new Vector3(1,0,0);
		if(Input.GetKey(KeyCode.LeftArrow) == true || Input.GetKey("a") == true){
			print("press left");
			destination = destination + panz * right;
		}
		if(Input.GetKey(KeyCode.RightArrow) == true || Input.GetKey("d") == true){
			print("press right");
			destination = destination - panz * right;
		}
		
		// Lighting is recomputed only on frames where either slider value changed.
		if(intSbarValue != previntSbarValue || strSbarValue != prevstrSbarValue) updateLight();
		previntSbarValue = intSbarValue;
		prevstrSbarValue = strSbarValue;
		
		
	}
	
	/// <summary>
	/// Wraps the angle once by 360 when it is beyond ±360, then clamps it: 370 becomes 10 and -400
	/// becomes -40.
	/// </summary>
	public static float ClampAngle ( float angle ,   float min , float max  ){
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}	
	
}
