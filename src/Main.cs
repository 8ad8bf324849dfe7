/*
 * Registers a Navisworks command plugin with a ribbon tab and three buttons, and routes each
 * button's command id to its action: the set export dialog, the TimeLiner export or the about box.
 */
namespace NaviSetPull
{
    using Autodesk.Navisworks.Api;
    using Autodesk.Navisworks.Api.Plugins;
    using System.Windows.Forms;

    [Plugin("NaviSet Transfer", "JALVATOR")]
    [RibbonLayout("NaviSetTransfer.xaml")]
    [RibbonTab("ID_NaviSetTab",
     DisplayName = "NaviSet Transfer")]
    [Command("ID_NaviSet_Export_Button",
     DisplayName = "Set Export",
     ToolTip = "Export the sets in the NaviSet format.",
     LargeIcon = "NaviSetExport.ico")]
    [Command("ID_NaviSet_TimeLine_Button",
     DisplayName = "TimeLiner Export",
     ToolTip = "Export to the NaviSet time line format.",
     LargeIcon = "TimeLinerExport.ico")]
    [Command("ID_About_Button",
     DisplayName = "About",
     ToolTip = "Learn about this plugin and check for updates.",
     LargeIcon = "NaviSetAbout.ico"
     )]
    class Main : CommandHandlerPlugin
    {


        /// <summary>
        /// Each command runs synchronously, and the two dialogs are modal, so the call returns only
        /// once they close.
        /// </summary>
        public override int ExecuteCommand(string commandId, params string[] parameters)
        {
            switch (commandId)
            {
                case "ID_NaviSet_Export_Button":
                    // The set export itself starts only if the user presses Start in this window.
                    DataProgressWindow myWindow = new DataProgressWindow();
                    myWindow.ShowDialog();
                    break;
                case "ID_NaviSet_TimeLine_Button":
                    // The constructor does the whole TimeLiner export, including the save dialog.
                    new DumpTimeLinerTasks();
                    break;
                case "ID_About_Button":
                    AboutBox a = new AboutBox();
                    a.ShowDialog();
                    break;
                default:
                    break;
            }
            // Returns 0 for every id, including ones that no case matches.
            return 0;
        }
    }
}
