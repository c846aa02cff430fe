// The example host: it does Unity's part for the camera-control scripts. It builds the scene that they expect, puts a
// controller on the camera, plays input read from stdin, one line a frame, and prints what results after each line.
//   dotnet run --project example -- CONTROLLER [field=value ...] < input
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds a fixed scene of named objects and adds the controller named on the command line. It then
/// turns each input line into frames of Input state, and State reads the results back from the
/// scene, the camera, the lights and the GUI.
/// </summary>
public class Host
{
    public readonly MonoBehaviour controller;
    /// <summary>
    /// Every object made by Add, by name. A repeated name replaces the earlier entry. Wire, the
    /// point token and State all look objects up here.
    /// </summary>
    private readonly Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>();
    /// <summary>
    /// Only the placeholder materials that Wire made, so that State can print what SetFloat and
    /// SetTexture stored in them.
    /// </summary>
    private readonly List<Material> materials = new List<Material>();
    /// <summary>
    /// Each suffix names both a shape_ object and a sixsided field mat_&lt;suffix&gt;_tex, and this
    /// order is also the order of the shown= list.
    /// </summary>
    private static readonly string[] Faces = { "ob", "re", "ri", "le", "lo", "up" };

    public static void Main(string[] args)
    {
        Host host = new Host(args);
        string line;
        while ((line = Console.ReadLine()) != null) Console.WriteLine(host.Play(line));
    }

    public Host(string[] args)
    {
        Player.Load();
        // Each face is 0.2 thick and sits at z -5 or 5, the front and back of the 10-deep tablet.
        // Add sets the parent first, so these are world positions.
        GameObject tablet = Add("target1", null, new Vector3(0, 0, 0), new Vector3(40, 60, 10), true);
        Add("obverse", tablet, new Vector3(0, 0, -5), new Vector3(40, 60, 0.2f), false);
        Add("reverse", tablet, new Vector3(0, 0, 5), new Vector3(40, 60, 0.2f), false);
        Add("side", tablet, new Vector3(0, 0, 0), new Vector3(40, 60, 10), false);
        Add("target2", null, new Vector3(80, 0, 0), new Vector3(40, 60, 10), true);
        // The areas lie in a grid on the upper part of the tablet's front; its centre stays free.
        GameObject areas = Add("hitareas", tablet, new Vector3(0, 0, 0), null, false);
        int n = 0;
        foreach (object area in new Translations6().strlist)
        {
            // The areas fill rows of seven. For n = 9 the column is 2 and the row is 1, so x = -18
            // + 12 = -6 and y = 12 + 5 = 17. z -5.5 puts them half a unit in front of the obverse,
            // toward the camera. Every entry of strlist must be a string or the cast throws.
            Add((string)area, areas, new Vector3(-18 + 6 * (n % 7), 12 + 5 * (n / 7), -5.5f), new Vector3(4, 3, 0.5f), true);
            n++;
        }
        GameObject camera = Add("camera1", null, new Vector3(0, 26, -148), null, false);
        // Turning 10 degrees about x tilts the view down. From height 26 and 148 units back, 148 ×
        // tan 10° ≈ 26.1, so the view axis meets the tablet near its centre at the origin.
        camera.transform.rotation = Quaternion.Euler(10, 0, 0);
        camera.AddComponent<Camera>();
        Add("cameralight", null, new Vector3(0, 0, 0), null, false).AddComponent<Light>();
        Add("terrain1", null, new Vector3(0, 0, 0), null, false).AddComponent<Terrain>().height = 30;

        // The class is looked up by its full name in the assembly that holds Translations6. With
        // throwOnError set, an unknown name throws.
        controller = (MonoBehaviour)camera.AddComponent(typeof(Translations6).Assembly.GetType(args[0], true));
        if (controller is valvatra)
        {
            // The view cube: its six faces, the shapes that sixsided fades between.
            Add("viewcube", null, new Vector3(0, -200, 0), null, false);
            foreach (string face in Faces) Add("shape_" + face, null, new Vector3(0, -200, 0), new Vector3(1, 1, 1), false);
            // sixsided must be wired before the loop below reads its mat_ fields. Wire fills each
            // unset one with a placeholder named after the field, and each shape then shows its
            // face's material.
            sixsided faces = (sixsided)camera.AddComponent(typeof(sixsided));
            Wire(faces);
            foreach (string face in Faces)
                scene["shape_" + face].renderer.material = (Material)typeof(sixsided).GetField("mat_" + face + "_tex").GetValue(faces);
            camera.AddComponent(typeof(bmtranslations));
        }
        foreach (string setting in args.Skip(1))
        {
            // A split count of 2 keeps any further '=' in the value. The name must be a public
            // field, and the value is parsed in the invariant culture, so name=1.5 works under any
            // locale.
            string[] pair = setting.Split('=', 2);
            FieldInfo field = controller.GetType().GetField(pair[0]);
            field.SetValue(controller, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
        }
        Wire(controller);
        Player.Play();
    }

    /// <summary>
    /// Only objects given a size get a Renderer, so only they have bounds and can be pointed at.
    /// Every call here that asks for a collider also gives a size, because the ray test reads the
    /// renderer's bounds.
    /// </summary>
    private GameObject Add(string name, GameObject parent, Vector3 position, Vector3? size, bool collider)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = position;
        if (size != null) gameObject.AddComponent<Renderer>().size = size.Value;
        if (collider) gameObject.AddComponent<Collider>();
        scene[name] = gameObject;
        return gameObject;
    }

