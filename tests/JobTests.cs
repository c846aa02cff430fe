using System.Text.RegularExpressions;
using Xunit;
using static Session;

// One test a job of ../shared/JOBS.md, played in the example's scene for each controller whose code does it.
public class JobTests
{
    // Start: at far from the tablet's centre, at the initial angles; light with the camera; then updateLight's values.
    [Theory]
    [InlineData("expotools", "10.00,0.00,0.00", "-257", "0.80", "0.34")]
    [InlineData("valvatra_gorot", "10.00,0.00,0.00", "-257", "0.80", "0.34")]
    [InlineData("valvatra6", "29.35,21.64,3.91", "-513", "0.40", "0.60")]
    [InlineData("valvatra", "29.35,21.64,3.91", "-3585", "0.40", "0.60")]
    public void StartPlacesTheCameraAndLight(string controller, string light, string mask, string ambient, string intensity)
    {
        string state = new Session(controller).Play("");
        // 0,26.05,-147.72 is 150 from the origin and 10 degrees up (147.72 x tan 10 = 26.05),
        // matching the angles 10,0,0.
        Assert.Equal("0.00,26.05,-147.72", Field(state, "camera"));
        Assert.Equal("10.00,0.00,0.00", Field(state, "angles"));
        Assert.Equal(light, Field(state, "light"));
        // -257 is every bit but 256 (1 << 8), the bit TerrainToggles flips.
        Assert.Equal(mask, Field(state, "mask"));
        Assert.Equal("0.00,0.00,0.00", Field(state, "background"));
        Assert.Equal(ambient, Field(state, "ambient"));
        Assert.Equal(intensity, Field(state, "intensity"));
    }

    // A drag turns the camera, clamped, and the view stays where it was dragged.
    [Theory]
    [InlineData("expotools")]
    [InlineData("valvatra_gorot")]
    [InlineData("valvatra6")]
    [InlineData("valvatra")]
    public void DragOrbitsAndStays(string controller)
    {
        Session session = new Session(controller);
        Assert.Equal("80.00,90.00,0.00", Field(session.Play("", "drag:20,-20 frames:3"), "angles"));
        // The 60 more frames check that the view does not drift back after the drag.
        string state = session.Play("frames:60");
        Assert.Equal("80.00,90.00,0.00", Field(state, "angles"));
        // The last argument of Assert.Equal is decimal places, not a tolerance.
        Assert.Equal(150, Distance(state), 2);
    }

    // q / scroll move the distance's goal by zoomstep, held within [mind, maxd].
    [Theory]
    [InlineData("expotools")]
    [InlineData("valvatra_gorot")]
    [InlineData("valvatra6")]
    [InlineData("valvatra")]
    public void ZoomEasesToTheClampedGoal(string controller)
    {
        Session session = new Session(controller);
        // Each Play goes on from the last: 10 frames of q take 150 to 170, 40 more would pass 200
        // and stop there, and 100 frames of scroll down stop at 20.
        Assert.Equal(170, Distance(session.Play("key:q frames:10", "frames:300")), 2);
        Assert.Equal(200, Distance(session.Play("key:q frames:40", "frames:300")), 2);
        Assert.Equal(20, Distance(session.Play("scroll:-1 frames:100", "frames:300")), 2);
    }

    // w moves the orbit centre down by pan x distance, d sideways along the camera's right.
    [Theory]
    [InlineData("expotools")]
    [InlineData("valvatra_gorot")]
    [InlineData("valvatra6")]
    [InlineData("valvatra")]
    public void KeysPanTheOrbitCentre(string controller)
    {
        Session session = new Session(controller + " pan=0.01");
        // pan x distance = 0.01 x 150 = 1.5, so y goes from 26.05 to 24.55; d then takes 1.5 off
        // x.
        Assert.Equal("0.00,24.55,-147.72", Field(session.Play("", "key:w", "frames:300"), "camera"));
        Assert.Equal("-1.50,24.55,-147.72", Field(session.Play("key:d", "frames:300"), "camera"));
    }

