/*
 * Collects generated source text line by line and hands out numbered variable names for each
 * runtime type, so the emitted code declares distinct locals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralviro.CRM.Fetch;

namespace FetchXmlWizard {
	class CodeCreationParams {
	  public StringBuilder _code = new StringBuilder();
	  public Dictionary<string, int> _index = new Dictionary<string, int>();

		public void Add(string format, params object[] args) {
			_code.AppendLine(string.Format(format, args));
		}

		public void Add(string line) {
			_code.AppendLine(line);
		}

		public string GetVarName(object o) {
			Type t = o.GetType();
			// Only the first letter is lower-cased, so FetchFilter becomes fetchFilter.
			string typeName = t.Name.Substring(0, 1).ToLower() + t.Name.Substring(1);
			// The first request for a type yields suffix 1 and stores 2 as the next number; later
			// requests take the stored number and advance it, giving fetchFilter1, fetchFilter2,
			// fetchFilter3.
			if (_index.ContainsKey(typeName)) {
				int i = _index[typeName];
				_index[typeName] = i + 1;
				return typeName + i;
			} else {
				_index.Add(typeName, 2);
				return typeName + "1";
			}
		}

		/// <summary>
		/// Emits a parameterless constructor call under the short type name, e.g. "FetchFilter
		/// fetchFilter1 = new FetchFilter();".
		/// </summary>
		public string CreateObject(object o, string varName) {
			Type t = o.GetType();
			return string.Format("{0} {1} = new {0}();", t.Name, varName);
		}

	}
}
