/*
 * Drives the add-in through its key-ins, with a MasterStrings road-design handler over the shipped
 * design file, and checks the text it writes for property panes, snap points, unlocking, dropping
 * MX sections and the handler registry. The key-in tree is loaded once and shared by every test.
 * Each test rereads the design file, registers a fresh handler and selects geometry snapping, so
 * no test sees another's edits or snap mode. Dispose unregisters that handler.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Bentley.Civil.MX;
using Bentley.Internal.MicroStation.Elements;
using MXEH;
using RoadDesign;
using Xunit;

/// <summary>
/// Runs the add-in as the example host joins it, on the shipped design file, read anew for each test.
/// </summary>
public class AddInTests : IDisposable
{
    private static readonly XElement s_keyinTree = Program.LoadAddIn();
    private MasterStrings m_roadDesign;

    public AddInTests()
    {
        m_roadDesign = Program.ReadDesignFile(Path.Combine(AppContext.BaseDirectory, "design.txt"));
        CivilHandlerManager.AddHandler(m_roadDesign);
        Run("MXEH SNAP GEOMETRY");
    }

    public void Dispose()
    {
        // Each test adds a new MasterStrings object, so without this removal the registry would
        // keep every earlier test's handler.
        CivilHandlerManager.RemoveHandler(m_roadDesign);
    }

    private static string[] Run(params string[] keyins)
    {
        StringWriter output = new StringWriter();
        foreach (string keyin in keyins)
        {
            Program.RunKeyin(keyin, s_keyinTree, output);
        }
        // The output of all given key-ins is gathered in one array, and blank lines are dropped,
        // so callers compare only lines that carry text.
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void PropertiesShowEachSectionWithLabelsFromTheResourceAndValuesFromTheFile()
    {
        Assert.Equal(new[] { "General", "  Locked: True", "MX", "  Model Name: DESIGN", "  String Name: MC10", "  Drawing Object: Centreline", "  Subreference: 1" }, Run("properties 1"));
        string[] profile = Run("properties 2");
        Assert.Contains("MX Vertical Profile", profile);
        Assert.Contains("  Origin: 0, 50, 0", profile);
        Assert.Contains("  Is Restricted: True", profile);
        Assert.Contains("  Summit: 120", profile);
        string[] existing = Run("properties 3");
        Assert.Contains("MX Existing Profile", existing);
        Assert.Contains("  Surface Name: GROUND", existing);
        Assert.Contains("  Is Reversed: True", existing);
        Assert.Equal(new[] { "General", "  Locked: True", "Geometry", "  Point 1: 0, -10, 0", "  Point 2: 100, -10, 0" }, Run("properties 4"));
    }

    [Fact]
    public void FilterHidesLevelEverywhereAndGeometryBesideAnMXSection()
    {
        Assert.DoesNotContain(Run("properties 1", "properties 2", "properties 3", "properties 4"), line => line.Contains("Level"));
        // Counts the Geometry headers per element: only element 4 shows one, since elements 1 to 3
        // each carry an MX section and lose Geometry beside it.
        Assert.Equal(new[] { 0, 0, 0, 1 }, new[] { 1, 2, 3, 4 }.Select(id => Run("properties " + id).Count(line => "Geometry" == line)));
    }

    [Fact]
    public void UnlockAllUnlocksTheMXElementsOnly()
    {
        Run("MXEH UNLOCK ALL");
        // Element 4 stays locked because it has no MX record, and the unlock key-in reaches MX
        // elements only.
        Assert.Equal(new[] { false, false, false, true }, ActiveModel.Elements.Select(element => element.IsLocked));
    }

    [Fact]
    public void DropAllRemovesTheMXSections()
    {
        Run("MXEH DROP ALL");
        // Once its MX section is dropped, element 1 shows its own two points, as element 4 does.
        Assert.Equal(new[] { "General", "  Locked: True", "Geometry", "  Point 1: 0, 0, 0", "  Point 2: 100, 10, 0" }, Run("properties 1"));
        Assert.DoesNotContain(Run("properties 2", "properties 3"), line => line.StartsWith("MX"));
    }

    [Fact]
    public void SnapGoesToTheMasterStringOrTheElementsOwnPoints()
    {
        // The master string has a middle point, 50, 2, 0, that the element's own points lack, so
        // the two answers can be told apart.
        string[] master = { "0, 0, 0", "50, 2, 0", "100, 10, 0" };
        string[] own = { "0, 0, 0", "100, 10, 0" };
        Assert.Equal(own, Run("snap 1"));
        Assert.Equal(master, Run("MXEH SNAP MASTER", "snap 1"));
        Assert.Equal(new[] { "0, 50, 0", "100, 55, 0" }, Run("snap 2"));
        Assert.Equal(own, Run("MXEH SNAP GEOMETRY", "snap 1"));
        // Each toggle flips the mode, so two toggles from geometry give master and then geometry
        // again.
        Assert.Equal(master, Run("MXEH SNAP TOGGLE", "snap 1"));
        Assert.Equal(own, Run("MXEH SNAP TOGGLE", "snap 1"));
    }

    [Fact]
    public void LabelsComeFromTheResourceAndAMissingKeyIsMarked()
    {
        Assert.Equal("MX Vertical Profile", MXEHAddIn.GetLocalizedString("LABEL_MXVerticalProfile"));
        Assert.Equal("XX-LABEL_Nothing-XX", MXEHAddIn.GetLocalizedString("LABEL_Nothing"));
    }

    [Fact]
    public void RegistryIsCreatedOnFirstAddHoldsNoDuplicateAndIsNullAfterTheLastRemove()
    {
        // Removing the only handler leaves the registry null, not empty.
        CivilHandlerManager.RemoveHandler(m_roadDesign);
        Assert.Null(CivilHandlerManager.Handlers);
        MasterStrings other = new MasterStrings();
        CivilHandlerManager.AddHandler(m_roadDesign);
        CivilHandlerManager.AddHandler(other);
        // Adding m_roadDesign a second time is ignored, and the first order of adding is kept.
        CivilHandlerManager.AddHandler(m_roadDesign);
        Assert.Equal(new ICivilHandler[] { m_roadDesign, other }, CivilHandlerManager.Handlers);
        CivilHandlerManager.RemoveHandler(m_roadDesign);
        CivilHandlerManager.RemoveHandler(other);
        Assert.Null(CivilHandlerManager.Handlers);
    }

    [Fact]
    public void StringInfoWinsOverAProfileRecord()
    {
        // Gives element 1 element 2's first app-data record alongside its own string record.
        ActiveModel.Elements[0].AppData.Add(ActiveModel.Elements[1].AppData[0]);
        string[] pane = Run("properties 1");
        Assert.Contains("MX", pane);
        Assert.DoesNotContain("MX Vertical Profile", pane);
    }

    [Fact]
    public void WithoutAHandlerThereIsNoMXStringInfo()
    {
        CivilHandlerManager.RemoveHandler(m_roadDesign);
        Assert.DoesNotContain("MX", Run("properties 1"));
        // With no handler to ask, master snapping falls back to the element's own points.
        Assert.Equal(new[] { "0, 0, 0", "100, 10, 0" }, Run("MXEH SNAP MASTER", "snap 1"));
    }
}
