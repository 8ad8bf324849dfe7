/*
 * Builds small models inline with Ui.Model and runs the set export to check which element lines a
 * selection yields: walking down into descendants and up to an ancestor, recording each element
 * once, reading ID categories under non-English names, and writing nothing when the user cancels.
 */
using System.IO;
using Xunit;
using static NaviSetPull.Tests.Ui;

namespace NaviSetPull.Tests
{
    public class SetSearcherTests
    {
        /// <summary>
        /// Builds the Element ID category with its Value property, the pair the export reads an
        /// element's ID from.
        /// </summary>
        static string Id(int id) => "<category name=\"Element ID\"><property name=\"Value\">" + id + "</property></category>";

        [Fact]
        public void SetsAreWalkedIntoEachElementOnce()
        {
            // Item e, with ID 5, sits above d, so its absence from the output shows that the climb
            // from leaf stops at d.
            string model = Model(
                "<item name='top'>" + Id(1) + "<item name='group' key='group'><item name='b'>" + Id(2) + "<item name='c' key='c'>" + Id(3) + "</item></item></item></item>" +
                "<item name='e'>" + Id(5) + "<item name='d' key='d'>" + Id(4) + "<item name='mid'><item name='leaf' key='leaf' /></item></item></item>" +
                "<item name='bare' key='bare' />" +
                "<selectionset name='NoIds'><select key='bare' /></selectionset>" +
                "<selectionset name='Drill'><select key='group' /></selectionset>" +
                "<selectionset name='Climb'><select key='leaf' /></selectionset>" +
                "<selectionset name='Again'><select key='c' /></selectionset>");
            string dat = NewPath(".dat");
            Run(model, "ID_NaviSet_Export_Button", Ok, Start(1), SaveAs(dat));
            // NoIds and Again (whose elements are already recorded) keep no header; Drill takes the
            // selected group's descendants and its parent; Climb takes the first ancestor with an ID.
            Assert.Equal(new[] { ">Drill", "(2)", "(3)", "(1)", ">Climb", "(4)" }, File.ReadAllLines(dat));
        }

        [Fact]
        public void ElementWithTheLastLocalizedIdCategoryIsRecorded()
        {
            // Both the category and its property carry non-English names, yet ID 7 is still
            // written.
            string model = Model("<item name='c' key='c'><category name='元素 ID'><property name='值'>7</property></category></item>" +
                "<selectionset name='Set'><select key='c' /></selectionset>");
            string dat = NewPath(".dat");
            Run(model, "ID_NaviSet_Export_Button", Ok, Start(1), SaveAs(dat));
            Assert.Equal(new[] { ">Set", "(7)" }, File.ReadAllLines(dat));
        }

        [Fact]
        public void NothingIsWrittenWhenCancelled()
        {
            // Cancel on the non-Revit file alert ends the export before the save dialog shows.
            Run(SampleModel, "ID_NaviSet_Export_Button", Ok, Start(0), Cancel);
            string dat = NewPath(".dat");
            Run(SampleModel, "ID_NaviSet_Export_Button", Ok, Start(1), SaveAs(dat, "Cancel"));
            // The path was typed before Cancel, and NewPath's fresh name rules out an older file,
            // so the file's absence shows the export wrote nothing.
            Assert.False(File.Exists(dat));
        }
    }
}
