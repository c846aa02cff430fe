using Xunit;
using static Session;

// The jobs whose paths in valvatra differ from the other controllers'.
public class ValvatraTests
{
    // target1 and the viewcube half-turn about axes[0]; the front flips, and only the front is explained.
    [Fact]
    public void TurnFlipsTheFront()
    {
        Session session = new Session("valvatra");
        string state = session.Play("", "click:turn frames:61");
        Assert.Equal("0.00,180.00,180.00", Field(state, "model"));
        Assert.Equal("0.00,180.00,180.00", Field(state, "viewcube"));
        // With the reverse in front, t over an area draws nothing.
        Assert.EndsWith("gui=", session.Play("key:t point:cityBabylon"));
        state = session.Play("", "click:turn frames:61");
        Assert.Equal("0.00,0.00,0.00", Field(state, "model"));
        Assert.Contains("gui=box:\"Move over the highlighted areas", session.Play("key:t point:cityBabylon"));
    }

    // With damiaan the scan button and the render-mode buttons are gone; help takes scan's place.
    [Fact]
    public void DamiaanHasNoScanOrRenderButtons()
    {
        Session session = new Session("valvatra damiaan=true");
        session.Play("");
        Assert.EndsWith("gui=", session.Play("hover:scan"));
        // 981,725 is where help is drawn with damiaan on, scan's place.
        Assert.EndsWith("gui=texture:help@256.00,-72.00,512.00,912.00", session.Play("at:981,725"));
        // The materials hold no shd after clicking there, as the button is gone.
        Assert.DoesNotContain("shd", Field(session.Play("", "click:shd", ""), "materials"));
    }

    // An arrow turns the model and the viewcube a quarter about the current axes; sixsided fades from the old
    // front shape to the new one, switching half way; the axes are updated after.
    [Fact]
    public void ViewCubeArrowsTurnAQuarter()
    {
        Session session = new Session("valvatra usesixside=true");
        string state = session.Play("", "click:vright frames:10");
        Assert.Equal("ob", Field(state, "shown"));
        // Ten frames in, ob is still shown and fading (_f 0.40) while ri has not begun.
        Assert.StartsWith("mat_ob_tex._f:0.40,mat_ri_tex._f:0.00", Field(state, "set"));
        state = session.Play("frames:30");
        Assert.Equal("0.00,90.00,0.00", Field(state, "model"));
        Assert.Equal("0.00,90.00,0.00", Field(state, "viewcube"));
        Assert.Equal("ri", Field(state, "shown"));
        Assert.StartsWith("mat_ob_tex._f:0.00,mat_ri_tex._f:1.00", Field(state, "set"));
        Assert.Contains("set new axes = (0.0, 0.0, -1.0),(0.0, 1.0, 0.0),(1.0, -0.0, -0.0)", session.printed.ToString());
        // A second vright goes on from ri to re.
        Assert.Equal("re", Field(session.Play("", "click:vright frames:40"), "shown"));
    }

    // Play runs the tour at constant speed and it ends by itself; Escape stops it, also between
    // its steps.
    [Fact]
    public void PlayRunsTheDemoTour()
    {
        Session session = new Session("valvatra");
        // After 100 frames the distance is 130 to 1 decimal place; 600 more reach 320,180, and 600
        // after that the home view.
        Assert.Equal(130, Distance(session.Play("", "click:play", "frames:100")), 1);
        Assert.Equal("320.00,180.00,0.00", Field(session.Play("frames:600"), "angles"));
        string state = session.Play("frames:600");
        Assert.Equal("10.00,0.00,0.00", Field(state, "angles"));
        Assert.Equal(50, Distance(state), 2);
        int printed = session.printed.ToString().Length;
        // q after the end must print no playmode line, so the tour has stopped by itself.
        session.Play("key:q frames:5");
        Assert.DoesNotContain("playmode", session.printed.ToString().Substring(printed));

        session = new Session("valvatra");
        // Escape comes 60 frames in, before the tour's steps are done; home is still reached.
        state = session.Play("", "click:play", "frames:60", "key:escape", "frames:300");
        Assert.Equal("10.00,0.00,0.00", Field(state, "angles"));
        Assert.Equal(50, Distance(state), 2);
    }
}