    // The home button and the Home key bring back distance close and the initial angles, also after a drag
    // along one axis only.
    [Theory]
    [InlineData("expotools")]
    [InlineData("valvatra_gorot")]
    [InlineData("valvatra6")]
    [InlineData("valvatra")]
    public void HomeComesBack(string controller)
    {
        Session session = new Session(controller);
        string state = session.Play("", "drag:1,-0.5 frames:2", "", "click:home", "frames:300");
        Assert.Equal("10.00,0.00,0.00", Field(state, "angles"));
        Assert.Equal(50, Distance(state), 2);
        // This drag moves only the second value, the one-axis case; q then takes the distance off
        // 150 before Home.
        state = session.Play("drag:0,-0.5 frames:2", "key:q frames:10", "key:home", "frames:300");
        Assert.Equal("10.00,0.00,0.00", Field(state, "angles"));
        Assert.Equal(50, Distance(state), 2);
    }

    // The turn button shows the reverse, and again the obverse.
    [Theory]
    [InlineData("expotools", "0.00,0.00,180.00")]
    [InlineData("valvatra_gorot", "0.00,0.00,180.00")]
    [InlineData("valvatra6", "0.00,171.00,171.00")]
    public void TurnShowsTheReverse(string controller, string reverse)
    {
        Session session = new Session(controller);
        // valvatra is left out here; its turn is played for 61 frames in ValvatraTests.
        Assert.Equal(reverse, Field(session.Play("", "click:turn frames:21"), "model"));
        Assert.Equal("0.00,0.00,0.00", Field(session.Play("", "click:turn frames:21"), "model"));
    }

    // l with a drag moves the light; r puts it back with the camera; after reset the next l-drag is swallowed.
    [Theory]
    [InlineData("expotools")]
    [InlineData("valvatra_gorot")]
    [InlineData("valvatra6")]
    [InlineData("valvatra")]
    public void LightMovesAndResets(string controller)
    {
        Session session = new Session(controller);
        string camera = Field(session.Play(""), "angles");
        Assert.NotEqual(camera, Field(session.Play("key:l drag:1,0"), "light"));
        Assert.Equal(camera, Field(session.Play("key:r"), "light"));
        session.Play("key:l drag:1,0");
        Assert.Equal(camera, Field(session.Play("", "click:reset"), "light"));
        // This first l-drag after reset is the swallowed one; only the next moves the light.
        Assert.Equal(camera, Field(session.Play("key:l drag:1,0"), "light"));
        Assert.NotEqual(camera, Field(session.Play("key:l drag:1,0"), "light"));
    }

    // The tex / shd / lin buttons put their materials on the faces.
    [Theory]
    [InlineData("expotools", "obverse:mat_obv_{0},reverse:mat_rev_{0},side:mat_sid_{0}")]
    [InlineData("valvatra_gorot", "target1:mat_obv_{0},target2:mat_obv_{0}2")]
    [InlineData("valvatra6", "obverse:mat_obv_{0},reverse:mat_rev_{0},side:mat_sid_{0}")]
    [InlineData("valvatra usesixside=true", "obverse:mat_obv_{0},reverse:mat_rev_{0},side:mat_sid_{0},shape_ob:mat_ob_{0},shape_re:mat_re_{0},"
        + "shape_ri:mat_ri_{0},shape_le:mat_le_{0},shape_lo:mat_lo_{0},shape_up:mat_up_{0}")]
    public void RenderModesSetTheMaterials(string controller, string materials)
    {
        Session session = new Session(controller);
        session.Play("");
        // The {0} in each expected list takes the name of the mode clicked.
        foreach (string mode in new[] { "shd", "lin", "tex" })
            Assert.Equal(string.Format(materials, mode), Field(session.Play("click:" + mode, ""), "materials"));
    }

