/*
 * Checks WordCount end to end: each test gets a fresh temporary folder holding a.txt, b.txt and
 * sub/c.txt, runs the built program through dotnet with a chosen working folder, input and
 * arguments, and compares exit code, standard output and standard error. One test drives
 * WordCounter directly to pin the counting rules.
 */
namespace Shell.NET.WordCount.Tests {
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using Xunit;

	/// <summary>
	/// Starts the built WordCount, as a user does, in a temporary folder of files.
	/// </summary>
	public class AppTests : IDisposable {
		#region   Construction and Dispose

		public AppTests() {
			Directory.CreateDirectory( Path.Combine( m_folder, "sub" ) );
			// a.txt gives 2 lines, 5 words, 23 characters without line ends and 25 bytes with
			// them.
			File.WriteAllText( Path.Combine( m_folder, "a.txt" ), "hello world\nfoo  bar\tbaz\n" );
			File.WriteAllText( Path.Combine( m_folder, "b.txt" ), "one\r\ntwo three\r\n" );
			File.WriteAllText( Path.Combine( m_folder, "sub", "c.txt" ), "x\n" );
		}

		public void Dispose() {
			Directory.Delete( m_folder, true );
		}

		#endregion Construction and Dispose

		#region   Jobs

		[Fact]
		public void CountsStandardInput() {
			// Input "a b\nc\n" counts 2 lines, 3 words and 4 characters, since line ends are not
			// counted.
			Assert.Equal( (0, "       2       3       4 \n", ""), Run( m_folder, "a b\nc\n" ) );
		}

		[Fact]
		public void ShowsOnlyTheChosenCountsInFixedOrder() {
			Assert.Equal( "       2       3 \n", Run( m_folder, "a b\nc\n", "-lw" ).Out );
			// Lines still come before characters although --count-chars is given first.
			Assert.Equal( "       2       4 \n", Run( m_folder, "a b\nc\n", "--count-chars", "-l" ).Out );
		}

		[Fact]
		public void HelpListsTheSwitches() {
			Assert.Equal( (0, Usage + "  -b   count bytes.\n  -c   count characters.\n  -l   count lines.\n  -w   count words.\n", ""),
				Run( m_folder, "", "-?" ) );
		}

		[Fact]
		public void WrongSwitchFailsWithUsage() {
			Assert.Equal( (1, "", "unknown option: -x\n" + Usage), Run( m_folder, "", "-x" ) );
			// Long switches must match a registered name exactly, so the prefix --count fails.
			Assert.Equal( 1, Run( m_folder, "", "--count" ).Code );
		}

		[Fact]
		public void CountsFilesByPattern() {
			// *.txt matches only the current folder, a.txt before b.txt in ordinal order; the
			// TOTAL row sums each column, 2+2+1 lines giving 5.
			Assert.Equal( (0, "       2       5      23      25 a.txt\n       2       3      12      16 b.txt\n"
				+ "       1       1       1       2 sub/c.txt\n       5       9      36      43  TOTAL\n", ""),
				Run( m_folder, "", "*.txt", "sub/c.txt" ) );
		}

		#endregion Jobs

		#region   Rules

		[Fact]
		public void TotalOnlyForMoreThanOneFile() {
			Assert.Equal( "       2       5      23      25 a.txt\n", Run( m_folder, "", "a.txt" ).Out );
			Assert.Equal( (0, "", ""), Run( m_folder, "", "none*" ) );
		}

		[Fact]
		public void NameOutsideTheCurrentFolderKeepsItsPath() {
			string a = Path.Combine( m_folder, "a.txt" );
			Assert.Equal( "       2 a.txt\n", Run( m_folder, "", "-l", a ).Out );
			// From sub the relative name would start with .., so the path stays as given.
			Assert.Equal( "       2 " + a + "\n", Run( Path.Combine( m_folder, "sub" ), "", "-l", a ).Out );
		}

		[Fact]
		public void CountingRules() {
			// Words split on runs of blanks; blank and unterminated lines count; line ends are no chars.
			WordCounter wc = new WordCounter();
			// The first line has 7 characters, the blank one 0 and the last 1, giving 8.
			wc.Count( new StringReader( "  a\t\tb \r\n\nc" ) );
			Assert.Equal( (3, 3, 8), (wc.Lines, wc.Words, wc.Chars) );
		}

		#endregion Rules

		#region   Private

		private const string Usage = "usage: WordCount [-?bclw] filepattern*\n";
		private string m_folder = Directory.CreateTempSubdirectory().FullName;

		private static (int Code, string Out, string Err) Run(string folder, string input, params string[] args) {
			ProcessStartInfo info = new ProcessStartInfo( "dotnet", args.Prepend( typeof(App).Assembly.Location ) ) {
				WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			using (Process process = Process.Start( info )) {
				process.StandardInput.Write( input );
				// Closing the input ends the program's read of standard input.
				process.StandardInput.Close();
				// Standard error is read in the background while standard output is read, so
				// neither full pipe can stall the child.
				var error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return (process.ExitCode, output, error.Result);
			}
		}

		#endregion Private
	}
}
