// A small working replacement of the localization asset (I2.Loc): LocalizationManager reads the
// terms from Resources/I2Languages.csv, whose header names the languages and whose rows are term
// keys; Localize shows a term on its object's text mesh.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace I2.Loc {

	public static class LocalizationManager {
		static List<string> languages;
		static Dictionary<string, string[]> terms;
		static string current;

		static void Load() {
			if (terms != null) return;
			List<List<string>> rows = Csv(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv")));
			languages = rows[0].Skip(1).ToList();
			terms = new Dictionary<string, string[]>();
			foreach (List<string> row in rows.Skip(1)) if (row.Count > 1) terms[row[0]] = row.Skip(1).ToArray();
			current = languages[0];
		}

		/// Switching the language shows every Localize again.
		public static string CurrentLanguage {
			get { Load(); return current; }
			set {
				Load();
				current = value;
				foreach (Localize l in UnityEngine.Object.FindObjectsOfType(typeof(Localize))) l.OnLocalize();
			}
		}

		public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true) {
			Load();
			return languages.Contains(Language);
		}

		/// The term's text in the current language; null for a term that the file lacks.
		public static string GetTermTranslation(string Term, bool FixForRTL = true) {
			Load();
			if (!terms.TryGetValue(Term, out string[] texts)) return null;
			int i = languages.IndexOf(current);
			return i >= 0 && i < texts.Length ? texts[i] : null;
		}

		static List<List<string>> Csv(string text) {
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				if (quoted) {
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
					else if (c == '"') quoted = false;
					else cell.Append(c);
				} else if (c == '"') quoted = true;
				else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
				else if (c == '\n') { row.Add(cell.ToString()); cell.Clear(); rows.Add(row); row = new List<string>(); }
				else if (c != '\r') cell.Append(c);
			}
			if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); rows.Add(row); }
			return rows;
		}
	}

	/// Shows a term on its object: puts the text in MainTranslation, sends the callback method to
	/// its object, then shows MainTranslation in the object's text mesh; when it comes alive and on
	/// each language change.
	public class Localize : MonoBehaviour {
		public static string MainTranslation;
		public string Term;
		public string Callback;

		void OnEnable() { OnLocalize(); }

		public void OnLocalize() {
			MainTranslation = LocalizationManager.GetTermTranslation(Term);
			if (!string.IsNullOrEmpty(Callback)) gameObject.SendMessage(Callback);
			GetComponent<tk2dTextMesh>().text = MainTranslation;
		}
	}
}
