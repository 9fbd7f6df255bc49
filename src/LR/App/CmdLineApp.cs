namespace LR.App {
	using System;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Base of a command-line program: reads its switches and file arguments, then runs Main.
	/// </summary>
	public abstract class CmdLineApp {
		#region   Command-line Options

		/// <summary>
		/// Registers a switch, given as -letter or --name.
		/// </summary>
		protected void AddCmdLineOption(string name, char letter, bool required, bool hasArgument, string value, string syntax, string description) {
			m_options.Add( (name, letter, syntax, description) );
		}

		/// <summary>
		/// True when the switch was given, in either form.
		/// </summary>
		protected bool IsOptionSet(char letter) {
			return m_set.Contains( letter );
		}

		/// <summary>
		/// On -? writes the usage and the switches to standard output and returns false.
		/// </summary>
		protected virtual bool AdjustCmdLineOptions() {
			if (!m_set.Contains( '?' )) {
				return true;
			}
			StdOut.WriteLine( string.Join( Environment.NewLine, UsageLines ) );
			foreach (var option in m_options) {
				StdOut.WriteLine( "  " + option.Syntax + "   " + option.Description );
			}
			return false;
		}

		protected abstract string[] UsageLines { get; }

		#endregion Command-line Options

		#region   Main

		/// <summary>
		/// Reads the arguments, then runs Main; returns the exit code.
		/// </summary>
		public int Enter(string[] args) {
			List<string> tail = new List<string>();
			foreach (string arg in args) {
				if (arg.StartsWith( "--" )) {
					int index = m_options.FindIndex( o => "--" + o.Name == arg );
					if (index < 0) {
						return Unknown( arg );
					}
					m_set.Add( m_options[index].Letter );
				} else if (arg.Length > 1 && arg[0] == '-') {
					foreach (char letter in arg.Substring( 1 )) {
						if (letter != '?' && !m_options.Exists( o => o.Letter == letter )) {
							return Unknown( "-" + letter );
						}
						m_set.Add( letter );
					}
				} else {
					tail.Add( arg );
				}
			}
			m_opttail = tail.ToArray();
			return AdjustCmdLineOptions() ? Main() : 0;
		}

		protected abstract int Main();

		private int Unknown(string option) {
			Console.Error.WriteLine( "unknown option: " + option );
			Console.Error.WriteLine( string.Join( Environment.NewLine, UsageLines ) );
			return 1;
		}

		protected TextReader StdIn {
			get { return Console.In; }
		}

		protected TextWriter StdOut {
			get { return Console.Out; }
		}

		#endregion Main

		#region   Protected and Private Fields

		/// <summary>
		/// The arguments that are not switches, in order.
		/// </summary>
		protected string[] m_opttail;
		private List<(string Name, char Letter, string Syntax, string Description)> m_options = new List<(string, char, string, string)>();
		private HashSet<char> m_set = new HashSet<char>();

		#endregion Protected and Private Fields
	}
}
