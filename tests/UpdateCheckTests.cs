/*
 * Serves a version file from a fresh temporary folder with UpdateServer, points Ui's update proxy
 * at it, and opens the set export to read whether its Update Available button is visible. Each
 * test gets its own server from the constructor; Dispose stops it and puts the port back to 1, so
 * later tests find nothing answering.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static NaviSetPull.Tests.Ui;

namespace NaviSetPull.Tests
{
    public class UpdateCheckTests : IDisposable
    {
        readonly string versionFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "navisettransferupdates", "currentVersion.txt");
        readonly TcpListener server;

        public UpdateCheckTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(versionFile));
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint; the
            // root is the GUID folder, so a request for /navisettransferupdates/currentVersion.txt
            // reaches the file whatever host it names.
            server = UpdateServer.Start(0, Path.GetDirectoryName(Path.GetDirectoryName(versionFile)));
            UpdateServerPort = ((IPEndPoint)server.LocalEndpoint).Port;
        }

        public void Dispose()
        {
            server.Stop();
            UpdateServerPort = 1;
        }

        bool SetExportShowsUpdateButton(params Action<Form>[] before)
        {
            bool shown = false;
            Run(SampleModel, "ID_NaviSet_Export_Button", before.Append(form =>
            {
                // Single requires exactly one control with this text, and Cancel then closes the
                // window.
                shown = Controls(form).Single(c => c.Text == "Update Available").Visible;
                Cancel(form);
            }).ToArray());
            return shown;
        }

        [Fact]
        public void UpdateButtonShowsOnlyForANewerVersion()
        {
            File.WriteAllText(versionFile, "1.1");
            Assert.True(SetExportShowsUpdateButton());
            File.WriteAllText(versionFile, "0.9");
            Assert.False(SetExportShowsUpdateButton());
            // Under a culture that writes a decimal comma, the versions still read with a point.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The old culture is put back in finally, so a failed check can't leave later tests
            // under de-DE.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            File.WriteAllText(versionFile, "1.1");
            try { Assert.True(SetExportShowsUpdateButton()); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void UpdateButtonHidesWhenNothingAnswers()
        {
            server.Stop();
            // Ok answers the "Version file is either missing..." message.
            Assert.False(SetExportShowsUpdateButton(Ok));
        }
    }
}
