/*
 * Exports the active document's TimeLiner tasks to a tab-separated .tln file, all within the
 * constructor. DumpTask walks the task tree depth-first and adds a key to keyList for each task
 * that has both a start and an end. The constructor then finds the earliest start and latest end,
 * rescales every key into 0 to 1000, asks for a file name, and writes the configHeader lines, a
 * marker line and one line per key. Both lists are cleared at the end.
 */
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Timeliner;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace NaviSetPull
{
    public class DumpTimeLinerTasks
    {
        /// <summary>
        /// Read when the object is created, so it reflects whichever document is main at that
        /// moment.
        /// </summary>
        private DocumentTimeliner doc_timeliner = Autodesk.Navisworks.Api.Application.MainDocument.GetTimeliner();
        public List<string> configHeader = new List<string>();
        public List<AnimationKey> keyList = new List<AnimationKey>();

        public DumpTimeLinerTasks()
        {
            
            foreach (TimelinerTask task in doc_timeliner.Tasks)
            {
                DumpTask(task, 0);
            }

            // Local variables
            float scale = 1000;
            float maxEndT = returnLargest(keyList);
            float minStartT = returnSmallest(keyList);
            // With every key at one instant there is no span, so each key rescales to 0.
            float nTime = maxEndT != minStartT ? maxEndT - minStartT : 1;

            foreach (AnimationKey key in keyList)
            {
                // Rescales each key into 0 to 1000. With minStartT 2.0 and maxEndT 6.0, a key
                // running 3.0 to 4.0 becomes 250 to 500.
                float _start = (key.getStart() - minStartT) / nTime * scale;
                float _end = (key.getEnd() - minStartT) / nTime * scale;
                key.setStart(_start);
                key.setEnd(_end);
            }

            // If the dialog is cancelled, FileName stays empty and nothing is written, though the
            // keys have already been rescaled.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog
            {
                Filter = "Tln Files (.tln)|*.tln|All Files (*.*)|*.*",
                FilterIndex = 1
            };
            saveFileDialog1.ShowDialog();
            string fileName = saveFileDialog1.FileName;
            if (fileName != "")
            {
                using (StreamWriter writer = new StreamWriter(fileName))
                {
                    foreach (string header in configHeader)
                    {
                        writer.WriteLine(header);
                    }
                    // The marker line separates the header lines from the key lines.
                    writer.WriteLine("<Simulation Timeline>");
                    int ItemCount = keyList.Count;
                    for (int i = 0; i < ItemCount; i++)
                    {
                        writer.WriteLine(keyList[i].getFormattedData());
                    }
                }
            }
            // Reset the Data
            configHeader.Clear();
            keyList = new List<AnimationKey>();
        }

        private void DumpTask(TimelinerTask task, uint level)
        {
            // DateTime ticks count 100-nanosecond steps from year 1, around 6.3e17 for present
            // dates. Scaling by 1e-15 gives values near 630, and only their differences matter
            // once the constructor rescales them.
            float tickScale = 1.0E-15f;
            float _start = -1;
            float _end = -1;

            // Reading Value on an empty nullable date throws, which is how a missing actual date
            // falls through to the planned one.
            try {
                _start = task.ActualStartDate.Value.Ticks * tickScale;
            } catch(System.Exception) {
                try {
                    _start = task.PlannedStartDate.Value.Ticks * tickScale;
                } catch(System.Exception) {
                    // Fail silently.
                }
            }

            try {
                _end = task.ActualEndDate.Value.Ticks * tickScale;
            } catch(System.Exception) {
                try {
                    _end = task.PlannedEndDate.Value.Ticks * tickScale;
                } catch(System.Exception) {
                    // Fail Silently.
                }
            }

            // -1 marks a date that neither the actual nor the planned field supplied; such a task
            // gets no key, yet its children are still visited below.
            if (_start != -1 && _end != -1)
            {
                AnimationKey key = new AnimationKey(_start, _end, task.DisplayName, task.SimulationTaskTypeName);
                keyList.Add(key);
            }
            foreach(TimelinerTask subTask in task.Children)
            {
                DumpTask(subTask, level + 1);
            }
        }
        
        /// <summary>
        /// Collects every key's end, sorts them and takes the last, giving the latest end.
        /// </summary>
        private float returnLargest(List<AnimationKey> kList)
        {
            List<float> valueList = new List<float>();
            if(kList.Count > 0)
            {
                foreach(AnimationKey key in kList)
                {
                    valueList.Add(key.getEnd());
                }
                valueList.Sort();
                return valueList[valueList.Count -1];
            }
            // An empty list gives 0, and there is then no key to scale.
            return 0;
        }

        private float returnSmallest(List<AnimationKey> kList)
        {
            List<float> valueList = new List<float>();
            if(kList.Count > 0)
            {
                foreach(AnimationKey key in kList)
                {
                    valueList.Add(key.getStart());
                }
                valueList.Sort();
                return valueList[0];
            }
            return 0;
        }
    }

}
