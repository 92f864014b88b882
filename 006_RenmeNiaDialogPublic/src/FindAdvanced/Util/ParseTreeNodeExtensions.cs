/*
 * Null-tolerant helpers for Irony parse tree nodes: term-name matching, reading a sole child, and
 * reading the keyword text of a "Logical Operator" node.
 */
using Irony.Parsing;
using RenmeNia.ApplicationFramework.Util;

namespace RenmeNia.Dialog.Public.FindAdvanced.Util
{
    static class ParseTreeNodeExtensions
    {
        /// <summary>
        /// Returns text only when the node has exactly one child whose token is a keyword;
        /// otherwise returns null.
        /// </summary>
        internal static string GetOperatorName(this ParseTreeNode node)
        {
            if (node.IsNonTerminal("Logical Operator") && node.ChildNodes.Count == 1)
            {
                ParseTreeNode chld = node.ChildNodes[0];
                if (chld.Token.IsKeyword())
                {
                    return chld.Token.Text;
                }
            }
            return null;
        }

        /// <summary>
        /// A null node or term gives false, unless name is also null, in which case the comparison
        /// is true.
        /// </summary>
        internal static bool IsNonTerminal(this ParseTreeNode node, string name)
        {
            return node?.Term?.Name == name;
        }

        internal static bool IsTerm(this ParseTreeNode node, string name)
        {
            return node?.Term?.Name == name;
        }

        /// <summary>
        /// Returns null for a null node or for any child count other than one.
        /// </summary>
        internal static ParseTreeNode GetChild(this ParseTreeNode node)
        {
            if (node == null || node.ChildNodes.Count != 1) return null;

            return node.ChildNodes[0];
        }
    }
}