    // Hands the scene's objects to the component's public fields by name; missing art gets a blank placeholder.
    private void Wire(Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // A field that already holds a value, whether from the component or from a setting, is
            // left alone.
            if (field.GetValue(component) != null) continue;
            // These three names all take the tablet; any other field takes the scene object of its
            // own name.
            string name = field.Name is "targethome" or "objtransform" or "targetbbox" ? "target1" : field.Name;
            Type type = field.FieldType;
            if (scene.TryGetValue(name, out GameObject gameObject))
            {
                // A Component field gets that object's component of the field's type, or null if
                // it has none.
                if (type == typeof(GameObject)) field.SetValue(component, gameObject);
                else if (typeof(Component).IsAssignableFrom(type)) field.SetValue(component, gameObject.transform.GetComponent(type));
            }
            else if (type == typeof(Material) || type == typeof(Texture2D) || type == typeof(Font) || type == typeof(GUISkin)
                || type == typeof(RenderTexture))
            {
                // Texture2D has no parameterless constructor, so it gets 64 by 64. The placeholder
                // takes the field's name, which State prints.
                Object placeholder = type == typeof(Texture2D) ? new Texture2D(64, 64) : (Object)Activator.CreateInstance(type);
                placeholder.name = field.Name;
                if (placeholder is Material material) materials.Add(material);
                field.SetValue(component, placeholder);
            }
        }
    }

    public string Play(string line)
    {
        // Keys, button, axes and scroll start fresh on each line and hold for all its frames. The
        // mouse position carries over from the line before.
        int frames = 1;
        HashSet<string> keys = new HashSet<string>();
        bool button = false;
        float mouseX = 0, mouseY = 0, scroll = 0;
        foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kind = token.Split(':', 2);
            string value = kind.Length > 1 ? kind[1] : "";
            string[] parts = value.Split(',');
            switch (kind[0])
            {
                case "key":
                    // Input compares each frame with the one before. So key:up frames:3 gives
                    // GetKeyDown only in the first frame, and only if the previous line did not
                    // hold up.
                    keys.UnionWith(parts);
                    break;
                case "drag":
                    button = true;
                    goto case "mouse";
                case "mouse":
                    mouseX = Number(parts[0]);
                    mouseY = Number(parts[1]);
                    break;
                case "scroll":
                    scroll = Number(value);
                    break;
                case "click":
                case "hover":
                    // The mouse goes to the centre of the control with this tooltip among those
                    // drawn so far. A rect at 10,20 of size 100,40 gives 60,40, which MouseAt
                    // stores as y = 768 - 40 = 728.
                    Drawn control = GUI.drawn.Find(drawn => drawn.kind == "control" && drawn.tooltip == value);
                    if (control == null) Console.Error.WriteLine("no control with the tooltip " + value + ": " + token);
                    else
                    {
                        MouseAt(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
                        button |= kind[0] == "click";
                    }
                    break;
                case "point":
                    if (!scene.TryGetValue(value, out GameObject target)) Console.Error.WriteLine("no scene object " + value + ": " + token);
                    else Input.mousePosition = Camera.main.WorldToScreenPoint(target.renderer.bounds.center);
                    break;
                case "at":
                    MouseAt(Number(parts[0]), Number(parts[1]));
                    break;
                case "frames":
                    // int.Parse uses the current culture. frames:0 runs no frame and only prints
                    // the state.
                    frames = int.Parse(value);
                    break;
                default:
                    Console.Error.WriteLine("unknown token: " + token);
                    break;
            }
        }
        for (int i = 0; i < frames; i++)
        {
            Input.Next(keys, button);
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
            Input.scrollWheel = scroll;
            Player.Frame();
        }
        return State();
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    private static void MouseAt(float x, float y) => Input.mousePosition = new Vector3(x, Screen.height - y, 0);

    /// <summary>
    /// Adding 0f turns a negative zero into a positive one, so it prints 0.00 rather than -0.00.
    /// </summary>
    private static string Format(params float[] values) => string.Join(",", values.Select(v => (v + 0f).ToString("F2", CultureInfo.InvariantCulture)));

    private static string Format(Vector3 v) => Format(v.x, v.y, v.z);

    /// <summary>
    /// Gives name=value pairs, separated by spaces, in a fixed order. ambient shows only the red
    /// channel, and Camera.main is camera1, the only camera made.
    /// </summary>
    private string State()
    {
        Camera camera = Camera.main;
        Light light = (Light)scene["cameralight"].transform.GetComponent(typeof(Light));
        List<string> state = new List<string>
        {
            "frame=" + Player.frame,
            "camera=" + Format(camera.transform.position),
            "angles=" + Format(camera.transform.eulerAngles),
            "light=" + Format(light.transform.eulerAngles),
            "intensity=" + Format(light.intensity),
            "ambient=" + Format(RenderSettings.ambientLight.r),
            "mask=" + camera.cullingMask,
            "background=" + Format(camera.backgroundColor.r, camera.backgroundColor.g, camera.backgroundColor.b),
            "model=" + Format(scene["target1"].transform.eulerAngles),
            "model2=" + Format(scene["target2"].transform.eulerAngles),
        };
        if (scene.TryGetValue("viewcube", out GameObject viewcube))
        {
            state.Add("viewcube=" + Format(viewcube.transform.eulerAngles));
            state.Add("shown=" + string.Join(",", Faces.Where(face => scene["shape_" + face].active)));
        }
        state.Add("materials=" + string.Join(",", scene.Values
            .Where(gameObject => gameObject.renderer?.material != null)
            .Select(gameObject => gameObject.name + ":" + gameObject.renderer.material.name)));
        state.Add("set=" + string.Join(",", materials.SelectMany(material => material.values.Select(value =>
            material.name + "." + value.Key + ":" + (value.Value is float f ? Format(f) : ((Object)value.Value)?.name)))));
        // Controls are only hit areas and are left out. Images print with their rect; text is
        // quoted with newlines written as \n.
        state.Add("gui=" + string.Join(" | ", GUI.drawn.Where(drawn => drawn.kind != "control").Select(drawn =>
            drawn.kind + ":" + (drawn.image != null
                ? drawn.image.name + "@" + Format(drawn.rect.x, drawn.rect.y, drawn.rect.width, drawn.rect.height)
                : "\"" + drawn.text.Replace("\n", "\\n") + "\""))));
        return string.Join(" ", state);
    }
}
