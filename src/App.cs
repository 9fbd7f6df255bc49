/*
 * Counts lines, words, characters and bytes for each file matched by the command-line patterns, or
 * for standard input when none are given, and prints one right-aligned row per input. The option
 * flags set in AdjustCmdLineOptions decide which columns WriteStats prints. WordCount(filename)
 * also adds each file's counts into running totals, which Main prints as a TOTAL row.
 */
namespace Shell.NET.WordCount {
    using System;
	using LR.IO;
    using LR.App;
	using Shell.NET;

	public class App : CmdLineApp {
		#region   Construction and Dispose

        protected App() {
			AddCmdLineOption( "count-bytes", 'b', false, false, "true", "-b", "count bytes." );
			AddCmdLineOption( "count-chars", 'c', false, false, "true", "-c", "count characters." );
			AddCmdLineOption( "count-lines", 'l', false, false, "true", "-l", "count lines." );
			AddCmdLineOption( "count-words", 'w', false, false, "true", "-w", "count words." );
        }

        #endregion Construction and Dispose		

		#region   Main

		[STAThread]
        static void Main(string[] args) {
            App app = new App();
            Environment.Exit( app.Enter(args) );
        }

		protected override string[] UsageLines {
			get {
                string[] lines = {
					"usage: WordCount [-?bclw] filepattern*" };
                return lines;
			}
		}

		#endregion Main

		#region   Command-line Options

		protected override bool AdjustCmdLineOptions() {
			if (!base.AdjustCmdLineOptions()) {
				return false;
			}

			m_optBytes = IsOptionSet( 'b' );
			m_optChars = IsOptionSet( 'c' );
			m_optLines = IsOptionSet( 'l' );
			m_optWords = IsOptionSet( 'w' );

			// With no count option given, all four columns are shown.
			if (!m_optBytes && !m_optChars && !m_optLines && !m_optWords) {
				m_optBytes = true;
				m_optChars = true;
				m_optLines = true;
				m_optWords = true;
			}

			return true;
		}

		#endregion Command-line Options

		#region   Work methods

		protected override int Main() {
			if (m_opttail != null && m_opttail.Length > 0) {
				int count = 0;
				DirectoryScanner scanner = new DirectoryScanner( m_opttail );
				foreach (string filename in scanner.FileNames) {
					WordCount( filename );
					count++;
				}
				// The TOTAL row appears only when more than one file matched, so a single file
				// prints just its own row.
				if (count > 1) {
					WriteStats( " TOTAL", m_bytes, m_chars, m_words, m_lines );
				}
			} else {
				// Counting from a reader never sets a byte count, so the bytes column is dropped
				// for standard input rather than printed as zero.
				m_optBytes = false;
				WordCount();
			}
			return 0;
		}


        private void WordCount() {
			WordCounter wc = new WordCounter();
			wc.Count( StdIn );
			WriteStats( "", wc.Bytes, wc.Chars, wc.Words, wc.Lines );
        }

        private void WordCount(string filename) {
			WordCounter wc = new WordCounter();
			wc.Count( filename );
			WriteStats( filename, wc.Bytes, wc.Chars, wc.Words, wc.Lines );

			m_bytes += wc.Bytes;
			m_chars += wc.Chars;
			m_words += wc.Words;
			m_lines += wc.Lines;
        }

		/// <summary>
		/// Columns come out in the fixed order lines, words, chars, bytes, each right-aligned in
		/// eight places, so 3 lines and 12 words print as "       3      12" before the name.
		/// </summary>
		private void WriteStats(string filename, int bytes, int chars, int words, int lines) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			if (m_optLines) {
				sb.AppendFormat( "{0,8:G}", lines );
			}
			if (m_optWords) {
				sb.AppendFormat( "{0,8:G}", words );
			}
			if (m_optChars) {
				sb.AppendFormat( "{0,8:G}", chars );
			}
			if (m_optBytes) {
				sb.AppendFormat( "{0,8:G}", bytes );
			}

			sb.Append( " " );
			sb.Append( FileUtil.RelativeName( filename ));

			StdOut.WriteLine( sb.ToString() );
		}

        #endregion Work methods

		#region   Private Fields

		private bool m_optBytes = false;
		private bool m_optChars = false;
		private bool m_optWords = false;
		private bool m_optLines = false;
		/// <summary>
		/// Running totals across all matched files, filled by WordCount(filename) and read only for
		/// the TOTAL row.
		/// </summary>
		private int m_bytes = 0;
		private int m_chars = 0;
		private int m_lines = 0;
		private int m_words = 0;

		#endregion Private Fields
    }
}
