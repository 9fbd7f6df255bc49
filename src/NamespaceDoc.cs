/*
 * Declares an empty internal class in the word-count namespace.
 */
namespace Shell.NET.WordCount {
    internal class NamespaceDoc {
    }
}
