/*
 * Fills the About dialog laid out in InitializeComponent from the running assembly's attributes
 * and version, titles the window after the product, and lets the update button open the update
 * page.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace NaviSetPull
{
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Each of these four attributes must be set on the assembly: GetCustomAttribute gives
            // null for a missing one, and reading its property then throws.
            labelProductName.Text = assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            labelVersion.Text = string.Format("Version {0}", assembly.GetName().Version.ToString());
            labelCopyright.Text = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright;
            labelCompanyName.Text = assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company;
            textBoxDescription.Text = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>().Description;
            Text = "About " + labelProductName.Text;
            // As in the Set Export window, the update button is shown only when a newer version is announced.
            updateButton.Visible = new Utilities().updateAvailable();
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://updates.example/navisettransfer/");
        }
    }
}
