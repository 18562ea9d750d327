/*
 * Loads a Resources text asset as XML and maps each child of the first element named after the
 * language to its text; getString returns that text, or an empty string for an unknown name.
 */
using System.Xml;
using System.Collections;
using UnityEngine;

namespace Etc.Classes.Lang {
	
	public class Lang{
       
		private Hashtable Strings;
		
		public Lang(string path, string language) {
			setLanguage(path, language);
		}
		
		public void setLanguage(string file_name, string language) {
			TextAsset xmlDoc = Resources.Load<TextAsset>(file_name);
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(xmlDoc.text);
			
			// Each call rebuilds the table, so switching language drops the old strings.
			Strings = new Hashtable();
			
			XmlElement root = xml.DocumentElement;
			XmlNodeList nodes = root.GetElementsByTagName(language)[0].ChildNodes;
			foreach (XmlNode x in nodes) {
				// Hashtable.Add throws if two children share a name.
				Strings.Add(x.Name, x.InnerText);
			}
		}
		
		
		public string getString(string name) {
			if (!Strings.ContainsKey(name)) {
				return string.Empty;
			}
			return Strings[name].ToString();
		}
    }
}
