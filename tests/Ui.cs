using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NaviSetPull.Tests
{
    /// <summary>
    /// Runs a command of the plug-in as the host does, on a model opened by the stand-in, and answers
    /// each window it shows with the next step. An unexpected window, a failed step or a run past a
    /// minute closes every window and fails the test.
    /// </summary>
    static class Ui
    {
        public const string SampleModel = "sample-model.xml";

        /// <summary>The update check goes through a proxy on this port; nothing listens on port 1.</summary>
        public static int UpdateServerPort = 1;

        public static void Run(string modelFile, string commandId, params Action<Form>[] steps)
        {
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", UpdateServerPort);
            Assert.True(Autodesk.Navisworks.Api.Application.ActiveDocument.TryOpenFile(modelFile));
            var pending = new Queue<Action<Form>>(steps);
            var answered = new HashSet<Form>();
            string failure = null;
            DateTime deadline = DateTime.Now.AddMinutes(1);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (failure == null && DateTime.Now > deadline)
                    failure = "timed out";
                if (top == null || (failure == null && answered.Contains(top)))
                    return;
                if (failure == null && pending.Count == 0)
                    failure = "unexpected window " + top.Text + ": " + string.Join(" ", Controls(top).Select(c => c.Text));
                if (failure != null)
                {
                    top.Close();
                    return;
                }
                answered.Add(top);
                Action<Form> step = pending.Dequeue();
                top.BeginInvoke((Action)(() =>
                {
                    try { step(top); }
                    catch (Exception ex) { failure = ex.ToString(); }
                }));
            };
            timer.Start();
            try { new Main().ExecuteCommand(commandId); }
            finally { timer.Dispose(); }
            if (failure != null)
                Assert.Fail(failure);
            Assert.Empty(pending);
        }

        public static string Model(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<model>" + xml + "</model>");
            return path;
        }

        public static string NewPath(string extension) => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);

        public static void Click(Form form, string text) => Controls(form).OfType<Button>().First(b => b.Text == text).PerformClick();

        public static void Ok(Form form) => Click(form, "OK");

        public static void Cancel(Form form) => Click(form, "Cancel");

        public static Action<Form> Start(int mode, bool alsoXML = false) => form =>
        {
            var window = (DataProgressWindow)form;
            window.modeSelectComboBox.SelectedIndex = mode;
            window.setXMLCheckBox.Checked = alsoXML;
            Click(window, "Start");
        };

        /// <summary>Types the path into the save dialog's file name box and clicks the button.</summary>
        public static Action<Form> SaveAs(string path, string button = "Save") => form =>
        {
            Controls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Click(form, button);
        };

        public static IEnumerable<Control> Controls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
    }
}
