namespace LR.IO {
	using System;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Finds the files that file patterns name; only the last part of a pattern may hold * and ?.
	/// </summary>
	public class DirectoryScanner {
		public DirectoryScanner(string[] patterns) {
			m_patterns = patterns;
		}

		/// <summary>
		/// For each pattern in turn, its matching files in ordinal name order.
		/// </summary>
		public IEnumerable<string> FileNames {
			get {
				foreach (string pattern in m_patterns) {
					string folder = Path.GetDirectoryName( pattern ) ?? "";
					string search = folder.Length > 0 ? folder : ".";
					if (!Directory.Exists( search )) {
						continue;
					}
					string[] files = Directory.GetFiles( search, Path.GetFileName( pattern ), new EnumerationOptions { AttributesToSkip = 0 } );
					Array.Sort( files, StringComparer.Ordinal );
					foreach (string file in files) {
						yield return Path.Join( folder, Path.GetFileName( file ) );
					}
				}
			}
		}

		private string[] m_patterns;
	}
}
