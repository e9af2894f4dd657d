/*
 * Loads an XML file from a fixed folder under local application data, lets callers read or replace
 * the text of named elements inside the root's children by index, and saves it back to that
 * folder. LoadFile must run first, as it sets the document, the folder and Nodelist.
 */
using System;
using System.Xml;
using System.Text.RegularExpressions;

namespace PribeTro
{
    class xmlFunction
    {
        private XmlDocument xmlDoc;
        public XmlNodeList Nodelist;
        private string strGeoPath = "";

        public void LoadFile(string strName)
        {
            // "System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)"指返回本機應用程式數據目錄的完全標準化路徑。
            string myPath = System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.LocalApplicationData);

            //建立XmlDocument物件
            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            strGeoPath = myPath + "\\ZalnoLix\\PribeTro Zenith15_25\\";
            //自動取得XML檔
            xmlDoc.Load(strGeoPath + strName);
            //Load 'root' element
            Nodelist = xmlDoc.DocumentElement.ChildNodes;
        } 

        public void SetValue(int index, string strName, string strValue)
        {
            string strWd;
            strWd = GetFields(strValue);
            // Blank or whitespace-only values are skipped, yet the unaltered strValue is what gets
            // stored.
            if(strWd.Length>0)
                Nodelist.Item(index)[strName].InnerText = strValue;
        }
        public string GetValue(int index, string strName)
        {
            return Nodelist.Item(index)[strName].InnerText;
        }
        public void SaveFile(string strName)
        {
            xmlDoc.Save(strGeoPath + strName);
        }
        private string GetFields(string strWords)
        {
            // Collapses runs of two or more whitespace characters into one space and trims, so "a
            // b " gives "a b".
            Regex regex = new Regex("\\s{2,}", RegexOptions.IgnoreCase);
            return regex.Replace(strWords, " ").Trim();
        }
    }
}
