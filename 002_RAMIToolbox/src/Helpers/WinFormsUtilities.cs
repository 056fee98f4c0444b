/*
 * Collects every node of a tree view into one flat list without recursion, using a queue for each
 * top-level node.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace RAMIToolbox.Helpers
{
    internal static class WinFormsUtilities
    {
        public static List<TreeNode> GetAllNodesNonRecursive(TreeView trv)
        {
            var nodeslist = new List<TreeNode>();
            foreach (TreeNode treeNode in trv.Nodes)
            {
                var node = treeNode;

                if (node == null) continue;

                // Breadth-first: each root comes first, then its descendants level by level,
                // before the next root starts.
                var queue = new Queue<TreeNode>();
                queue.Enqueue(node);

                while (queue.Count > 0)
                {
                    node = queue.Dequeue();
                    nodeslist.Add(node);
                    foreach (TreeNode childNode in node.Nodes)
                    {
                        queue.Enqueue(childNode);
                    }
                }
            }
            return nodeslist;
        }
    }
}
