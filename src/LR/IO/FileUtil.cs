namespace LR.IO {
	using System;
	using System.IO;

	public static class FileUtil {
		/// <summary>
		/// A path under the current folder comes back relative to it; any other name as it is.
		/// </summary>
		public static string RelativeName(string name) {
			if (name.Length > 0) {
				string relative = Path.GetRelativePath( Environment.CurrentDirectory, Path.GetFullPath( name ) );
				if (!relative.StartsWith( ".." + Path.DirectorySeparatorChar ) && !Path.IsPathRooted( relative )) {
					return relative;
				}
			}
			return name;
		}
	}
}