    // Sun raises the intensity, the slider sets it, and updateLight splits it into ambient and light; in line
    // mode the ambient is the intensity, the light 0.1, and the line materials' _b twice the strength.
    [Theory]
    [InlineData("expotools", "0.85", "0.36", "0.55", "0.24", "mat_obv_lin._b:0.60,mat_rev_lin._b:0.60")]
    [InlineData("valvatra_gorot", "0.85", "0.36", "0.55", "0.24", "mat_obv_lin._b:0.60,mat_obv_lin2._b:0.60")]
    [InlineData("valvatra6", "0.43", "0.65", "0.37", "0.55", "mat_obv_lin._b:1.20,mat_rev_lin._b:1.20")]
    [InlineData("valvatra usesixside=true", "0.43", "0.65", "0.37", "0.55", "mat_ob_lin._b:1.20,mat_re_lin._b:1.20,mat_ri_lin._b:1.20,"
        + "mat_le_lin._b:1.20,mat_lo_lin._b:1.20,mat_up_lin._b:1.20,mat_obv_lin._b:1.20,mat_rev_lin._b:1.20")]
    public void LightingFollowsTheSplitRule(string controller, string ambient, string intensity,
        string slidAmbient, string slidIntensity, string lines)
    {
        Session session = new Session(controller);
        string state = session.Play("", "click:sun", "");
        Assert.Equal(ambient, Field(state, "ambient"));
        Assert.Equal(intensity, Field(state, "intensity"));
        state = session.Play("at:920,174 drag:1,0", "");
        Assert.Equal(slidAmbient, Field(state, "ambient"));
        Assert.Equal(slidIntensity, Field(state, "intensity"));
        Assert.Equal("10.00,0.00,0.00", Field(state, "angles"));
        state = session.Play("click:lin");
        // Line mode gives ambient 0.55 and light 0.10 for every controller, whatever the slider's
        // split was.
        Assert.Equal("0.55", Field(state, "ambient"));
        Assert.Equal("0.10", Field(state, "intensity"));
        Assert.Contains(lines, Field(state, "set"));
    }

    // Hovering help / info / scan draws the image centred and at least half the screen wide; a button its tip.
    [Theory]
    [InlineData("expotools")]
    [InlineData("valvatra_gorot")]
    [InlineData("valvatra6")]
    [InlineData("valvatra")]
    public void HoverShowsOverlaysAndTooltips(string controller)
    {
        Session session = new Session(controller);
        session.Play("");
        // 256 + 512 / 2 = 512 and -72 + 912 / 2 = 384 put the image's centre at the middle of a
        // 1024 x 768 screen; 512 is half its width.
        foreach (string image in new[] { "help", "info", "scan" })
            Assert.EndsWith("gui=texture:" + image + "@256.00,-72.00,512.00,912.00", session.Play("hover:" + image));
        Assert.EndsWith("gui=box:\"home\\nposition\"", session.Play("hover:home"));
        Assert.EndsWith("gui=box:\"turn\\nmodel\"", session.Play("hover:turn"));
    }

    // Space over target1 makes it the target at distance close; a miss says so.
    [Theory]
    [InlineData("expotools")]
    [InlineData("valvatra_gorot")]
    public void SpaceFocusesOnTarget1(string controller)
    {
        Session session = new Session(controller + " pan=0.05");
        // a moves the orbit centre off target1 first, so the focus has to move it back.
        session.Play("key:a frames:5", "frames:300");
        Assert.Equal(50, Distance(session.Play("point:target1 key:space", "frames:300")), 2);
        Assert.Contains("Hit target 1", session.printed.ToString());
        session.Play("at:5,5 key:space");
        // EndsWith: the miss must be the last thing printed.
        Assert.EndsWith("Hit nothing\n", session.printed.ToString());
    }

    // nextmodel moves the orbit to target2, and back.
    [Fact]
    public void NextModelSwitchesTargets()
    {
        Session session = new Session("valvatra_gorot");
        // The first distance is measured from 80,0,0 and the second from the origin; both are 150.
        Assert.Equal(150, Distance(session.Play("", "click:nextmodel", "frames:400"), 80), 2);
        Assert.Equal(150, Distance(session.Play("click:nextmodel", "frames:400")), 2);
    }

