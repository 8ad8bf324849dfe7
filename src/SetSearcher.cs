/*
 * Collects Revit element IDs and source file names from the active Navisworks document, taken
 * either from Timeliner tasks or from saved selection sets. It writes them to a .dat file the user
 * chooses and, optionally, to a matching Navisworks exchange XML file. All of the work happens
 * inside the SetSearcher constructor. A recorder walks the chosen tree and selects each task's or
 * set's items, then IDsearch turns that selection into entries in the shared nSets list. Entries
 * take the form ">name" for a set heading and "(ID)sourcefile" for an element, and both writers
 * read the list back in order. The canceled flag, raised by the non-Revit warning in
 * requestSourceFile, stops the selection-set recorder and skips saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.IO;

using NAV = Autodesk.Navisworks.Api;
using TL = Autodesk.Navisworks.Api.Timeliner;
using DocumentTimeliner = Autodesk.Navisworks.Api.Timeliner.DocumentTimeliner;
using static Autodesk.Navisworks.Api.Timeliner.TimelinerDocumentExtensions;

namespace NaviSetPull
{
    /// <summary>
    /// Constructing an instance runs the whole export, and the fields below are state shared
    /// between the recursive recorders and the lookup helpers.
    /// </summary>
    class SetSearcher
    {
        /// <summary>
        /// Both fields read the document that is active when the object is created. The recorders
        /// replace its CurrentSelection as they go, so afterwards the selection holds the last
        /// processed task or set.
        /// </summary>
        private NAV.Document activeNVDocument = NAV.Application.ActiveDocument;
        private DocumentTimeliner activeNVdoc_timeliner = NAV.Application.ActiveDocument.GetTimeliner();
        /// <summary>
        /// An ordered output list in which a "&gt;name" line opens a set, and each following
        /// "(ID)sourcefile" line belongs to that set until the next "&gt;" line.
        /// </summary>
        private List<string> nSets = new List<string>();
        /// <summary>
        /// thisSet and warnOncePerSet are set for each selection set by CollectionRecorder and read
        /// by requestSourceFile. This lets the non-Revit warning name the set and appear at most
        /// once per set.
        /// </summary>
        private string thisSet;
        private bool warnOncePerSet;
        /// <summary>
        /// Set to true when the user presses Cancel on the non-Revit warning and never reset, so
        /// the instance stops recording selection sets and the constructor skips saving.
        /// </summary>
        private bool canceled;

        /// <summary>
        /// Receives a 0-100 value after each task or set, at every recursion level.
        /// </summary>
        public ProgressBar progress;
        public Utilities utils = new Utilities();

        /// <summary>
        /// A setMode of 0 reads the Timeliner task tree, and any other value reads the saved
        /// selection sets. alsoXML adds an .xml file next to the .dat file. The progress bar is
        /// passed by ref, but only its reference is stored.
        /// </summary>
        public SetSearcher(ref ProgressBar progressBarPass, bool alsoXML, int setMode)
        {
            progress = progressBarPass;

            if (setMode == 0)
                TimelineCollectionRecorder(activeNVdoc_timeliner.Tasks);
            else
                CollectionRecorder(activeNVDocument.SelectionSets.ToSavedItemCollection());

            // If there are no child sets and canceled haven't yet been called, delete the last element in the list
            if (nSets.Count > 0 && nSets.Last().StartsWith(">"))
                nSets.RemoveAt(nSets.Count - 1);      

            // After Cancel nothing is saved, and nSets keeps whatever was recorded.
            if (!canceled)
            {
                SaveFileDialog save = new SaveFileDialog();
                save.Filter = "Dat Files (.dat)|*.dat|All Files (*.*)|*.*";
                save.FilterIndex = 1;
                save.ShowDialog();

                // An empty FileName is treated as no file chosen, and nothing is written.
                if (save.FileName != "")
                {
                    string mypath = save.FileName;

                    // The .dat file is the raw list, one entry per line in the ">name" and
                    // "(ID)sourcefile" forms, and it replaces any existing file at that path.
                    using (StreamWriter outputFile = new StreamWriter(mypath))
                    {
                        if (outputFile != null)
                            foreach (string s in nSets)
                            {
                                outputFile.WriteLine(s);
                            }
                    }

                    if (alsoXML)
                    {
                        // The XML file takes the .dat path with its extension replaced, e.g.
                        // "C:\sets\job.dat" becomes "C:\sets\job.xml".
                        using (StreamWriter outputFile = new StreamWriter(trimExtension(mypath) + ".xml"))
                        {
                            outputFile.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n");
                            outputFile.WriteLine("<exchange xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"http://download.autodesk.com/us/navisworks/schemas/nw-exchange-12.0.xsd\" " + "units=\"ft\">");
                            outputFile.WriteLine("  <selectionsets>");

                            // 10 marks the first condition of a set and 74 the conditions after
                            // it. setOpen tells that a set's block is open and must be closed at
                            // the next set or the end, even when the set holds no element.
                            int currentFlagValue = 10;
                            bool setOpen = false;

                            foreach (string s in nSets)
                            {
                                // A heading first closes the previous set's block if one is open,
                                // then opens a selectionset named after the XML-escaped text that
                                // follows ">".
                                if (s[0] == '>') // New folder
                                {
                                    if (setOpen)
                                        outputFile.WriteLine("\t\t</conditions>\n\t\t<locator>/</locator>\n\t  </findspec>\n\t</selectionset>");

                                    outputFile.Write("\t<selectionset name=\"");

                                    outputFile.Write(SecurityElement.Escape(s.Substring(1)));

                                    outputFile.WriteLine("\">");
                                    outputFile.WriteLine("\t  <findspec mode=\"all\" disjoint=\"0\">");
                                    outputFile.WriteLine("\t\t<conditions>");
                                    currentFlagValue = 10;
                                    setOpen = true;
                                }
                                else if (s[0] == '(') // New element
                                {
                                    // Each element becomes two conditions: the source file must
                                    // equal the text after ")", and the Revit element Id must
                                    // equal the text between "(" and ")". For "(12345)Model.rvt"
                                    // this writes Model.rvt and 12345.
                                    outputFile.WriteLine("\t\t  <condition test=\"equals\" flags=\"" + currentFlagValue.ToString() + "\">");
                                    currentFlagValue = 74;          // For rest of statements
                                    outputFile.WriteLine("\t\t\t<property>");
                                    outputFile.WriteLine("\t\t\t  <name internal=\"LcOaNodeSourceFile\">Source File</name>");
                                    outputFile.WriteLine("\t\t\t</property>");
                                    outputFile.WriteLine("\t\t\t<value>");
                                    outputFile.Write("\t\t\t  <data type=\"wstring\">");

                                    outputFile.Write(SecurityElement.Escape(s.Substring(s.IndexOf(')') + 1))); // Skips past first )

                                    outputFile.WriteLine("</data>");
                                    outputFile.WriteLine("\t\t\t</value>");
                                    outputFile.WriteLine("\t\t  </condition>");
                                    outputFile.WriteLine("\t\t  <condition test=\"equals\" flags=\"10\">");
                                    outputFile.WriteLine("\t\t\t<category>");
                                    outputFile.WriteLine("\t\t\t  <name internal=\"LcRevitData_Element\">Element</name>");
                                    outputFile.WriteLine("\t\t\t</category>");
                                    outputFile.WriteLine("\t\t\t<property>");
                                    outputFile.WriteLine("\t\t\t  <name internal=\"LcRevitPropertyElementId\">Id</name>");
                                    outputFile.WriteLine("\t\t\t</property>");
                                    outputFile.WriteLine("\t\t\t<value>");
                                    outputFile.Write("\t\t\t  <data type=\"int32\">");

                                    // Copies the characters between the leading "(" and the first
                                    // ")", which hold the ID that attemptRecordID stored.
                                    for (int i = 1; i < s.IndexOf(')'); i++)
                                        outputFile.Write(s[i]);

                                    outputFile.WriteLine("</data>");
                                    outputFile.WriteLine("\t\t\t</value>");
                                    outputFile.WriteLine("\t\t  </condition>");
                                }
                            }

                            // Closes the last set, if nSets held one, and the document.
                            if (setOpen)
                                outputFile.WriteLine("\t\t</conditions>\n\t\t<locator>/</locator>\n\t  </findspec>\n\t</selectionset>");
                            // This line is written even when nSets was empty, which gives an
                            // exchange file with no sets.
                            outputFile.WriteLine("  </selectionsets>\n</exchange>");
                        }
                    }
                }
                nSets.Clear(); // The reason this is here is for future computation from XML file idea
            }
        }

        /// <summary>
        /// Walks the Timeliner tasks depth-first, making each task's attached selection the current
        /// selection and adding a "&gt;" heading with the task name. IDsearch records that task's
        /// elements before its child tasks are visited, so a parent's heading and IDs come before
        /// its children's.
        /// </summary>
        void TimelineCollectionRecorder(NAV.SavedItemCollection currentTimelineItemCollection)
        {
            float setsAdded = 0, percentageDone = 0;

            // Looping through Tasks
            foreach (TL.TimelinerTask t in currentTimelineItemCollection)
            {
                // Clearing first means a task whose selection cannot be resolved leaves an empty
                // selection, so its heading gets no element entries.
                activeNVDocument.CurrentSelection.Clear();

                // A task without a usable selection throws here; the exception is swallowed and
                // the task is still listed.
                try
                {
                    activeNVDocument.CurrentSelection.AddRange(t.Selection.GetSelectedItems(activeNVDocument));
                }
                catch
                {
                    // Just search-space, DO NOT COMPUTE
                }
                // DoEvents lets the Navisworks window and the progress bar repaint between tasks.
                Application.DoEvents();

                nSets.Add(">" + t.DisplayName);
                IDsearch();

                if (t.Children.Count > 0) // If it has children, recurse
                {
                    TimelineCollectionRecorder(t.Children);
                }

                setsAdded++;
                // Progress is measured against the task count of the current level only. Inside a
                // child list of 4 tasks the bar runs 25, 50, 75, 100, then drops back (e.g. to 50
                // of 2) when the parent level updates.
                percentageDone = (int)((setsAdded / currentTimelineItemCollection.Count) * 100);
                if (percentageDone > 100)
                    percentageDone = 100;

                progress.Value = (int)percentageDone;
            }
        }

        /// <summary>
        /// Walks the selection-set tree depth-first, recursing into folders and recording only sets
        /// that contain items. Once canceled is set, the remaining items are skipped, although the
        /// loops still run to their end.
        /// </summary>
        void CollectionRecorder(NAV.SavedItemCollection currentItemCollection)
        {
            float setsAdded = 0, percentageDone = 0;
            foreach (NAV.SavedItem s in currentItemCollection)
            {
                if (!canceled)
                {
                    activeNVDocument.CurrentSelection.Clear();

                    // Folders add no heading of their own, so the output is flat: nested sets
                    // appear as top-level set names.
                    if (s.IsGroup) // If it is a folder, recurse on saved item
                    {
                        NAV.FolderItem currentFolder = (NAV.FolderItem)s;
                        CollectionRecorder(currentFolder.Children);
                    }
                    else
                    {
                        // Resolves the set to its items in the document; a set with no items adds
                        // nothing and is passed over like a folder.
                        NAV.ModelItemCollection currentItemsContained = ((NAV.SelectionSet)s).GetSelectedItems();

                        // Empty selection sets act like folders
                        if (!currentItemsContained.IsEmpty) // If it isn't a folder and also not empty -> note so at end of set
                        {
                            // If the previous heading recorded no element, it is still the last
                            // entry and is dropped here, so headings without IDs do not reach the
                            // files. The constructor does the same for the final heading.
                            if (nSets.Count > 0 && nSets.Last().StartsWith(">")) // If the idea of no child sets hadn't been generated from the lines below
                                nSets.RemoveAt(nSets.Count - 1); // Remove folder since it will be an empty set here

                            // These are reset for each set so that requestSourceFile can warn once
                            // for this set.
                            thisSet = s.DisplayName;
                            warnOncePerSet = false;

                            // Look through this set and add ID's to nSets for each part
                            nSets.Add(">" + s.DisplayName);
                            activeNVDocument.CurrentSelection.AddRange(currentItemsContained);
                            Application.DoEvents();
                            IDsearch();
                        }
                    }

                    setsAdded++;
                    // Progress divides by the top-level item count even inside folders. For
                    // example, 5 sets in a folder against 2 top-level items give 50, 100, then 150
                    // and more, which are clamped to 100.
                    percentageDone = (int)((setsAdded / activeNVDocument.SelectionSets.Value.Count) * 100);
                    if (percentageDone > 100)
                        percentageDone = 100;

                    progress.Value = (int)percentageDone;
                }
            }
        }

        /// <summary>
        /// Records the item and every descendant that yields an ID. attemptRecordID ignores items
        /// without one, so the whole subtree is scanned depth-first.
        /// </summary>
        void investigateChildren(NAV.ModelItem currentObject) // Works down within an item to look for child ID's
        {
            attemptRecordID(currentObject);

            foreach (NAV.ModelItem m in currentObject.Children) // Child
            {
                investigateChildren(m);
            }
        }

        /// <summary>
        /// Climbs the ancestors until it finds the first one with an Element ID category and
        /// records only that one. Reaching the root without a match records nothing.
        /// </summary>
        void investigateParent(NAV.ModelItem currentObject) // Works up to the higher parent levels
        {
            if (currentObject.Parent != null)
            {
                if (modelItemHasID(currentObject.Parent))
                {
                    attemptRecordID(currentObject.Parent);
                }
                else
                {
                    investigateParent(currentObject.Parent);
                }
            }
        }

        /// <summary>
        /// Only looks at whether Children has a first entry, without counting the children.
        /// </summary>
        bool modelItemHasChildren(NAV.ModelItem item)
        {
            if (item.Children.First == null)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true once any localized "Element ID" category name has been found.
        /// </summary>
        bool modelItemHasID(NAV.ModelItem item)
        {
            // Returns true on the loop pass after a category is found, or through the final check
            // when the match was the last name. A lookup that throws counts as not found.
            NAV.PropertyCategory modelElementID = null;

            foreach (string s in utils.ElementIDLangList)
            {
                if (modelElementID == null)
                {                 
                    try
                    {
                        modelElementID = item.PropertyCategories.FindCategoryByDisplayName(s);
                    }
                    catch
                    { }
                }
                else
                    return true;
            }
            return modelElementID != null;
        }

        /// <summary>
        /// Finds the Element ID category under any of its localized names, then its value property
        /// the same way, and returns the trimmed value text. Any failure ends in the outer catch
        /// and returns "": no category, no property, or text shorter than 14 characters.
        /// attemptRecordID reads "" as no ID.
        /// </summary>
        string requestIDNumber(NAV.ModelItem selectedObj)
        {
            try
            {
                NAV.PropertyCategory curCategory = null;
                
                // The break runs on the pass after a match, so the first localized name that finds
                // a category wins; the property loop below works the same way.
                foreach (string s in utils.ElementIDLangList)
                {
                    if (curCategory != null)
                        break;
                    try
                    {
                        curCategory = selectedObj.PropertyCategories.FindCategoryByDisplayName(s);
                    }
                    catch
                    {}
                }
                
                NAV.DataProperty id = null;

                foreach (string s in utils.ValueLangList)
                {
                    if (id != null)
                        break;
                    try
                    {
                        id = curCategory.Properties.FindPropertyByDisplayName(s);
                    }
                    catch
                    {}
                }

                // The first 14 chars of the value's text are skipped, the rest is the actual ID number
                return id.Value.ToString().Substring(14);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the Source File property of the Item category by its localized names and shows the
        /// non-Revit warning when needed. It returns the text with its first 14 characters dropped,
        /// or "" when the text is shorter than that or could not be read.
        /// </summary>
        string requestSourceFile(NAV.ModelItem selectedObj)
        {
            string sourceFileTitle = "";

            try
            {
                NAV.PropertyCategory curCategory = null;
                
                foreach (string s in utils.ItemLangList)
                {
                    if (curCategory != null)
                        break;
                    try
                    {
                        curCategory = selectedObj.PropertyCategories.FindCategoryByDisplayName(s);
                    }
                    catch
                    { }
                }
                
                NAV.DataProperty sourceFileProp = null;

                foreach (string s in utils.SourceFileLangList)
                {
                    if (sourceFileProp != null)
                        break;
                    try
                    {
                        sourceFileProp = curCategory.Properties.FindPropertyByDisplayName(s);
                    }
                    catch
                    { }
                }

                sourceFileTitle = sourceFileProp.Value.ToString();
            }
            catch (Exception) // Some elements don't have a requestable sourcefile?
            { }

            // The warning fires only for a non-empty source that ends in neither "nwc" nor "rvt",
            // and only once per set. Pressing Cancel sets canceled. The inner checks repeat the
            // outer ones.
            if (!sourceFileTitle.EndsWith("nwc") && !warnOncePerSet && sourceFileTitle != "")
            {
                if (!sourceFileTitle.EndsWith("rvt"))
                {
                    if (!warnOncePerSet && sourceFileTitle != "")
                    {
                        DialogResult result1 = MessageBox.Show(NAV.Application.Gui.MainWindow, "Non-Revit file \"" + sourceFileTitle.Substring(14) + "\" detected.\nSet \"" + thisSet + "\" will be incomplete or empty.", "File Type Alert", MessageBoxButtons.OKCancel);
                        warnOncePerSet = true;
                        if (result1 == DialogResult.Cancel)
                            canceled = true;
                    }
                }
            }

            return sourceFileTitle.Length >= 14 ? sourceFileTitle.Substring(14) : "";
        }

        /// <summary>
        /// Records an item as "(ID)sourcefile" only when it has an ID. The whole of nSets is
        /// scanned for an equal entry, so an element already listed under an earlier set or task is
        /// not listed again under a later one.
        /// </summary>
        void attemptRecordID(NAV.ModelItem selectedObject)
        {
            string ID = requestIDNumber(selectedObject);

            if (ID != "")
            {
                string SF = requestSourceFile(selectedObject);

                bool repeat = false;
            
                foreach (string s in nSets)
                {
                    if (s == "(" + ID + ")" + SF)
                        repeat = true;
                }

                if (!repeat)
                    nSets.Add("(" + ID + ")" + SF);
            }
        }

        /// <summary>
        /// Turns the current selection into entries. Items with children are drilled down and their
        /// parent is recorded too. Leaf items with an ID are recorded directly, and leaf items
        /// without one are resolved to their nearest ancestor that has an ID.
        /// </summary>
        void IDsearch()
        {
            foreach (NAV.ModelItem m in activeNVDocument.CurrentSelection.SelectedItems)
            {
                if (modelItemHasChildren(m)) // If it has children (Layer)
                {                 
                    investigateChildren(m); // Recursively drill down looking for Element child IDs
                    // For a root item the parent is null. requestIDNumber's catches turn that into
                    // "", so nothing is recorded.
                    attemptRecordID(m.Parent); // Also record the higher layer ID
                }
                else if (modelItemHasID(m))
                {
                    attemptRecordID(m);
                }
                else // This is what one is when they are being encompassed (blue)
                {
                    investigateParent(m); // Recursively drill up looking for Element parent IDs
                } 
            }
        }

        /// <summary>
        /// Returns the text before the last period, e.g. "C:\out\sets.dat" gives "C:\out\sets".
        /// With no period, LastIndexOf gives -1 and the result is "".
        /// </summary>
        string trimExtension(string fileLocation)
        {
            string returnString = "";
            int lastPeriod = fileLocation.LastIndexOf(".");

            for (int i = 0; i < lastPeriod; i++)
            {
                returnString += fileLocation[i].ToString();
            }

            return returnString;
        }
    }
}
