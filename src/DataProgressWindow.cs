/*
 * Modal set-export dialog that shows the update button only when Utilities reports an update and
 * lets the user pick an export mode and the XML option. On Start it passes the progress bar, the
 * checkbox state and the mode index to SetSearcher, then closes.
 */
using System;
using System.Windows.Forms;

namespace NaviSetPull
{
    public partial class DataProgressWindow : Form
    {
        public DataProgressWindow()
        {
            InitializeComponent();
            Utilities u = new Utilities();
            if(u.updateAvailable())
            {
                updateButton.Visible = true;
            }
            else
            {
                updateButton.Visible = false;
            }
            modeSelectComboBox.SelectedIndex = 0;
        }


        private void startButton_Click(object sender, EventArgs e)
        {
            // Disabling the controls keeps the choices fixed while SetSearcher runs and before the
            // window closes.
            startButton.Enabled = false;
            cancelButton.Enabled = false;
            setXMLCheckBox.Enabled = false;

            new SetSearcher(ref progressBar1, setXMLCheckBox.Checked, modeSelectComboBox.SelectedIndex);
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://updates.example/navisettransfer/");
        }
    }
}
