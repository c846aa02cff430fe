using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays input lines in the example's scene; keeps what the scripts printed, and reads the host's state lines.
public class Session
{
    public readonly Host host;
    public readonly StringWriter printed = new StringWriter();

    // The example's command line: CONTROLLER [field=value ...].
    public Session(string args)
    {
        host = new Host(args.Split(' '));
    }

    // Plays the lines and gives the state after the last.
    public string Play(params string[] lines)
    {
        // Console.Out is swapped for the whole process, hence no parallel tests; the finally puts
        // it back even when a line throws.
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try
        {
            string state = null;
            foreach (string line in lines) state = host.Play(line);
            return state;
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    /// <summary>
    /// A key that is absent gives an empty string.
    /// </summary>
    public static string Field(string state, string key) => Regex.Match(state, @"(?<=\b" + key + @"=)\S*").Value;

    /// <summary>
    /// x, y, z is the point measured from, the origin by default.
    /// </summary>
    public static float Distance(string state, float x = 0, float y = 0, float z = 0)
    {
        float[] p = Field(state, "camera").Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        return MathF.Sqrt((p[0] - x) * (p[0] - x) + (p[1] - y) * (p[1] - y) + (p[2] - z) * (p[2] - z));
    }
}