    // Start loads one mask per area, a blank placeholder named after the missing file.
    [Fact]
    public void StartLoadsTheMasks()
    {
        Session session = new Session("valvatra6");
        // The masks are counted after 30 frames; 28 lines, one per area.
        session.Play("frames:30");
        Assert.Equal(28, Regex.Matches(session.printed.ToString(), "describeTranslation : file://.*/mask_.*\\.jpg").Count);
        // A mask is a blank texture named after its file, so its name shows which area's mask is
        // set.
        Assert.Contains("mat_obv_lin._MainMask1:mask_citySusa", session.Play("key:t point:citySusa", "key:t point:citySusa mouse:1,0"));
    }

    // t held still gives the hint; moving over an area its label, over a layer the ten stacked lines; releasing
    // t hides it.
    [Theory]
    [InlineData("valvatra6")]
    [InlineData("valvatra")]
    public void AreasAreExplained(string controller)
    {
        Session session = new Session(controller);
        session.Play("frames:30");
        Assert.Contains("gui=box:\"Move over the highlighted areas\\n to get the corresponding explanation\"",
            session.Play("key:t point:cityBabylon"));
        // mouse:1,0 is the movement that turns the hint into the area's label.
        Assert.EndsWith("gui=box:\"The city of Babylon\"", session.Play("key:t point:cityBabylon mouse:1,0"));
        string layers = session.Play("key:t point:layer3 mouse:1,0");
        Assert.Contains("gui=box:\"\" | label:\"... ruined cities ...\\n", layers);
        Assert.Contains("... ape, ibex, ostrich, cat, chameleon\\n", layers);
        Assert.EndsWith("on-one knows.\" | box:\"\" | box:\"\"", layers);
        Assert.EndsWith("gui=", session.Play(""));
    }

    // toggleTerrain, called while t goes down, shows the terrain layer and keeps the camera above it; again hides it.
    [Theory]
    [InlineData("expotools", "-1", "-257")]
    [InlineData("valvatra_gorot", "-1", "-257")]
    [InlineData("valvatra6", "-513", "-769")]
    [InlineData("valvatra", "-3585", "-3841")]
    public void TerrainToggles(string controller, string shown, string hidden)
    {
        Session session = new Session(controller);
        session.Play("key:t");
        // toggleTerrain is called by reflection, right after a frame with t down.
        session.host.controller.GetType().GetMethod("toggleTerrain").Invoke(session.host.controller, null);
        string state = session.Play("");
        // Showing sets the 256 bit of mask and hiding clears it: -257 to -1, -769 to -513, -3841
        // to -3585.
        Assert.Equal(shown, Field(state, "mask"));
        Assert.Equal("0.35,0.20,0.08", Field(state, "background"));
        // Only y is checked: 31 keeps the camera above the terrain.
        Assert.StartsWith("0.00,31.00,", Field(state, "camera"));
        session.Play("key:t");
        session.host.controller.GetType().GetMethod("toggleTerrain").Invoke(session.host.controller, null);
        state = session.Play("");
        Assert.Equal(hidden, Field(state, "mask"));
        Assert.Equal("0.09,0.05,0.02", Field(state, "background"));
        Assert.Equal("0.00,26.05,-147.72", Field(state, "camera"));
    }

    // ClampAngle wraps once past +-360, then clamps.
    [Theory]
    [InlineData(typeof(expotools))]
    [InlineData(typeof(valvatra_gorot))]
    [InlineData(typeof(valvatra6))]
    [InlineData(typeof(valvatra))]
    public void ClampAngleWrapsThenClamps(System.Type controller)
    {
        float Clamp(float angle, float min, float max) => (float)controller.GetMethod("ClampAngle").Invoke(null, new object[] { angle, min, max });
        // 370 wraps to 10 and -400 to -40; -800 wraps once to -440 and is then clamped to -90; 100
        // needs no wrap and is clamped to 80.
        Assert.Equal(10, Clamp(370, -90, 90));
        Assert.Equal(-40, Clamp(-400, -90, 90));
        Assert.Equal(-90, Clamp(-800, -90, 90));
        Assert.Equal(80, Clamp(100, -20, 80));
    }
}
