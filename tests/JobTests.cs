/*
 * Runs whole plug-in commands on the sample model through Ui.Run and checks the files they write
 * or the label they show. The answers in each Run must follow the order in which the command opens
 * its windows: Run fails on a window with no answer left and asserts that every answer was used,
 * so an added or dropped dialog breaks these tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static NaviSetPull.Tests.Ui;

namespace NaviSetPull.Tests
{
    public class JobTests
    {
        [Fact]
        public void SetExportAsListedWritesSavedSets()
        {
            string dat = NewPath(".dat");
            // The update proxy stays on port 1 here, so nothing answers the update check and the
            // leading Ok dismisses its version-file message; Start(1) picks the as-listed mode.
            Run(SampleModel, "ID_NaviSet_Export_Button", Ok, Start(1), SaveAs(dat));
            Assert.Equal(new[] { ">Walls", "(316548)Tower.rvt", ">Frame", "(316590)Tower.rvt", ">Openings", "(317001)Tower.rvt" }, File.ReadAllLines(dat));
        }

        [Fact]
        public void SetExportByTimelineTasksWritesTasksInTreeOrder()
        {
            string dat = NewPath(".dat");
            // The fence comes from a non-Revit file: the alert is answered OK and the walk goes on.
            Run(SampleModel, "ID_NaviSet_Export_Button", Ok, Start(0), Ok, SaveAs(dat));
            // In this mode a task with no element lines of its own still keeps its header, as
            // Build Level 1 shows.
            Assert.Equal(new[] { ">Build Level 1", ">Walls", "(316548)Tower.rvt", ">Doors", "(317001)Tower.rvt", ">Fence", "(42)Site.dwg" }, File.ReadAllLines(dat));
        }

        [Fact]
        public void SetExportAlsoWritesSearchSetXmlBesideTheDat()
        {
            string dat = NewPath(".dat");
            Run(SampleModel, "ID_NaviSet_Export_Button", Ok, Start(1, alsoXML: true), SaveAs(dat));
            XElement sets = XDocument.Load(Path.ChangeExtension(dat, ".xml")).Root.Element("selectionsets");
            Assert.Equal(new[] { "Walls", "Frame", "Openings" }, sets.Elements("selectionset").Select(s => (string)s.Attribute("name")));
            // Each recorded element adds two data values, its source file name and then its ID.
            Assert.Equal(new[] { "Tower.rvt", "316548", "Tower.rvt", "316590", "Tower.rvt", "317001" }, sets.Descendants("data").Select(d => d.Value));
            // A task with no IDs is closed as an empty set before the next one; no set at all gives no set.
            Run(SampleModel, "ID_NaviSet_Export_Button", Ok, Start(0, alsoXML: true), Ok, SaveAs(dat = NewPath(".dat")));
            sets = XDocument.Load(Path.ChangeExtension(dat, ".xml")).Root.Element("selectionsets");
            Assert.Equal(new[] { "Build Level 1", "Walls", "Doors", "Fence" }, sets.Elements("selectionset").Select(s => (string)s.Attribute("name")));
            Run(Model(""), "ID_NaviSet_Export_Button", Ok, Start(0, alsoXML: true), SaveAs(dat = NewPath(".dat")));
            Assert.Empty(XDocument.Load(Path.ChangeExtension(dat, ".xml")).Root.Element("selectionsets").Elements());
        }

        [Fact]
        public void TimeLinerExportWritesTasksRescaledTo1000()
        {
            string tln = NewPath(".tln");
            // No Ok comes first, because this command shows only the save dialog.
            Run(SampleModel, "ID_NaviSet_TimeLine_Button", SaveAs(tln));
            string[] lines = File.ReadAllLines(tln);
            Assert.Equal("<Simulation Timeline>", lines[0]);
            // After the header line, each task is one tab-separated line: start, end, name, then
            // task type.
            string[][] keys = lines.Skip(1).Select(l => l.Split('\t')).ToArray();
            Assert.Equal(new[] { "Build Level 1", "Walls", "Doors", "Fence" }, keys.Select(k => k[2]));
            Assert.Equal(new[] { "Construct", "Construct", "Construct", "Temporary" }, keys.Select(k => k[3]));
            // From 23 February (0) to 30 March (1000); the walls' actual start, 4 March, wins over the planned one.
            Assert.Equal(new[] { "200", "1000", "257", "657", "0", "200" }, new[] { keys[0][0], keys[0][1], keys[1][0], keys[1][1], keys[3][0], keys[3][1] }.Select(v => Math.Round(float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToString()));
        }

        [Fact]
        public void AboutShowsTheAssemblyVersion()
        {
            string version = null;
            Run(SampleModel, "ID_About_Button", Ok, form =>
            {
                // The label is read inside the step while the dialog is still open, and Ok then
                // closes it so the command can return.
                version = ((AboutBox)form).labelVersion.Text;
                Ok(form);
            });
            Assert.Equal("Version " + typeof(AboutBox).Assembly.GetName().Version, version);
        }
    }
}
