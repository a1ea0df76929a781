/*
 * Holds, as static state shared by every caller, the list of opened projects and the tree node
 * collection that shows them. Projects are added with a check on file path, or removed or cleared.
 * RefreshTreeView rebuilds the whole tree from the list as project, group and channel levels.
 * Because the list and the tree are changed separately, the tree matches only after each list
 * change is followed by RefreshTreeView, and TreeViewNodes must be set before that first call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeldaTec.JY.DataLogger.FileIO;

namespace SeldaTec.JY.DataLogger.Controls
{
    public static class TreeViewHandler
    {
        private static TreeNodeCollection treeViewNodes;
        private static List<Project> projectList = new List<Project>();
        private static List<FileLogger> loggerList = new List<FileLogger>();

        #region  TreeNode property
        //保存treeview的树结构
        private static TreeView _currenttreeview = null;
        private static TreeNode _currentClickTreeNode = null;
        #endregion

        #region Property
        public static TreeNodeCollection TreeViewNodes { get => treeViewNodes; set => treeViewNodes = value; }
        
        /// <summary>
        /// 存储当前所打开的所有工程
        /// </summary>
        public static List<Project> ProjectList { get => projectList; set => projectList = value; }

        /// <summary>
        /// 存储当前所有的文件句柄
        /// </summary>
        public static List<FileLogger> LoggerList { get => loggerList; set => loggerList = value; }

        #endregion

        #region Method
        /// <summary>
        /// 查重添加项目
        /// </summary>
        /// <param name="project"></param>
        public static void AddProject(Project project)
        {
            // Duplicates are detected by Path, not Name, so two files whose projects share a name
            // can both be listed; a repeated path shows a message and adds nothing.
            try
            {
                foreach (var item in projectList)
                {
                    if (item.Path == project.Path)
                    {
                        MessageBox.Show("该文件已存在，请勿重复添加！");
                        return;
                    }
                }
                projectList?.Add(project);
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
        }

        /// <summary>
        /// 清除项目
        /// </summary>
        public static void ClearProject()
        {
            try
            {
                projectList?.Clear();
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

        }

        /// <summary>
        /// 移除项目
        /// </summary>
        /// <param name="project"></param>
        public static void RemoveProject(Project project)
        {
            try
            {
                // Removes the first entry equal to the argument; a null or unlisted project leaves
                // the list as it was.
                projectList?.Remove(project);
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
        }

        /// <summary>
        /// 目前只支持3次解引用
        /// </summary>
        public static void RefreshTreeView()
        {
            try
            {
                // Every node is cleared and recreated, so selection and expansion are lost, and a
                // TreeNode held elsewhere, such as a remembered clicked node, no longer belongs to
                // this tree. Node text is each item's Name, which the click handlers later use to
                // find the item again.
                treeViewNodes.Clear();
                foreach (var item1 in projectList)
                {
                    TreeNode node1 = new TreeNode(item1.Name);
                    treeViewNodes.Add(node1);
                    foreach (var item2 in item1.Groups)
                    {
                        TreeNode node2 = new TreeNode(item2.Name);
                        node1.Nodes.Add(node2);
                        foreach (var item3 in item2.Channels)
                        {
                            TreeNode node3 = new TreeNode(item3.Name);
                            node2.Nodes.Add(node3);
                        }
                    }
                    node1.ExpandAll();

                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
        }
        #endregion
    }
}
