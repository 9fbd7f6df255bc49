/*
 * Counts lines, whitespace-separated words and characters from a text reader, and takes the byte
 * count from a file's length when counting a file.
 */
namespace Shell.NET.WordCount {
    using System;
	using System.IO;
	using LR.App;
	using Shell.NET;

    using LR.IO;

    class WordCounter {
		public int Bytes = 0;
		public int Chars = 0;
		public int Words = 0;
		public int Lines = 0;

        public WordCounter() {
        }

		public void Count(string filename) {
			using (FileStream fs = new FileStream( filename, FileMode.Open, FileAccess.Read, FileShare.Read )) {
				Bytes = (int)fs.Length;
				Count( new StreamReader(fs) );
			}
		}

        public void Count(TextReader reader) {
            Chars = 0;
            Words = 0;
            Lines = 0;

            string line;
            while ((line = reader.ReadLine()) != null) {
                Lines++;
                // ReadLine strips line terminators, so they are not counted as characters.
                Chars += line.Length;
                // Split(null) splits on whitespace and leaves empty entries between adjacent
                // separators, so "a  b" gives "a", "", "b" and counts 2 words.
                string[] words = line.Split(null);
                foreach (string s in words) {
                    if (s != null && s.Length>0)
                        Words++;
                }
            }
		}
	};
}
