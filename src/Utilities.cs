/*
 * Holds the localized category and property names that SetSearcher tries in turn, so its lookups
 * work in several Navisworks UI languages. Also provides a version check that compares this
 * assembly's version with a number downloaded from an update server.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Net;
using System.IO;
using NAV = Autodesk.Navisworks.Api;

namespace NaviSetPull
{
    class Utilities
    {
        /// <summary>
        /// Each array is tried in order and the first name that resolves wins, so a UI language is
        /// only supported if its display name is in the list.
        /// </summary>
        public string[] ElementIDLangList = new string[] { "Element ID", "ID d'élément", "Element-ID", "ID elemento", "要素ID", "요소 ID", "ID объекта", "元素 ID" };
        public string[] ValueLangList = new string[] { "Value", "Valeur", "Valor", "Wert", "Valore", "値", "값", "Значение", "值" };
        public string[] ItemLangList = new string[] { "Item", "Elément", "Elemento", "항목", "Элемент", "项目", "項目", "Element" };
        public string[] SourceFileLangList = new string[] { "Source File", "Fichier source", "Archivo de origen", "Quelldatei", "File sorgente", "ソースファイル", "소스 파일", "Файл источника", "源文件", "來源檔案" };

        public bool updateAvailable()
        {
            var version = string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());

            WebClient wc = new WebClient();
            // If the download fails, a message is shown and "0" is kept, so no update is reported.
            string currentVersion = "0";

            try
            {
                using (wc)
                using (StreamReader reader = new StreamReader(wc.OpenRead("http://updates.example/navisettransferupdates/currentVersion.txt")))
                    currentVersion = reader.ReadToEnd();
            }
            catch (Exception)
            {
                MessageBox.Show("Version file is either missing or the server is down. Contact me at support@updates.example if the problem persists.");
            }

            double thisVersion = Convert.ToDouble(trimPeriods(version, 2).Substring(8), CultureInfo.InvariantCulture);

            if (Convert.ToDouble(currentVersion, CultureInfo.InvariantCulture) > thisVersion)
            {
                return true;
            }

            return false;
        }

        private string trimPeriods(string versionNumber, int iterations)
        {
            int lastPeriod;
            string returnString;

            for (int i = 0; i < iterations; i++)
            {
                returnString = "";

                lastPeriod = versionNumber.LastIndexOf(".");

                for (int j = 0; j < lastPeriod; j++)
                {
                    returnString += versionNumber[j].ToString();
                }
                for (int j = lastPeriod + 1; j < versionNumber.Length; j++)
                {
                    returnString += versionNumber[j].ToString();
                }

                versionNumber = returnString;
            }
            return versionNumber;
        }
    }
}
